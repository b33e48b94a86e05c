using System.Threading.Tasks;
using NaughtyAttributes;
using UnityEngine;

/// <summary>
/// Base of every panel. A panel shows and hides through FadeMask and registers itself with
/// UIManager in Register.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public abstract class UIBase : MonoBehaviour
{
    [SerializeField, BoxGroup("首先展示")] private bool _showFirst;

    public CanvasGroup CanvasGroup { get; private set; }

    public bool IsShowing { get; private set; }

    protected virtual void Awake()
    {
        CanvasGroup = GetComponent<CanvasGroup>();
        Register();
    }

    protected abstract void Register();

    /// <summary>
    /// Hides the panel unless the scene marks it to show first.
    /// </summary>
    public virtual async void Start()
    {
        if (_showFirst)
        {
            await OnShow();
        }
        else if (!IsShowing)
        {
            CanvasGroup.Disable();
        }
    }

    protected virtual void Show()
    {
    }

    protected virtual void Close()
    {
    }

    public async Task OnShow()
    {
        IsShowing = true;
        Show();
        await FadeMask.I.FadeIn(CanvasGroup);
    }

    public async Task OnHide()
    {
        IsShowing = false;
        await FadeMask.I.FadeOut(CanvasGroup);
        Close();
        CanvasGroup.Disable();
    }

    /// <summary>
    /// Close hides the page until it resumes; Show leaves it on screen as it is, under the next one.
    /// </summary>
    public async Task OnPause(NextOperate nextOperate)
    {
        if (nextOperate == NextOperate.Close)
        {
            await OnHide();
        }
    }

    public async Task OnResume(NextOperate nextOperate)
    {
        if (nextOperate == NextOperate.Close)
        {
            await OnShow();
        }
    }
}
