using System;
using System.Threading.Tasks;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公共问题提示
/// </summary>
public class PublicQuestionTip : UIBase
{
    private static PublicQuestionTip _instance;

    [SerializeField] private Button _confirmButton;
    [SerializeField] private Button _cancelButton;
    [SerializeField, BoxGroup("提示内容")] private Text _tipContext;

    private Action _cancelCallBack;
    private Action _confirmCallBack;
    private Action _beforeShow;
    private Action _getReward;

    /// <summary>
    /// Finds the scene object on first use and caches it.
    /// </summary>
    public static PublicQuestionTip I
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PublicQuestionTip>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// 展示问题
    /// </summary>
    /// <param name="content">问题</param>
    /// <param name="confirmCallBack">点击确认回调</param>
    /// <param name="cancelCallBack">点击取消回调</param>
    public async void ShowQuestionTip(string content, Action confirmCallBack, Action cancelCallBack)
    {
        _tipContext.text = content;
        _cancelCallBack = cancelCallBack;
        _confirmCallBack = confirmCallBack;
        _beforeShow = null;
        _getReward = null;

        // Flag stays true until Confirm or Cancel clears it.
        GameState.IsPopUpsPrompt = true;
        await OnShow();
    }

    /// <summary>
    /// The extra beforeShow runs inside Show, and getReward runs on confirm before the confirm
    /// callback; a later plain ShowQuestionTip call clears both.
    /// </summary>
    public async void ShowQuestionTip(string content, Action confirmCallBack, Action cancelCallBack, Action beforeShow,
        Action getReward)
    {
        _tipContext.text = content;
        _cancelCallBack = cancelCallBack;
        _confirmCallBack = confirmCallBack;
        _beforeShow = beforeShow;
        _getReward = getReward;

        GameState.IsPopUpsPrompt = true;
        await OnShow();
    }

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        _confirmButton.onClick.AddListener(Confirm);
        _cancelButton.onClick.AddListener(Cancel);
    }

    protected override void Show()
    {
        _beforeShow?.Invoke();
        base.Show();
    }

    /// <summary>
    /// 点击确认按钮后
    /// </summary>
    private async void Confirm()
    {
        AudioManager.PlayUISfxAudio?.Invoke(UISfxType.ButtonClick);
        // Hide finishes before the callback, so a callback that opens another page does not race
        // this one closing.
        await OnHide();
        _getReward?.Invoke();
        _confirmCallBack?.Invoke();
        // Waits a frame before clearing the flag so input handled in the same frame still sees a
        // prompt open; a callback that opened the tip again keeps it set.
        await Task.Yield();
        GameState.IsPopUpsPrompt = IsShowing;
    }

    /// <summary>
    /// 点击取消按钮后
    /// </summary>
    private async void Cancel()
    {
        AudioManager.PlayUISfxAudio?.Invoke(UISfxType.PageBackEvent);
        await OnHide();
        _cancelCallBack?.Invoke();
        await Task.Yield();
        GameState.IsPopUpsPrompt = IsShowing;
    }

}
