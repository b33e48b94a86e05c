/*
 * Instantiates UnitPrefab, places the copy under the parent set by SetParent, and returns its T
 * component inactive. The prefab must carry a T component.
 */
using UnityEngine;

public abstract class Factory<T> : IFactory<T> where T : Component
{
    [SerializeField]
    private GameObject UnitPrefab;
    
    protected Transform _unitParent;
    public virtual T Create()
    {
        
        T unit = GameObject.Instantiate(UnitPrefab).GetComponent<T>();
        unit.transform.SetParent(_unitParent);
        unit.gameObject.SetActive(false);
        return unit;
    }

    public void SetParent(Transform parent)
    {
        _unitParent = parent;
    }
}
