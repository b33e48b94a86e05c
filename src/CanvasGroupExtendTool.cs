/*
 * Extension methods that fully hide or show a CanvasGroup. Disable zeroes alpha and turns off
 * interaction and raycast blocking, and Enable restores all three.
 */
using UnityEngine;
public static class CanvasGroupExtendTool
{
    public static void Disable(this CanvasGroup canvasGroup)
    {
        canvasGroup.alpha          = 0;
        canvasGroup.interactable   = false;
        canvasGroup.blocksRaycasts = false;
    }

    public static void Enable(this CanvasGroup canvasGroup)
    {
        canvasGroup.alpha          = 1;
        canvasGroup.interactable   = true;
        canvasGroup.blocksRaycasts = true;
    }
}
