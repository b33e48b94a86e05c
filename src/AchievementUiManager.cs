using System.Collections.Generic;
using System.Linq;
using NaughtyAttributes;
using UnityEngine;

/// <summary>
/// Lists the achievements of group 3: unclaimed rewards, then locked, then claimed.
/// </summary>
public class AchievementUiManager : MonoBehaviour
{
    [SerializeField, BoxGroup("UI对象池")] private TaskUIPool _uiPool;
    [SerializeField, BoxGroup("展示位置")] private RectTransform _uiShowPos;

    private readonly Queue<AchievementUiItem> _currShow = new Queue<AchievementUiItem>();

    public void OnStartShow()
    {
        StaticData staticData = TKDataManager.Instance.StaticData;
        var achievements = staticData.AllUnLockNotGetAchievements[GameConst.AchievementTask]
            .Concat(staticData.AllNotUnlockAchievements[GameConst.AchievementTask])
            .Concat(staticData.AllUnLockAndGetAchievements[GameConst.AchievementTask]);

        int index = 0;
        foreach (var achievement in achievements)
        {
            AchievementUiItem ui = _uiPool.GetChild();
            ui.Rect.SetParent(_uiShowPos);
            ui.Rect.SetSiblingIndex(index);
            ui.Rect.localScale = Vector3.one;
            ui.UpdateShowData(index, achievement);
            _currShow.Enqueue(ui);
            index += 1;
        }
    }

    public void OnClose()
    {
        while (_currShow.Count > 0)
        {
            _uiPool.BackPool(_currShow.Dequeue());
        }
    }
}
