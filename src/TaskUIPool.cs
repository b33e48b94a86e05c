/*
 * Pool that builds achievement task rows from the prefab under the child anchor. Each row is
 * anchored to the top centre with zero position and rotation and unit scale, the same setup the
 * rank row pool uses.
 */
using UnityEngine;

public class TaskUIPool : MonoPool<AchievementUiItem>
{
    protected override AchievementUiItem Product()
    {
        AchievementUiItem uiItem = Instantiate(_prefab, _ChildAnchor).GetComponent<AchievementUiItem>();
        uiItem.Rect.SetParent(_ChildAnchor);
        uiItem.Rect.anchoredPosition3D = Vector3.zero;
        uiItem.Rect.anchorMin = new Vector2(0.5f, 1);
        uiItem.Rect.anchorMax = new Vector2(0.5f, 1);
        uiItem.Rect.localPosition = Vector3.zero;
        uiItem.Rect.localScale = Vector3.one;
        uiItem.Rect.localEulerAngles = Vector3.zero;
        return uiItem;
    }
}
