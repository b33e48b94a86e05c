using System.Collections.Generic;

/// <summary>
/// 全部成就 group to id to achievement
/// </summary>
public class AchievementContainer
{
    public Dictionary<int, Dictionary<int, Achievement>> Achievements;
}
