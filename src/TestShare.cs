/*
 * ShowEnd opens the registered EndPrompt panel, if one exists, without awaiting it.
 */
using UnityEngine;

public class TestShare : MonoBehaviour
{
    public void ShowEnd()
    {
        Show();
    }

    private async void Show()
    {
        if (MonoSingle<UIManager>.I.TryGetUI(out EndPrompt ui))
        {
            await ui.OnShow();
        }
    }
}
