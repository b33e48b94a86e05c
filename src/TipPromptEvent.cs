/// <summary>
/// Game event that carries a prompt text set once at construction.
/// </summary>
public class TipPromptEvent:GameEvent
{
    public string Prompt { get; private set; }

    public TipPromptEvent(string text)
    {
        Prompt = text;
    }
}
