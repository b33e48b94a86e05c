/// <summary>
/// Abstract FSM subtype with no members of its own; it inherits FSM unchanged.
/// </summary>
public abstract class ActorFSM:FSM
{
   
}
