/// <summary>
/// Specializes ShowToggle for the GameSet panel, adding no members.
/// </summary>
public class ShowGameSet : ShowToggle<GameSet>
{

}
