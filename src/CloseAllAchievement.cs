/// <summary>
/// Adds nothing to CloseToggle; its type argument ties it to AllAchievement.
/// </summary>
public class CloseAllAchievement : CloseToggle<AllAchievement>
{
}
