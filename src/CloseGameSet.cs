/// <summary>
/// Specializes CloseToggle for the GameSet panel, adding no members.
/// </summary>
public class CloseGameSet : CloseToggle<GameSet>
{

}
