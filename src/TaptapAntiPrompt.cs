/// <summary>
/// 防沉迷提示
/// </summary>
public class TaptapAntiPrompt : UIBase
{
    protected override void Register()
    {
        // Registers under its runtime type, so TryGetUI<TaptapAntiPrompt> finds it.
        MonoSingle<UIManager>.I.Register(this);
    }
}
