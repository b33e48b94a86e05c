/*
 * Achievement data saved apart from the player data. Three dictionaries, keyed by
 * GameConst.DayTask, WeekTask and AchievementTask, group achievements by unlock state, and
 * WeekRankScore holds the weekly rival scores. The constructor fills the not-unlocked lists from
 * AchievementCheck and the LoadAllData container, starts the other lists empty, and draws a first
 * score list.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 成就数据 随机任务
/// </summary>
public class StaticData
{
    #region Achievement -----
    /// <summary>
    /// Each dictionary must hold all three group keys, because UpdateTask indexes the day and week
    /// keys directly.
    /// </summary>
    public Dictionary<int, List<Achievement>> AllNotUnlockAchievements;
    public Dictionary<int, List<Achievement>> AllUnLockNotGetAchievements;
    public Dictionary<int, List<Achievement>> AllUnLockAndGetAchievements;
    #endregion

    /// <summary>
    /// 排行榜数据
    /// </summary>
    public List<int> WeekRankScore;

    /// <summary>
    /// The AchievementCheck singleton and LoadAllData's AchievementContainer must be ready whenever
    /// this runs, including during JSON loading, where Newtonsoft calls this parameterless
    /// constructor before filling the properties.
    /// </summary>
    public StaticData()
    {
        AllNotUnlockAchievements = new Dictionary<int, List<Achievement>>();
        AllNotUnlockAchievements.Add(GameConst.DayTask, SingleBase<AchievementCheck>.I.UpdateDayTask());
        AllNotUnlockAchievements.Add(GameConst.WeekTask, SingleBase<AchievementCheck>.I.UpdateWeekTask());
        // ToList gives a new list holding the same Achievement objects as the container's
        // dictionary.
        AllNotUnlockAchievements.Add(GameConst.AchievementTask, MonoSingle<LoadAllData>.I.AchievementContainer
            .Achievements[GameConst.AchievementTask].Values.ToList());
        
        AllUnLockNotGetAchievements = new Dictionary<int, List<Achievement>>();
        AllUnLockNotGetAchievements.Add(GameConst.DayTask, new List<Achievement>());
        AllUnLockNotGetAchievements.Add(GameConst.WeekTask, new List<Achievement>());
        AllUnLockNotGetAchievements.Add(GameConst.AchievementTask, new List<Achievement>());

        AllUnLockAndGetAchievements = new Dictionary<int, List<Achievement>>();
        AllUnLockAndGetAchievements.Add(GameConst.DayTask, new List<Achievement>());
        AllUnLockAndGetAchievements.Add(GameConst.WeekTask, new List<Achievement>());
        AllUnLockAndGetAchievements.Add(GameConst.AchievementTask, new List<Achievement>());

        // 初始化排行榜数据
        {
            System.Random random = new System.Random();
            // A fixed buff of 1 gives max = 50 + 1107 = 1157, middle = 30 + (int)553.5 = 583 and
            // min = 63.
            int buff = 1;
            int max = 50 * buff + (int) (1107 *
                                         UnityEngine.Mathf.Clamp(1 - 0.1f * (buff - 1), 0.7f, 1));
            int middle = 30 * buff + (int)(1107 * 
                                           UnityEngine.Mathf.Clamp(0.5f - 0.1f * (buff - 1), 0.4f, 0.5f));
            int min = 63;
            WeekRankScore = new List<int>();
            // Same per-slot draw as the weekly rebuild in UpdateTask.
            for (int i = 0; i < GameConst.RankCount; i++)
            {
                WeekRankScore.Add(RuntimePlayerManager.GetWeekScore(random.Next(0,3), max,middle,min,
                    random ,random.Next(0,10)));
            }
        }

    }
}
