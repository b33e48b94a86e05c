/*
 * Hooks the sibling Button's click to OnTrigger, which subclasses implement, and fetches both
 * panels from UIManager by type on first use. Each getter looks again while its field is still
 * null, so a panel registered later is still found. An override of Awake must call base.Awake, or
 * clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that switches between an anchor panel and the panel it controls.
/// </summary>
public abstract class UIToggle<Anchor, UI> : MonoBehaviour where Anchor : UIBase where UI : UIBase
{
    private Anchor m_AnchorUI;
    private UI m_ControlUI;

    public Anchor AnchorUI
    {
        get
        {
            if (m_AnchorUI == null)
            {
                MonoSingle<UIManager>.I.TryGetUI<Anchor>(out m_AnchorUI);
            }

            return m_AnchorUI;
        }
    }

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

    protected virtual void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnTrigger);
    }

    protected abstract void OnTrigger();
}
