/*
 * Base for one grid cell. Grid reads its X and Y position, walkability and type for placement and
 * neighbour filtering, and subclasses supply the walk-check and walk-effect hooks.
 */
using UnityEngine;

public abstract class MapCell
{
    public int X;

    public int Y;

    // 能否行走
    public bool Walkable;

    // 类型
    public CellType CellType;

    public int ExtraEffect;
    
    /// <summary>
    /// 用于判断走上该块后的效果（提示）
    /// </summary>
    protected abstract bool CheckWalkable();
    
    /// <summary>
    /// 步入该地块后的效果
    /// </summary>
    /// <returns></returns>
    protected abstract int CheckWalkEffect();
}
