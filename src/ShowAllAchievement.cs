/// <summary>
/// Adds nothing to ShowToggle; its type argument ties it to AllAchievement.
/// </summary>
public class ShowAllAchievement : ShowToggle<AllAchievement>
{
}
