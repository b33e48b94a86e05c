/*
 * Pool that creates rank rows from the prefab under the child anchor. Each row is anchored to the
 * top centre with zeroed position and rotation and unit scale, so a fresh row starts in a known
 * layout before the list reparents it.
 */
using UnityEngine;

public class RankItemPool : MonoPool<RankUiItem>
{
    protected override RankUiItem Product()
    {
        RankUiItem uiItem = Instantiate(_prefab, _ChildAnchor).GetComponent<RankUiItem>();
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
