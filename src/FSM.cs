/// <summary>
/// Base state machine whose OnUpdate does nothing unless a subclass overrides it.
/// </summary>
public abstract class FSM
{
    public virtual void OnUpdate()
    {
        
    }
}
