/*
 * Pool of plain objects that derive from PoolChild. GetChild pops an idle object or has Product
 * build a new one, which the pool does not store. Objects return to the idle stack only through
 * BackPool, so the pool holds only what has been handed back.
 */
using System.Collections.Generic;

public abstract class PoolChild
{
    public abstract void BackPool();
}

public abstract class Pool<T> where T : PoolChild
{
    public bool IsProducting { get; private set; }
    
    /// <summary>
    /// 对象缓存池(闲置)
    /// </summary>
    protected Stack<T> _Availables = new();
    

    /// <summary>
    /// 生产具体折叠物体的逻辑由具体子类逻辑实现
    /// </summary>
    protected abstract T Product();
    

    /// <summary>
    /// 获取子物体
    /// </summary>
    public T GetChild()
    {
        if (_Availables.Count <= 0)
        {
            return Create();
        }
        else
        {
            return _Availables.Pop();
        }
    }

    /// <summary>
    /// 生产物体
    /// </summary>
    private T Create()
    {
        IsProducting = true;
        T child = Product();
        IsProducting = false;
        return child;
    }

  
    public void BackPool(T child)
    {
        // There is no duplicate check, so an object pushed twice can be handed out twice.
        _Availables.Push(child);
    }
    
}
