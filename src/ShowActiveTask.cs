/*
 * Opens the active task list on click, playing the click sound and, once showing completes,
 * selecting the daily tab.
 */
using UnityEngine;
/// <summary>
/// 展示活跃列表
/// </summary>
public class ShowActiveTask : ShowToggle<ActiveTaskListUI>
{
    protected override async void ToggleShow()
    {
        AudioManager.PlayUISfxAudio?.Invoke(UISfxType.ButtonClick);
        await ControlUI.OnShow();
        ControlUI.DefaultShowDaily();
    }
}
