/*
 * Base for items in a recycling vertical list. Each item compares its world corners with the
 * viewport's corners and reports through CycleEvent when an item should be added or removed at the
 * head or the tail. UpdateShowData binds a data index. isFirst and isLast tell whether this item
 * is the first or last active sibling.
 */
using System;
using UnityEngine;

public abstract class ScrollViewItem<D>:MonoBehaviour where D:IData
{
    public int Index { get; private set; }
    protected RectTransform _rect;
    public RectTransform Rect => _rect;
    private Vector3[] selfCorners;
    public D ShowData { get; private set; }
    public ICycleViewEvent<D> CycleEvent;
    protected virtual void Awake()
    {
        // Allocated once and reused by every ListenerCorners call.
        selfCorners = new Vector3[4];
        
        if (_rect == null)
        {
            _rect = GetComponent<RectTransform>();
        }
    }

    public virtual void UpdateShowData(int index, D data)
    {
        Index = index;
        ShowData = data;
    }
    
    /// <summary>
    /// Corner 0 is bottom-left and corner 1 is top-left. At the head, an item whose bottom is above
    /// the viewport top has scrolled out, and an item whose top is below the viewport top leaves a
    /// gap when more data exists before it. At the tail, the same tests use the viewport bottom.
    /// count is the total data count, so a tail item with Index equal to count minus 1 never asks
    /// for more.
    /// </summary>
    public void ListenerCorners(Vector3[] scrollViewCorners, bool isFirst, int count)
    {
        _rect.GetWorldCorners(selfCorners);

        if (isFirst)
        {
            if (selfCorners[0].y > scrollViewCorners[1].y)
                CycleEvent.OnRemoveHead(this);

            if (selfCorners[1].y < scrollViewCorners[1].y && Index > 0)
                CycleEvent.OnAddHead(this);
        }
        else
        {
            if (selfCorners[0].y > scrollViewCorners[0].y && Index < count - 1)
                CycleEvent.OnAddLast(this);

            if (selfCorners[1].y < scrollViewCorners[0].y)
                CycleEvent.OnRemoveLast(this);
        }
    }

    public bool isFirst()
    {
        // Checks siblings from the first child and skips inactive ones. The first active child
        // decides the result, and isLast does the same from the end.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (!transform.parent.GetChild(i).gameObject.activeSelf)
                continue;

            if (transform.parent.GetChild(i) != transform)
            {
                break;
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    public bool isLast()
    {
        for (var i = transform.parent.childCount - 1; i >= 0; i--)
        {
            if (!transform.parent.GetChild(i).gameObject.activeSelf)
                continue;

            if (transform.parent.GetChild(i) != transform)
            {
                break;
            }
            else
            {
                return true;
            }
        }

        return false;
    }
}
