/// <summary>
/// Class with only an empty public constructor and no state.
/// </summary>
public class State
{
    public State() 
    { 

    }
}
