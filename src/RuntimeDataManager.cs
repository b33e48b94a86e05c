/*
 * Holds current player data typed RD, which must derive from PlayerData; the RuntimePlayerData
 * class itself is an empty base.
 */
using UnityEngine;

/// <summary>
/// 一些运行时可能的变量可以放到这里单独存储
/// </summary>
public abstract class RuntimePlayerData
{

}

public abstract class RuntimeDataManager<RD> where RD : PlayerData
{
    public RD RuntimePlayerData { get; protected set; }
}
