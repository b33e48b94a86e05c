/*
 * MonoBehaviour base for factories whose subclasses build each T in Create. SetParent has an empty
 * body and leaves _Parent untouched.
 */
using UnityEngine;

public abstract class MonoFactory<T> : MonoBehaviour, IFactory<T> where T : Component
{
    /// <summary>
    /// 单位容器
    /// </summary>
    protected Transform _Parent;
    
    public abstract T Create();
    
    public void SetParent(Transform parent)
    {
    }
}
