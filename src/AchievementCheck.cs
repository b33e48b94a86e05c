using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Picks the daily and weekly tasks and unlocks every task or achievement whose counter reaches
/// its target.
/// </summary>
public class AchievementCheck
{
    /// <summary>
    /// The achievements not yet unlocked, by effect type.
    /// </summary>
    private Dictionary<int, List<Achievement>> _notUnlockByEffect = new Dictionary<int, List<Achievement>>();

    private AchievementContainer _container => MonoSingle<LoadAllData>.I.AchievementContainer;
    private StaticData _staticData => TKDataManager.Instance.StaticData;

    public List<Achievement> UpdateDayTask()
    {
        return GetRandomTask(GameConst.DayTask, GameConst.DayTaskCount);
    }

    public List<Achievement> UpdateWeekTask()
    {
        return GetRandomTask(GameConst.WeekTask, GameConst.WeekTaskCount);
    }

    private List<Achievement> GetRandomTask(int group, int count)
    {
        System.Random random = new System.Random();
        return _container.Achievements[group].Values.OrderBy(e => random.Next()).Take(count).ToList();
    }

    public void GroupByEffectType()
    {
        _notUnlockByEffect = _staticData.AllNotUnlockAchievements.Values.SelectMany(e => e)
            .GroupBy(e => e.EffectType).ToDictionary(e => e.Key, e => e.ToList());
    }

    public void CheckAchievementAfterWatchAd()
    {
        CheckAchievement(GameConst.ADAchievement);
    }

    public void CheckAchievementAfterGameOver()
    {
        CheckAchievement(GameConst.PlayCountInMode, GameConst.GetScoreCountInMode, GameConst.GetScoreInOnePlay,
            GameConst.GetScoreInCurrWeek, GameConst.UnlockCardMaxLevel);
    }

    public void CheckAchievementAfterUseProp()
    {
        CheckAchievement(GameConst.UsePropsCountInNormalMode);
    }

    public void CheckAchievementAfterGetReward()
    {
        CheckAchievement(GameConst.UnLockTaskCount);
    }

    private void CheckAchievement(params int[] effectTypes)
    {
        bool hadUnlock = false;
        foreach (int effectType in effectTypes)
        {
            if (!_notUnlockByEffect.TryGetValue(effectType, out var achievements))
                continue;

            foreach (var achievement in achievements.Where(e => GetProgress(e) >= e.Target).ToList())
            {
                achievements.Remove(achievement);
                _staticData.AllNotUnlockAchievements[achievement.Group].Remove(achievement);
                _staticData.AllUnLockNotGetAchievements[achievement.Group].Add(achievement);
                AudioManager.PlayUISfxAudio(UISfxType.UnlockAchievement);
                TipQueue.ShowTipAction(achievement.Content);
                hadUnlock = true;
            }
        }

        if (hadUnlock)
            TKDataManager.Instance.SaveAchievementOrWeekRank();
    }

    /// <summary>
    /// The counter that the achievement's effect type and mode read.
    /// </summary>
    public int GetProgress(Achievement achievement)
    {
        PlayerDataTK data = TKDataManager.Instance.PlayerData;
        GameState.AchievementMode = achievement.AchievementMode;
        switch (achievement.EffectType)
        {
            case GameConst.PlayCountInMode:
                return data.PlayCount();
            case GameConst.GetScoreCountInMode:
                return data.ScoreCount();
            case GameConst.GetScoreInOnePlay:
                return data.MaxScore();
            case GameConst.GetScoreInCurrWeek:
                return data.GetScoreInCurrWeek;
            case GameConst.UnlockCardMaxLevel:
                return data.MaxUnLockLevel;
            case GameConst.UsePropsCountInNormalMode:
                return data.UsePropsCountInNormalMode();
            case GameConst.ADAchievement:
                return data.WatchAdCount;
            case GameConst.UnLockTaskCount:
                return data.UnlockCount();
        }

        return 0;
    }
}
