/*
 * Coroutine extension that checks an Animator at the end of each frame until the current state on
 * the given layer reaches normalized time 1, then invokes the optional callback.
 */
using System.Collections;
using UnityEngine;

public static class AnimatorExtend
{
    /// <summary>
    /// One shared instance is reused by every wait.
    /// </summary>
    private static WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    
    public static IEnumerator WaitCurrAnimtorPlayEnd(this Animator animtor, System.Action callBack = null, int animatorLayer = 0)
    {
        AnimatorStateInfo info;
        do
        {
            yield return waitForEndOfFrame;
            info = animtor.GetCurrentAnimatorStateInfo(animatorLayer);
        }
        while (info.normalizedTime < 1);
        callBack?.Invoke();
    }
}
