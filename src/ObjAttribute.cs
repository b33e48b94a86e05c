using UnityEngine;

/// <summary>
/// Base of the item attributes.
/// </summary>
public abstract class ObjAttribute : ScriptableObject
{
}
