/*
 * Wires the Button on the same object to play the back sound and hide the UI of type UI, which is
 * found through UIManager and cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseToggle<UI> : MonoBehaviour where UI : UIBase
{
    private UI m_ControlUI;

    public UI ControlUI
    {
        get
        {
            // The lookup runs again on each read while the cache is null, so a UI registered later
            // is still found.
            if (m_ControlUI == null)
            {
                MonoSingle<UIManager>.I.TryGetUI<UI>(out m_ControlUI);
            }

            return m_ControlUI;
        }
    }

    private Button _button;

    private void Awake()
    {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(ToggleClose);
    }

    /// <summary>
    /// 触发主动关闭UI，不做RectTransform移动操作
    /// </summary>
    public void Trigger()
    {
        ToggleClose();
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    protected virtual void ToggleClose()
    {
        AudioManager.PlayUISfxAudio(UISfxType.PageBackEvent);

        ControlUI.OnHide();
    }
}
