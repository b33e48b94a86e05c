/// <summary>
/// Same ShowToggle for GameSet as ShowGameSet, kept as a separate type.
/// </summary>
public class ShowGameSetInPlayView : ShowToggle<GameSet>
{
}
