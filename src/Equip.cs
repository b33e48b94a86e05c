/*
 * Base component whose EffectValue is public to read but can only be set by subclasses.
 */
using UnityEngine;

public abstract class Equip : MonoBehaviour
{
    public int EffectValue { get; protected set; }
}
