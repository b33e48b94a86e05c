/*
 * Scene-component pool that keeps idle instances inactive under a child anchor, created in Awake
 * beneath the pool's own object. Create only builds and parents an instance; Init and BackPool are
 * what push onto the idle stack. GetChild pops an idle instance or builds a new one, then
 * activates it and moves it to the scene root. BackPool reverses that by reparenting and
 * deactivating before it pushes.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class MonoPool<T> : MonoBehaviour where T : Component
{
    public bool IsProducting { get; private set; }

    /// <summary>
    /// 对象缓存池(闲置)
    /// </summary>
    protected Stack<T> _Availables = new();
    /// <summary>
    /// 所有工厂的子物体容器
    /// </summary>
    protected Transform _ChildAnchor;
    
    [SerializeField]
    protected T _prefab;

    /// <summary>
    /// 生产具体折叠物体的逻辑由具体子类逻辑实现
    /// </summary>
    protected abstract T Product();

    // 初始应当获取子物体挂载的容器
    protected virtual void Awake()
    {
        // 创建一个下挂点
        _ChildAnchor = CreateChildAnchor();
    }
    
    /// <summary>
    /// 创建子物体存放处
    /// </summary>
    protected Transform CreateChildAnchor()
    {
        // Called from Awake, so a subclass that overrides Awake must call base.Awake or the anchor
        // is never created. A T named Enemy gives "EnemyChilds".
        var childAnchor = new GameObject($"{typeof(T)}Childs").GetComponent<Transform>();
        childAnchor.SetParent(transform);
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
            // Pushes each new instance, so a pool initialised with 5 hands out those 5 before it
            // builds more.
            _Availables.Push(Create());
        }
    }

    /// <summary>
    /// 获取子物体
    /// </summary>
    public T GetChild()
    {
        var product = _Availables.Count > 0 ? _Availables.Pop() : Create();
        product.gameObject.SetActive(true);
        // SetParent(null) moves the instance to the scene root, so callers must reparent it if it
        // needs to sit in a hierarchy.
        product.transform.SetParent(null);
        return product;
    }
    
    /// <summary>
    /// 获取多个子物体
    /// </summary>
    public T[] GetChilds(int childCount)
    {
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
    protected T Create()
    {
        IsProducting = true;
        T child = Product();
        
        child.transform.SetParent(_ChildAnchor);
        child.gameObject.SetActive(false);
        
        IsProducting = false;
        return child;
    }

    public void BackPool(T child)
    {
        child.transform.SetParent(_ChildAnchor);
        child.gameObject.SetActive(false);
        // There is no duplicate check: returning the same instance twice lets two later GetChild
        // calls hand it out.
        _Availables.Push(child);
    }

  
}
