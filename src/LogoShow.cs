/*
 * Fades a CanvasGroup along an alpha curve for as long as the curve runs. Only a logo marked as a
 * channel logo whose channel matches the app's configured channel starts itself. Each logo can
 * start the next one in a chain. The last logo sets GameState.PlayLogoEnd, which the startup
 * sequence waits on.
 */
using System.Collections;
using NaughtyAttributes;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class LogoShow : MonoBehaviour
{
    [SerializeField] 
    private bool _isChannelLogo;

    [SerializeField, ShowIf("IsChannel")] 
    private SDKChannelType _sdkChannel;
    
    [SerializeField]
    private LogoShow _next;

    [SerializeField] 
    private CanvasGroup _canvas;

    [SerializeField]
    private AnimationCurve _alphaCurve;

    private float _showTime;

    private WaitForEndOfFrame _wait = new WaitForEndOfFrame();

    public bool IsChannel => _isChannelLogo;
    
    void Awake()
    {
        // The duration is the time of the curve's last key. For example, keys ending at 2.5 give a
        // 2.5 second fade, so the curve needs at least one key.
        _showTime = _alphaCurve.keys[_alphaCurve.length - 1].time;

        if (_isChannelLogo && _sdkChannel == ApplicationConst.SdkChannelType)
        {
            StartCoroutine(Show());    
        }
    }

    IEnumerator Show()
    {
        var time = 0f;
        do
        {
            // Held false on every frame of the fade. The do-while evaluates at least one frame
            // even when the duration is 0.
            GameState.PlayLogoEnd = false;
            _canvas.alpha = _alphaCurve.Evaluate(time);
            yield return _wait;
            time += Time.deltaTime;
        } while (time < _showTime);

        if (_next == null)
        {
            GameState.PlayLogoEnd = true;
        }
        else
        {
            // The next logo's Show runs on this component, and the next logo's own channel check
            // is not applied.
            StartCoroutine(_next.Show());
        }
    }

}
