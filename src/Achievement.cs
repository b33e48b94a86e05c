/// <summary>
/// One task or achievement from the data table. Group is 1 daily, 2 weekly or 3 achievement;
/// EffectType is one of GameConst's effect types, and AchievementMode picks which counter
/// PlayerDataTK's methods read.
/// </summary>
public class Achievement : IData
{
    public int Id;
    public int Group;
    public int EffectType;
    public int AchievementMode;
    public int Target;
    public int Reward;
    public string Content;

    public int Value => Target;
}
