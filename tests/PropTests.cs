/*
 * Checks the undo (_backButton) and destroy (_destroyButton) props on a planted board. Using a
 * prop lowers its counter; at zero the button shows an advert icon, and watching an advert
 * restores one use.
 */
using System.Linq;
using Xunit;

public class PropTests
{
    /// <summary>
    /// Cards sit at (0,1), (0,3) and (3,0) with levels 1, 2 and 3. A tap takes the row first, so
    /// tap 3 0 hits the level-3 card.
    /// </summary>
    private static readonly int[][] Start =
    {
        new[] { 0, 1, 0, 2 },
        new[] { 0, 0, 0, 0 },
        new[] { 0, 0, 0, 0 },
        new[] { 3, 0, 0, 0 },
    };

    [Fact]
    public void StepBackUndoesSwipesAndAnAdvertGrantsOneMoreUse()
    {
        using var host = new GameHost();
        host.Run(GameHost.Login);
        host.WriteGame(Start, 7);
        string output = host.Run("wait 12\nclick ShowContinueGaming\nswipe left\nswipe right\nclick _backButton\nclick _backButton\nscreen\n" +
                                 "swipe left\nscreen\nclick _backButton\nscreen\nclick _cancelButton\nscreen\n" +
                                 "click _backButton\nclick _lookAdButton\nscreen\nwait 4\nscreen\n");
        var screens = GameHost.Screens(output);
        // Two undos take back both swipes, score included, and use up the free undos, so the
        // counter text is gone and the advert icon shows.
        Assert.Equal(Start, GameHost.Board(screens[0]));
        Assert.Equal("7", GameHost.Text(screens[0], "_currScore"));
        Assert.Contains("_backAdIcon<_backAdIcon>", screens[0]);
        Assert.Null(GameHost.Text(screens[0], "_backCountPrompt"));

        Assert.Contains("_promptText=\"本次操作需要观看广告\"", screens[2]);
        Assert.Contains("banner ad shown", host.Err);
        Assert.DoesNotContain("AdQuestionTip", screens[3]);
        Assert.Equal(GameHost.Board(screens[1]), GameHost.Board(screens[3]));
        Assert.Equal(GameHost.Board(screens[1]), GameHost.Board(screens[4]));
        // Cancelling the advert changes nothing. Watching one and waiting undoes the last left
        // swipe, and the save then records 3 undo uses.
        Assert.Equal(Start, GameHost.Board(screens[5]));
        Assert.Equal(1, (int)host.LoadSave()["WatchAdCount"]);
        Assert.Equal(3, (int)host.LoadSave()["UseBackCountInNormalMode"]);
    }

    [Fact]
    public void DestroyRemovesATappedCardAndAnAdvertGrantsOneAtZero()
    {
        using var host = new GameHost();
        host.Run(GameHost.Login);
        host.WriteGame(Start, 7);
        string output = host.Run("wait 12\nclick ShowContinueGaming\nclick _destroyButton\nscreen\ntap 3 0\nscreen\n" +
                                 "click _destroyButton\nclick _destroyButton\nscreen\nclick _destroyButton\ntap 0 1\nscreen\n" +
                                 "click _destroyButton\nclick _lookAdButton\nwait 4\nscreen\n");
        var screens = GameHost.Screens(output);
        Assert.Contains("delete buttons on 3 cards", screens[0]);
        Assert.Equal(0, GameHost.Board(screens[1])[3][0]);
        Assert.Equal(2, GameHost.Board(screens[1]).SelectMany(r => r).Count(l => l > 0));
        Assert.Equal("1", GameHost.Text(screens[1], "_destroyCountPrompt"));
        Assert.DoesNotContain("delete buttons", screens[1]);
        // Pressing destroy twice turns the mode on and then off without removing a card.
        Assert.Equal(GameHost.Board(screens[1]), GameHost.Board(screens[2]));
        Assert.Equal(1, GameHost.Board(screens[3]).SelectMany(r => r).Count(l => l > 0));
        Assert.Contains("_destroyAdIcon<_destroyAdIcon>", screens[3]);
        // At zero uses an advert grants one, and delete buttons return on the one card left.
        Assert.Contains("delete buttons on 1 cards", screens[4]);
    }
}
