/*
 * Handles a button that pauses the anchor UI with _nextOperate and then shows the controlled UI,
 * waiting for the pause to finish before showing.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ShowPauseToggle<Anchor, Control> : UIToggle<Anchor, Control> where Anchor : UIBase where Control : UIBase
{
    MoveDirection _moveDirection;
    protected virtual NextOperate _nextOperate => NextOperate.Close;

    protected override async void OnTrigger()
    {
        //按钮点击
        AudioManager.PlayUISfxAudio(UISfxType.ButtonClick);

        await AnchorUI.OnPause(_nextOperate);
        await ControlUI.OnShow();
    }
}
