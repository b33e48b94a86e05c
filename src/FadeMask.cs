/*
 * Fades a given CanvasGroup in to full opacity, or out to 0.3 opacity, over 0.2 seconds with
 * DOTween, and can be awaited until the tween finishes.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeMask : MonoSingle<FadeMask>
{
    private float _animTime = 0.2f;
    private bool _isRunning;
    private AudioUnit _bgmUnit;

    public async Task FadeIn(CanvasGroup _canvasGroup)
    {
        // Input is turned on before the fade in, so the group takes clicks during the animation.
        _canvasGroup.interactable = true;
        _canvasGroup.blocksRaycasts = true;
        Debug.Log(_canvasGroup.name + " fade show start");

        await _canvasGroup.DOFade(1, _animTime).AsyncWaitForCompletion();
        
        Debug.Log(_canvasGroup.name + " fade show end");
    }

    public async Task FadeOut(CanvasGroup _canvasGroup)
    {
        Debug.Log(_canvasGroup.name + " fade hide start");
        
        await _canvasGroup.DOFade(0.3f, _animTime).AsyncWaitForCompletion();
        
        Debug.Log(_canvasGroup.name + " fade hide end");
        
        // Input is turned off only after the fade out completes.
        _canvasGroup.interactable = false;
        _canvasGroup.blocksRaycasts = false;
    }
}
