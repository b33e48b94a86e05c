/*
 * Drives the game through scripted input and checks the printed screens: volume settings survive a
 * second run, and the back-to-menu button appears only when settings open from play. Escape quits
 * only from the menu, and the quit writes the save.
 */
using System.IO;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void VolumesAreKeptAndTheSettingsPanelFitsWhereItOpens()
    {
        using var host = new GameHost();
        // The one-second wait between the first two screens lets the click sound finish, so
        // screens[1] lists no playing clip.
        var screens = GameHost.Screens(host.Run(GameHost.Login + "click ShowGameSet\nscreen\nwait 1\nscreen\nslide _musicSlider 0.5\nclick _privacyButton\nscreen\n" +
                                                "click CloseGameSet\nclick ShowNormalGaming\nclick ShowGameSetInPlayView\nscreen\n"));
        Assert.Contains("playing _clickButtonClip on UISFX", screens[0]);
        Assert.Contains("audio units in use 1", screens[0]);
        Assert.DoesNotContain("playing", screens[1]);
        Assert.DoesNotContain("audio units in use", screens[1]);
        Assert.Contains("_versionText=\"游戏版本 : 1.0.0\"", screens[0]);
        Assert.DoesNotContain("CloseGamingViewBackMainMenu", screens[0]);
        // A slider value of 0.5 shows as Music=-20 on the mixer.
        Assert.Contains("Music=-20", screens[2]);
        Assert.Contains("open url: http://game-site.example/other/Privacy_Policy.html", host.Err);
        Assert.Contains("[CloseGamingViewBackMainMenu]", screens[3]);

        // This run reuses the same host and data folder, so the slider and mixer values can only
        // come from what the first run stored.
        screens = GameHost.Screens(host.Run("wait 12\nclick ShowGameSet\nscreen\n"));
        Assert.Contains("_musicSlider=0.5", screens[0]);
        Assert.Contains("Music=-20", screens[0]);
    }

    [Fact]
    public void EscapeQuitsFromTheMenuWithTheSaveWrittenButNotFromAGame()
    {
        using var host = new GameHost();
        host.Run(GameHost.Login);
        // Deleting the save first lets the later File.Exists check show that the quit wrote it
        // again.
        File.Delete(Path.Combine(host.Data, "SaveFile.es3"));
        string output = host.Run("wait 12\nclick ShowNormalGaming\nkey escape\nscreen\nclick CloseGaming\nkey escape\nscreen\n");
        // Only one screen appears because escape from the menu ends the run before the last screen
        // command.
        Assert.Single(GameHost.Screens(output));
        Assert.Contains("panel Gaming", output);
        Assert.Contains("game start quit", host.Err);
        Assert.True(File.Exists(Path.Combine(host.Data, "SaveFile.es3")));
    }
}
