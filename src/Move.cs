/// <summary>
/// Base for movement logic whose subclasses implement a per-update step in OnUpdate.
/// </summary>
public abstract class Move
{
    public abstract void OnUpdate();
}
