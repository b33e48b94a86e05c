/*
 * ObjAttribute subtype holding a private sprite that is set through serialization.
 */
using UnityEngine;

public class ShieldAttribute : ObjAttribute
{
    [SerializeField] private Sprite _sprite;
}
