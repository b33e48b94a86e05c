using UnityEngine;

/// <summary>
/// Abstract base for weapons. EffectValue comes from Equip.
/// </summary>
public abstract class Weapon : Equip
{
    
}
