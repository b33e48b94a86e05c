using System.Collections.Generic;

/// <summary>
/// 游戏中数字地图相关的对象
/// </summary>
public class CharacterInfoDict
{
    public Dictionary<int, TkCharacterInfo> CharacterInfos;
}

/// <summary>
/// 动态随机概率 根据玩家当前的最大等级动态的计算当前数字的生成概率
/// </summary>
public class LevelRandomTable
{
    public Dictionary<int, LevelRandom> Table;
}

public class LevelRandom
{
    /// <summary>
    ///当前这组数据表示的方块等级
    /// </summary>
    public int CurrLevel;
    /// <summary>
    /// 玩家可以达到的最小等级
    /// </summary>
    public int Min;
    /// <summary>
    /// 玩家可以达到的最大等级
    /// </summary>
    public int Max;
}

/// <summary>
/// One row per tile level: the level, its icon id and its colour, kept as text.
/// </summary>
public class TkCharacterInfo
{
    public int Level;
    public int IconId;
    public string Color;
}
