/// <summary>
/// Runs the base resume toggle only during play, then clears the gaming flag so a second trigger
/// does nothing.
/// </summary>
public class CloseGamingViewBackMainMenu : CloseResumeToggle<MainMenu, Gaming>
{
    protected override void OnTrigger()
    {
        if (GameState.IsGaming)
        {
            base.OnTrigger();
            GameState.IsGaming = false;
        }
    }
}
