/*
 * Wires the Button on the same object to play the click sound and show the UI of type UI, which is
 * looked up through UIManager on first use and cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowToggle<UI> : MonoBehaviour where UI : UIBase
{
    private UI m_ControlUI;

    public UI ControlUI
    {
        get
        {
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
        _button.onClick.AddListener(ToggleShow);
    }

    /// <summary>
    /// 将UI置为可严重，在子类中调用可以再调用动画
    /// </summary>
    protected virtual async void ToggleShow()
    {
        AudioManager.PlayUISfxAudio(UISfxType.ButtonClick);

        // Subclasses can override this method to add steps around the show.
        await ControlUI.OnShow();
    }
}
