/*
 * Drives the game through GameHost scripts of clicks, swipes, waits and screen dumps, then reads
 * boards, texts and the save back from the dumped screens. Each host.Run goes on from the data the
 * last run left, and WriteGame plants a board and score that the next run's ShowContinueGaming
 * loads.
 */
using System.Linq;
using Xunit;

public class BoardPlayTests
{
    /// <summary>
    /// Swiped left, the rows become [2,3,0,0], [3,3,0,0] and [4,0,0,0]. Equal neighbours join into
    /// one card a level higher, and the four 2s make two 3s, not a 4, because a card merges at most
    /// once per swipe.
    /// </summary>
    private static readonly int[][] Mixed =
    {
        new[] { 1, 1, 2, 2 },
        new[] { 2, 2, 2, 2 },
        new[] { 3, 0, 3, 0 },
        new[] { 0, 0, 0, 0 },
    };

    [Fact]
    public void SwipesSlideAndMergeOncePerCardAndContinueRestoresTheGame()
    {
        using var host = new GameHost();
        // Continuing with no save only shows a tip. A normal game then starts with two cards, and
        // its clock has moved after the wait.
        string output = host.Run(GameHost.Login + "click ShowContinueGaming\nscreen\nclick ShowNormalGaming\nwait 2\nscreen\n");
        var screens = GameHost.Screens(output);
        Assert.Contains("tip \"无游戏存档\"", screens[0]);
        Assert.Equal(2, GameHost.Board(screens[1]).SelectMany(r => r).Count(l => l > 0));
        Assert.NotEqual("00:00", GameHost.Text(screens[1], "_playerTime"));

        host.WriteGame(Mixed, 10);
        // Opening and closing the game in between must leave the planted board untouched, so the
        // swipe acts on Mixed as written.
        output = host.Run("wait 12\nclick ShowContinueGaming\nclick _destroyButton\nclick CloseGaming\nclick ShowContinueGaming\nswipe left\nscreen\nswipe right\nscreen\n");
        screens = GameHost.Screens(output);
        var board = GameHost.Board(screens[0]);
        Assert.Equal(new[] { 2, 3 }, board[0].Take(2));
        Assert.Equal(new[] { 3, 3 }, board[1].Take(2));
        Assert.Equal(4, board[2][0]);
        // Five cards remain after the merges, and the swipe adds one new card, giving six.
        Assert.Equal(6, board.SelectMany(r => r).Count(l => l > 0));
        Assert.Equal("25", GameHost.Text(screens[0], "_currScore"));
        string played = screens[1];

        screens = GameHost.Screens(host.Run("wait 12\nscreen\nclick ShowContinueGaming\nscreen\n"));
        Assert.Contains("_icon<_hasSaveGameIcon>", screens[0]);
        Assert.Equal(GameHost.Board(played), GameHost.Board(screens[1]));
        Assert.Equal(GameHost.Text(played, "_currScore"), GameHost.Text(screens[1], "_currScore"));
        // Times are equal-width text, so an ordinal compare shows that the clock ran on after
        // reloading.
        Assert.True(string.CompareOrdinal(GameHost.Text(screens[1], "_playerTime"), GameHost.Text(played, "_playerTime")) > 0);
    }

    public static readonly int[][] NoMove =
    {
        new[] { 30, 30, 1, 2 },
        new[] { 2, 1, 2, 1 },
        new[] { 1, 2, 1, 2 },
        new[] { 2, 1, 2, 1 },
    };

    [Fact]
    public void NewGamesAskOverASaveAndModesRestartAndGameOverWork()
    {
        using var host = new GameHost();
        host.Run(GameHost.Login);
        host.WriteGame(Mixed, 10);
        // The planted save counts as a normal game. Picking rank mode therefore asks with the
        // different-mode text, and picking normal mode asks the plain overwrite question.
        string output = host.Run("wait 12\nclick ShowRankGaming\nscreen\nclick _cancelButton\nscreen\n" +
                                 "click ShowNormalGaming\nscreen\nclick _confirmButton\nscreen\n" +
                                 "click ShowGameSetInPlayView\nclick CloseGamingViewBackMainMenu\nscreen\n" +
                                 "click ShowRankGaming\nclick _confirmButton\nscreen\nclick _reStartButton\nscreen\nclick _confirmButton\nscreen\n");
        var screens = GameHost.Screens(output);
        Assert.Contains("_tipContext=\"存档比赛类型与当前选择不同，确定覆盖存档吗?\"", screens[0]);
        Assert.Contains("panel MainMenu", screens[1]);
        Assert.DoesNotContain("PublicQuestionTip", screens[1]);
        Assert.Contains("_tipContext=\"已有存档，确定覆盖存档吗?\"", screens[2]);
        Assert.Equal(2, GameHost.Board(screens[3]).SelectMany(r => r).Count(l => l > 0));
        Assert.Contains("[_backButton", screens[3]);
        Assert.Contains("panel MainMenu", screens[4]);
        Assert.Contains("_icon<_hasSaveGameIcon>", screens[4]);
        // A rank game shows neither the undo button nor the destroy button.
        Assert.DoesNotContain("[_backButton", screens[5]);
        Assert.DoesNotContain("[_destroyButton", screens[5]);
        Assert.Contains("_tipContext=\"确定重新开始吗？\"", screens[6]);
        Assert.Equal(2, GameHost.Board(screens[7]).SelectMany(r => r).Count(l => l > 0));
        Assert.Equal("0", GameHost.Text(screens[7], "_currScore"));

        // One swipe on NoMove ends the game. Going home then clears the save and keeps 480 as the
        // normal-mode best.
        host.WriteGame(NoMove, 480);
        screens = GameHost.Screens(host.Run("wait 12\nclick ShowContinueGaming\nswipe left\nscreen\nclick CloseEndPromptAndBackHome\nscreen\n"));
        Assert.Contains("panel EndPrompt", screens[0]);
        Assert.Equal("480", GameHost.Text(screens[0], "_lastScore"));
        Assert.Contains("panel MainMenu", screens[1]);
        Assert.DoesNotContain("panel Gaming", screens[1]);
        Assert.Contains("_icon<_noSaveGameIcon>", screens[1]);
        Assert.Equal(480, (int)host.LoadSave()["NormalGetScoreMaxInOnePlay"]);
    }
}
