/*
 * Gives each MonoBehaviour subclass one shared instance. The first read finds an existing instance
 * in the scene or creates a new GameObject to hold one, and later reads return the cached
 * reference.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class MonoSingle<T> : MonoBehaviour where T : MonoSingle<T>
{
    // ReSharper disable once InconsistentNaming
    private static T _instance;

    public static T I
    {
        get
        {
            if (_instance != null) return _instance;
            _instance = FindObjectOfType<T>();
            if (_instance == null)
            {
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            Debug.Log($"{typeof(T).Name} is init");

            return _instance;
        }
    }
}
