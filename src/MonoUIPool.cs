/*
 * Empty generic MonoBehaviour base for pools of UIBase elements.
 */
using UnityEngine;

public abstract class MonoUIPool<T> : MonoBehaviour where T : UIBase
{
}
