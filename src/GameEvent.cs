/// <summary>
/// Base type for events. Register and UnRegister accept only subclasses of it.
/// </summary>
public class GameEvent
{
   
}
