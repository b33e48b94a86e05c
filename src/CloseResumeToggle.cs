/*
 * Handles a back button that hides the controlled UI and then resumes the anchor UI with
 * _nextOperate, awaiting each step in turn.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class CloseResumeToggle<Anchor, UI> : UIToggle<Anchor, UI> where Anchor : UIBase where UI : UIBase
{
    protected virtual NextOperate _nextOperate => NextOperate.Close;

    protected override async void OnTrigger()
    {
        //按钮点击
        AudioManager.PlayUISfxAudio(UISfxType.PageBackEvent);

        await ControlUI.OnHide();
        await AnchorUI.OnResume(_nextOperate);
    }
}
