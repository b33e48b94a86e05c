/// <summary>
/// Declares shared game enums for directions, move kinds, network state, ads, ranking, tasks, tips,
/// audio, card faces, in-game forms and board cells. Most start at zero, while RankType, ShowAdType
/// and SDKChannelType use explicit nonzero values.
/// </summary>
public enum InputDirection
{
    Left = 0,
    Right = 1,
    Top = 2,
    Bottom = 3,
}

/// <summary>
/// The members are ordered differently from InputDirection, so casting between the two by integer
/// value is wrong. For example, Left is 0 in InputDirection but 3 here.
/// </summary>
public enum MoveDirection
{
    Up = 0,
    Down = 1,
    Right = 2,
    Left = 3,
}

public enum MoveType
{
    Add = 0,
    Delete = 1,
    Move = 2,
    Merge = 3,
}

public enum NetState
{
    Mobile = 0,
    WifiOrLine = 1,
    None = 2,
}

public enum NextOperate
{
    Show = 0,
    Close = 1,
}

public enum PropType
{
    Destroy = 0,
    StepBack = 1,
}

public enum RankType
{
    Normal = 1,
    Rank = 2,
    Integral = 3,
}

public enum SDKChannelType
{
    Hykb = 5272458,
    Taptap = 5272457,
    Douyin = 5272458,
}

public enum ShowAdType
{
    Banner = 1,
    Reward = 2,
    /// <summary>
    /// All equals Banner | Reward (1 | 2 = 3), so a bitwise test can match it even though the enum
    /// has no Flags attribute.
    /// </summary>
    All = 3,
}

public enum SortType
{
    Order = 0,
    ReverseOrder = 1,
}

public enum TaskType
{
    Daily = 0,
    Weekly = 1,
}

public enum TipType
{
    Breathe = 0,
    UpSlider = 1,
}

public enum UISfxType
{
    ButtonClick = 0,
    PageBackEvent = 1,
    ClickDestroyAndStepBackAndRestart = 2,
    DestroyTileActor = 3,
    UnlockAchievement = 4,
    TileMerge = 5,
}

public enum UnderLineType
{
    Bottom = 0,
    Center = 1,
}

public enum VerticalMovement
{
    Top = 0,
    Bottom = 1,
}

/// <summary>
/// GameMode.Rank is 1, whereas RankType.Rank is 2, so these two enums cannot be swapped by value.
/// </summary>
public enum GameMode
{
    Normal = 0,
    Rank = 1,
}

public enum AudioType
{
    Main = 0,
    Music = 1,
    UISFX = 2,
}

public enum CardState
{
    Front = 0,
    Back = 1,
}

public enum GamingFormId
{
    Ad = 0,
    SaveState = 1,
    GetProps = 2,
}

public enum CellType
{
    Road = 0,
    Wall = 1,
}
