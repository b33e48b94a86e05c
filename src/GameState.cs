/// <summary>
/// Process-wide flags and mode values held in static fields, so every reader shares one copy.
/// GlobalControl reads IsGaming to decide whether Android's Escape key sends a back event or quits.
/// </summary>
public class GameState
{
    public static bool IsGameOver = false;

    public static bool IsGaming = false;

    public static bool GameSetting = false;

    public static bool IsPress = false;

    public static bool IsShowAd = false;

    public static bool IsContinue = false;

    public static bool IsPopUpsPrompt = false;

    public static bool PlayLogoEnd = false;

    public static bool HotUpdateSuccess = false;

    public static bool HotUpdateEnd = false;

    public static bool IsMoving = false;

    public static bool IsDestroyMode = false;

    public static bool IsFirstStep = false;

    public static GameMode GameMode;

    public static int AchievementMode;
}
