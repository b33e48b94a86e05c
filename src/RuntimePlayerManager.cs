/*
 * Refreshes daily and weekly tasks and the weekly rival scores when the calendar day or week
 * differs from the stored login markers. UpdateTask reads TKDataManager's player and static data,
 * replaces the day or week task lists from AchievementCheck and empties their unlocked lists; on a
 * new week it also rebuilds WeekRankScore with one random score per rank slot. It then pushes the
 * scores to the rank list, regroups achievements, and saves only if something changed.
 * GetWeekScore is shared with StaticData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加载对应的成就数据 并且可以访问对应的成就对象 用于进入游戏主页5时选择
/// 管理成就数据的加载相关的方法
/// </summary>
public class RuntimePlayerManager : RuntimeDataManager<PlayerDataTK>
{
    #region Instance -----
    private static RuntimePlayerManager _instance;
    private AchievementContainer _ac => MonoSingle<LoadAllData>.I.AchievementContainer;
    /// <summary>
    /// The instance is created lazily on first access.
    /// </summary>
    public static RuntimePlayerManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new RuntimePlayerManager();
            return _instance;
        }
    }
    #endregion

    public void UpdateTask()
    {
        bool needSave = false;
        var data = TKDataManager.Instance.PlayerData;
        var staticData = TKDataManager.Instance.StaticData;
        int currday = TimeTool.GetCurrDayOfYear();
        // 如果日期不同则表示需要更新日任务 (a day number below the stored one is a new year)
        if (currday != data.LastLoginDay)
        {
            data.LastLoginDay = currday;
            // The new day list replaces the old one, and both unlocked lists for the day group are
            // emptied so no entries from the previous list remain.
            var randomDays = SingleBase<AchievementCheck>.I.UpdateDayTask();
            staticData.AllNotUnlockAchievements[GameConst.DayTask] = randomDays;
            // 更新任务的同时将数据清空
            staticData.AllUnLockNotGetAchievements[GameConst.DayTask].Clear();
            staticData.AllUnLockAndGetAchievements[GameConst.DayTask].Clear();
            needSave = true;
        }
        int currWeek = TimeTool.GetCurrWeekOfYear();
        // A new week, or a new year's week, also resets the weekly counters and rebuilds the rival
        // scores.
        if (currWeek != data.LastLoginWeek)
        {
            data.LastLoginWeek = currWeek;
            var randomTasks = SingleBase<AchievementCheck>.I.UpdateWeekTask();
            staticData.AllNotUnlockAchievements[GameConst.WeekTask] = randomTasks;

            staticData.AllUnLockNotGetAchievements[GameConst.WeekTask].Clear();
            staticData.AllUnLockAndGetAchievements[GameConst.WeekTask].Clear();
            // The weekly counters read by UnlockCount in modes 2 and 3, and the week's score
            // total, restart at 0.
            data.CurrWeekDayTaskUnlockCount = 0;
            data.WeekTaskUnlockCount = 0;
            data.GetScoreInCurrWeek = 0;

            staticData.WeekRankScore = new List<int>();

            // One Random instance feeds the tier, the score and the bonus for every slot.
            System.Random random = new System.Random();
            for (int i = 0; i < GameConst.RankCount; i++)
            {
                // buff is weeks since first login in the year, at least 1. With buff 1: max 1157,
                // middle 583. With buff 4 both clamps bind: max about 974, middle about 562. min is
                // always 63.
                int buff = Mathf.Max(1, data.LastLoginWeek - data.FirstLoginWeek);
                int max = 50 * buff + (int) (1107 *
                          Mathf.Clamp(1 - 0.1f * (buff - 1), 0.7f, 1));
                int middle = 30 * buff + (int)(1107 * 
                             Mathf.Clamp(0.5f - 0.1f * (buff - 1), 0.4f, 0.5f));
                int min = 63;
                // random.Next(0,3) picks tier 0, 1 or 2 and random.Next(0,10) adds 0 to 9; with
                // buff 1 a tier-2 score falls in 583 to 1165.
                staticData.WeekRankScore.Add(GetWeekScore(random.Next(0,3), max,middle,min,
                    random ,random.Next(0,10)));
            }
            needSave = true;
        }
        // This runs on every call, not only after a rebuild, so the rank list always receives the
        // current scores.
        MonoSingle<LoadAllData>.I.RankListData.UpdateIntegralValue(staticData.WeekRankScore);
        SingleBase<AchievementCheck>.I.GroupByEffectType();
        // Saving happens only when a day or week change altered the data.
        if(needSave)
            TKDataManager.Instance.SaveAchievementOrWeekRank();
    }

    /// <summary>
    /// Tier 0 draws 0 to 62, tier 1 min to middle-1, tier 2 middle to max-1, each plus randomAdd;
    /// any other tier gives 0. Requires min &lt;= middle &lt;= max, or Random.Next throws.
    /// </summary>
    public static int GetWeekScore(int playerType,int max,int middle,int min
        ,System.Random random ,int randomAdd)
    {
        switch (playerType)
        {
            case 0: // 低等
                return random.Next(0, 63) + randomAdd;
            case 1: // 中等
                return random.Next(min, middle) + randomAdd;
            case 2: // 高等
                return random.Next(middle, max) + randomAdd;
        }
        
        return 0;
    }
}
