/*
 * Opens the three rank boards and the share screen of a finished game through GameHost. Rows and
 * places are read back from the dumped screens.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class RankAndShareTests
{
    private static int[] Scores(string screen) =>
        screen.Split('\n').Where(l => l.StartsWith("  _scoreNum=\"")).Select(l => int.Parse(l.Split('"')[1])).ToArray();

    [Fact]
    public void TheThreeBoardsListTheirRowsAndThePlayersPlace()
    {
        using var host = new GameHost();
        var screens = GameHost.Screens(host.Run(GameHost.Login + "click ShowRankList\nscreen\nclick _next\nscreen\nclick _next\nscreen\nclick CloseRankList\nscreen\n"));
        string[] titles = { "娱乐模式得分榜", "纯净模式得分榜", "成就积分榜" };
        // The achievement board's rivals are generated; one of them may score 0, and a tie goes first.
        var settings = new ES3Settings(Path.Combine(host.Data, "Achievement.es3"), ES3.EncryptionType.AES, ApplicationConst.SavePassword);
        // This board's rivals come from the saved achievement data, so the expected place depends
        // on whether one of them scored 0 like the player.
        bool tie = JObject.Parse(ES3.Load<string>(ApplicationConst.SaveAchiDataKey, settings))["WeekRankScore"].Values<int>().Contains(0);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(titles[i], GameHost.Text(screens[i], "_title"));
            int[] rows = Scores(screens[i]).Skip(1).ToArray();
            Assert.Equal(100, rows.Length);
            Assert.Equal(rows.OrderByDescending(s => s), rows);
            Assert.Equal("0", GameHost.Text(screens[i], "_scoreNum"));
            // With no tie, a player on 0 is below all 100 rows and is shown as 99+.
            Assert.Equal(i == 2 && tie ? "100" : "99+", GameHost.Text(screens[i], "_rankNum"));
        }
        Assert.Contains("[_before off]", screens[0]);
        Assert.Contains("[_next]", screens[1]);
        Assert.Contains("[_before]", screens[1]);
        Assert.Contains("[_next off]", screens[2]);
        Assert.Contains("panel MainMenu", screens[3]);
        Assert.DoesNotContain("RankListUI", screens[3]);
    }

    [Fact]
    public void AFinishedGameSharesItsScoreAndPlace()
    {
        using var host = new GameHost();
        host.Run(GameHost.Login);
        host.WriteGame(BoardPlayTests.NoMove, 482);
        var screens = GameHost.Screens(host.Run("wait 12\nclick ShowContinueGaming\nswipe left\nclick _share\nscreen\nwait 5\nscreen\nclick _close\nscreen\nclick CloseEndPromptAndBackHome\nscreen\n"));
        Assert.Contains("panel Share", screens[0]);
        Assert.Equal("482", GameHost.Text(screens[0], "_scoreText"));
        // A score of 482 lands fifth among the bundled rivals, and the close button turns on only
        // after the wait.
        Assert.Equal("5", GameHost.Text(screens[0], "_rankText"));
        Assert.Contains("[_close off]", screens[0]);
        Assert.Contains("[_close]", screens[1]);
        Assert.Contains("_lahua emits 200 particles", host.Err);

        // Substring(28) cuts the log prefix to leave the picture name. The saved file must start
        // with the PNG signature bytes.
        string shared = host.Err.Split('\n').First(l => l.StartsWith("activity shares the picture ")).Substring(28).Trim();
        byte[] png = File.ReadAllBytes($"/storage/emulated/0/Pictures/Lanvovio/{shared}.png");
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));

        Assert.DoesNotContain("panel Share", screens[2]);
        Assert.Contains("panel MainMenu", screens[3]);
        Assert.Contains("_icon<_noSaveGameIcon>", screens[3]);

        screens = GameHost.Screens(host.Run("wait 12\nclick ShowRankList\nscreen\n"));
        Assert.Equal("482", GameHost.Text(screens[0], "_scoreNum"));
        Assert.Equal("5", GameHost.Text(screens[0], "_rankNum"));
        // Index 0 is the player's own line, so index 5 is the fifth board row, which matches place
        // 5.
        Assert.Equal(482, Scores(screens[0])[5]);
    }
}
