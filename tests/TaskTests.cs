/*
 * Plays through the task panel: the day and week lists, then a finished game that unlocks a task
 * whose claim pays activity points. A change of day and week then resets the tasks and refreshes
 * the weekly rank list.
 */
using System.Linq;
using Xunit;

public class TaskTests
{
    /// <summary>
    /// Picks the quoted value of one field from each matching screen line, e.g. the line
    /// _content="abc" (two leading spaces) gives "abc".
    /// </summary>
    private static string[] Rows(string screen, string field) =>
        screen.Split('\n').Where(l => l.StartsWith($"  {field}=\"")).Select(l => l.Split('"')[1]).ToArray();

    [Fact]
    public void AGameUnlocksATaskWhoseClaimPaysActivityPoints()
    {
        using var host = new GameHost();
        var screens = GameHost.Screens(host.Run(GameHost.Login + "click ShowActiveTask\nscreen\nclick _weekTask\nscreen\nclick _dayTask\nscreen\n" +
                                                 "click CloseActiveTask\nclick ShowNormalGaming\nclick CloseGaming\n"));
        Assert.Equal(3, Rows(screens[0], "_content").Length);
        Assert.Equal(3, Rows(screens[1], "_content").Length);
        Assert.NotEqual(Rows(screens[0], "_content"), Rows(screens[1], "_content"));
        // Returning to the day list shows the same tasks, though not always in the same order.
        Assert.Equal(Rows(screens[0], "_content").OrderBy(c => c), Rows(screens[2], "_content").OrderBy(c => c));

        // A board with no move left lets the first swipe end the game, which completes the
        // one-game task.
        host.WriteGame(BoardPlayTests.NoMove, 20);
        screens = GameHost.Screens(host.Run("wait 12\nclick ShowContinueGaming\nswipe left\nscreen\nclick CloseEndPromptAndBackHome\nscreen\n" +
                                            "click ShowActiveTask\nscreen\nclick _getReward\nscreen\nclick _weekTask\nclick _dayTask\nscreen\n" +
                                            "click CloseActiveTask\nclick ShowAllAchievement\nscreen\n"));
        Assert.Contains("tip \"完成1局游戏\"", screens[0]);
        Assert.Contains("_taskRedPrompt<_taskRedPrompt>", screens[1]);
        Assert.Equal("完成1局游戏", Rows(screens[2], "_content")[0]);
        Assert.Contains("[_getReward]", screens[2]);
        Assert.Equal("10", GameHost.Text(screens[3], "_vitalityValue"));
        // Once the tabs are switched, the claimed task moves to the end of the list and is marked
        // as taken.
        Assert.Equal("完成1局游戏", Rows(screens[4], "_content").Last());
        Assert.Contains("_hadGet<_hadGet>", screens[4]);
        Assert.Equal(5, Rows(screens[5], "_content").Length);

        string before = string.Join(",", Rows(GameHost.Screens(host.Run("wait 12\nclick ShowRankList\nclick _next\nclick _next\nscreen\n"))[0], "_scoreNum"));
        var save = host.LoadSave();
        // Numbers above today's, as a save from last December holds in January.
        save["LastLoginDay"] = (int)save["LastLoginDay"] % 366 + 1;
        save["LastLoginWeek"] = (int)save["LastLoginWeek"] % 54 + 1;
        host.WriteSave(save);
        screens = GameHost.Screens(host.Run("wait 12\nclick ShowActiveTask\nscreen\nclick CloseActiveTask\nclick ShowRankList\nclick _next\nclick _next\nscreen\n"));
        Assert.DoesNotContain("_hadGet", screens[0]);
        Assert.Equal(3, Rows(screens[0], "_content").Length);
        Assert.Equal(101, Rows(screens[1], "_scoreNum").Length);
        Assert.NotEqual(before, string.Join(",", Rows(screens[1], "_scoreNum")));
    }
}
