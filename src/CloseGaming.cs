/// <summary>
/// Adds nothing to CloseResumeToggle; only its type arguments MainMenu and Gaming.
/// </summary>
public class CloseGaming : CloseResumeToggle<MainMenu, Gaming>
{
}
