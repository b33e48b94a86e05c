/// <summary>
/// Awaits hiding any registered EndPrompt panel, then runs the inherited ShowPauseToggle trigger.
/// </summary>
public class CloseEndPromptAndBackHome : ShowPauseToggle<Gaming, MainMenu>
{
    protected override async void OnTrigger()
    {
        if(MonoSingle<UIManager>.I.TryGetUI(out EndPrompt ui))
        {
            await ui.OnHide();
        }
        base.OnTrigger();
    }
}
