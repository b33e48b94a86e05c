/*
 * Pool factory that instantiates the prefab under the anchor and registers each AudioUnit so it
 * can return itself.
 */
using UnityEngine;

public class AudioUnitPool : MonoPool<AudioUnit>
{
    protected override AudioUnit Product()
    {
        var unit = Instantiate(_prefab, _ChildAnchor).GetComponent<AudioUnit>();
        unit.Register(this);
        return unit;
    }
}
