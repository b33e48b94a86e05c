/// <summary>
/// Empty marker event types that GlobalControl sends when an Android device key is pressed.
/// </summary>
public class ApplicationQuitEvent : GameEvent
{
    
}

public class ApplicationBackGroundEvent : GameEvent
{
    
}

public class ClickMenuFormDevice : GameEvent
{
    
}

public class ClickBackFromDevice : GameEvent
{
    
}
