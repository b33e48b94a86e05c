/*
 * Pools inactive Component instances under a generated child object, for pools that are not
 * MonoBehaviours themselves. Init(Transform) must run first to create the anchor that Create and
 * BackPool parent objects under, and Product supplies each new instance. Create pushes every new
 * object onto the idle stack, so GetChild either pops an idle one or makes one and pops it
 * straight back. Either way the result comes back inactive and still under the anchor.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class CompentPool<T> where T : Component
{
    /// <summary>
    /// True only while Product runs inside Create.
    /// </summary>
    public bool IsProducting { get; private set; }

    protected Stack<T> _Availables = new();

    protected Transform _ChildAnchor;

    protected abstract T Product();

    protected virtual void Init(Transform managerTran)
    {
        _ChildAnchor = CreateChildAnchor(managerTran);
    }


    /// <summary>
    /// 创建子物体存放处
    /// </summary>
    private Transform CreateChildAnchor(Transform manager)
    {
        // Named after T, so a T named Bullet gives "BulletChilds". Every GameObject has a
        // Transform, so GetComponent never returns null here.
        var childAnchor = new GameObject($"{typeof(T)}Childs").GetComponent<Transform>();
        childAnchor.SetParent(manager);
        childAnchor.localPosition = Vector3.zero;
        childAnchor.localEulerAngles = Vector3.zero;
        childAnchor.localScale = Vector3.one;
        return childAnchor;
    }

    /// <summary>
    /// 生成预置数量子物体
    /// </summary>
    public void Init (int productCount)
    {
        for (int i = 0; i < productCount; i++)
        {
            Create();
        }
    }

    /// <summary>
    /// 获取子物体
    /// </summary>
    public T GetChild()
    {
        if (_Availables.Count <= 0)
        {
            Create();
        }

        // The caller must activate and reparent the result.
        return _Availables.Pop();
    }
    
    /// <summary>
    /// 获取多个子物体
    /// </summary>
    public T[] GetChilds(int childCount)
    {
        // A childCount of 0 returns an empty array; a negative count throws.
        T[] childs = new T[childCount];
        for (int i = 0; i < childCount; i++)
        {
            childs[i] = GetChild();
        }

        return childs;
    }
    

    /// <summary>
    /// 生产物体
    /// </summary>
    public T Create()
    {
        IsProducting = true;
        T child = Product();
        child.transform.SetParent(_ChildAnchor);
        _Availables.Push(child);
        child.gameObject.SetActive(false);
        IsProducting = false;
        return child;
    }

    public void BackPool(T child)
    {
        child.transform.SetParent(_ChildAnchor);
        child.gameObject.SetActive(false);
        _Availables.Push(child);
    }
}
