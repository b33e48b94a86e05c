/*
 * Checks start-up from fresh data: the load page, and a login that works only after the protocol
 * is agreed. A later start remembers the login, counts a new day and fills the weekly rank scores.
 * Without network, a prompt holds the start until a recheck succeeds.
 */
using System.IO;
using System.Linq;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void FreshStartShowsTheLoadPage()
    {
        using var host = new GameHost();
        string output = host.Run("wait 3\nscreen\n");
        Assert.Contains("panel InitLoadPage", output);
        Assert.Contains("_downPrompt=\"", output);
    }

    [Fact]
    public void LoginLeadsToTheMainMenuAndIsRememberedAtTheNextStart()
    {
        using var host = new GameHost();
        // The first tap fails with "cannot land" because the button stays off until the protocol
        // is agreed; the second tap signs in.
        string output = host.Run("wait 10\nscreen\nclick _tapLoginButton\nclick _agreeProtocolButton\nclick _tapLoginButton\nwait 12\nscreen\n");
        var screens = GameHost.Screens(output);
        Assert.Contains("panel TaptapLogin", screens[0]);
        Assert.Contains("[_tapLoginButton off]", screens[0]);
        Assert.Contains("click _tapLoginButton: cannot land", output);
        Assert.Contains("panel MainMenu", screens[1]);
        Assert.DoesNotContain("InitLoadPage", screens[1]);
        Assert.Contains("_icon<_noSaveGameIcon>", screens[1]);
        Assert.Equal("0", GameHost.Text(screens[1], "_vitalityValue"));

        string achievements = Path.Combine(host.Data, "Achievement.es3");
        Assert.True(File.Exists(Path.Combine(host.Data, "SaveFile.es3")));
        // On the first day the achievement data holds no weekly rank scores yet.
        Assert.DoesNotContain("WeekRankScore", File.ReadAllText(achievements));

        var save = host.LoadSave();
        // One second before today's midnight puts the last login on yesterday, so this start
        // counts a new login day.
        save["LastLoginTimestamp"] = new System.DateTimeOffset(System.DateTime.Today).ToUnixTimeSeconds() - 1;
        host.WriteSave(save);
        output = host.Run("wait 12\nscreen\nclick ShowActiveTask\nclick CloseActiveTask\n");
        Assert.Equal(1, (int)host.LoadSave()["LoginDayCount"]);
        screens = GameHost.Screens(output);
        Assert.DoesNotContain("TaptapLogin", output);
        Assert.Contains("panel MainMenu", screens[0]);
        // The achievement file is AES-encrypted with the save password, so it is read back with
        // matching settings and parsed as JSON.
        var settings = new ES3Settings(achievements, ES3.EncryptionType.AES, ApplicationConst.SavePassword);
        var saved = Newtonsoft.Json.Linq.JObject.Parse(ES3.Load<string>(ApplicationConst.SaveAchiDataKey, settings));
        Assert.Equal(100, saved["WeekRankScore"].Count());
    }

    [Fact]
    public void WithoutNetworkTheStartWaitsForTheRecheck()
    {
        using var host = new GameHost();
        // The first recheck runs while the network is still off, so the prompt must stay.
        string output = host.Run("net off\nwait 5\nscreen\nclick _reCheckButton\nscreen\nnet on\nclick _reCheckButton\nwait 10\n" + GameHost.SignIn + "screen\n");
        var screens = GameHost.Screens(output);
        Assert.Contains("panel NetPrompt", screens[0]);
        Assert.Contains("panel NetPrompt", screens[1]);
        Assert.DoesNotContain("NetPrompt", screens[2]);
        Assert.Contains("panel MainMenu", screens[2]);
    }
}
