/*
 * Saved player state: item counts, the board, play statistics, and login days and weeks used by
 * achievements. DestroyCount and BackCount keep their values XORed with a key that is replaced on
 * every write, so the stored field differs from the value. The statistic getters choose between
 * paired fields by GameState.AchievementMode, otherwise falling back to their maximum. Init, run
 * from the constructor, resets counts and login markers and builds a zeroed board map.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家游戏数据
/// </summary>
public class PlayerDataTK : PlayerData
{
    public int PlayTime;
    public int WatchAdCount;
    public int UseDestroyCountInNormalMode;
    public int UseBackCountInNormalMode;
    #region Achievement -----
    /// <summary>
    /// 这一周累计获得的分数
    /// </summary>
    public int GetScoreInCurrWeek;
    /// <summary>
    /// 上次登录的日期 YYYYDDD D：1~366 YYYYww w：1~52
    /// </summary>
    public int LastLoginDay;
    /// <summary>
    /// 上次登录的周
    /// </summary>
    public int LastLoginWeek;
    /// <summary>
    /// 第一次登录的周
    /// </summary>
    public int FirstLoginWeek;
    /// <summary>
    /// 存储时通过异或加密存储相应数据
    /// </summary>
    private int _destroyCount;
    /// <summary>
    /// 每当重置时 随机一个新的数用于异或加密
    /// </summary>
    private int _destroyCountRandom;
    /// <summary>
    /// 上次游戏结束时玩家的游戏等级
    /// </summary>
    public int MaxLevel;
    /// <summary>
    /// 上次游戏结束时玩家已解锁的最大等级
    /// </summary>
    public int MaxUnLockLevel;
    private int _backCount;
    private int _backCountRandom;
    private int score;
    public Dictionary<int, int> Map;
    public GameMode GameMode;
    public bool IsHasUnfinishedGame;
    public int NormalPlayCount;
    public int RankPlayCount;
    public int RankGetScoreMaxInOnePlay;
    public int NormalGetScoreMaxInOnePlay;
    public int RankGetScoreCount;
    public int NormalGetScoreCount;
    /// <summary>
    /// 周活动特有的字段
    /// 进入新的一周时此字段将会被清0(之前的不解锁任务)
    /// </summary>
    public int CurrWeekDayTaskUnlockCount;

    public int DayTaskUnlockCount;
    public int WeekTaskUnlockCount;
    public int RewardCount;

    /// <summary>
    /// Mode 1 gives the back-item uses, mode 2 the destroy-item uses, any other mode the larger;
    /// e.g. 3 backs and 5 destroys give 5 in mode 0.
    /// </summary>
    public int UsePropsCountInNormalMode()
    {
        if (GameState.AchievementMode == 1)
            return UseBackCountInNormalMode;
        if (GameState.AchievementMode == 2)
            return UseDestroyCountInNormalMode;
        return Mathf.Max(UseBackCountInNormalMode, UseDestroyCountInNormalMode);
    }

    /// <summary>
    /// The getter undoes the XOR: with key 1000 and value 2 the field holds 2^1000 = 1002, and
    /// 1002^1000 = 2. Each set draws a new key from MathfTool.GetRandom(0, 65535), so key and field
    /// must always be written together through this property.
    /// </summary>
    public int DestroyCount
    {
        get => _destroyCount ^ _destroyCountRandom;

        set
        {
            _destroyCountRandom = MathfTool.GetRandom(0, 65535);
            _destroyCount = value ^ _destroyCountRandom;
        }
    }

    /// <summary>
    /// Same scheme as DestroyCount, with its own key field.
    /// </summary>
    public int BackCount
    {
        get => _backCount ^ _backCountRandom;

        set
        {
            _backCountRandom = MathfTool.GetRandom(0, 65535);
            _backCount = value ^ _backCountRandom;
        }
    }

    public int Score
    {
        get => score;
        set 
        {
            // Negative scores are stored as 0, e.g. setting -5 leaves 0; any other value is kept
            // as given.
            if (value < 0) 
            {
                score = 0;
                return;
            }
            score = value;
        }
    }

    // 以下属性用于排行榜的数据统计
    public int PlayCount()
    {
        // Mode 1 returns normal-mode plays, mode 2 rank-mode plays, other modes the larger;
        // MaxScore and ScoreCount follow the same pattern.
        if (GameState.AchievementMode == 1)
            return NormalPlayCount;
        if (GameState.AchievementMode == 2)
            return RankPlayCount;
        return Mathf.Max(NormalPlayCount, RankPlayCount);
    }

    /// <summary>
    /// Unlike the other getters, mode 3 returns this week's day-task unlocks and any other mode
    /// returns 0 instead of a maximum.
    /// </summary>
    public int UnlockCount()
    {
        if (GameState.AchievementMode == 1)
            return DayTaskUnlockCount;
        if (GameState.AchievementMode == 2)
            return WeekTaskUnlockCount;
        if (GameState.AchievementMode == 3)
            return CurrWeekDayTaskUnlockCount;
        return 0;
    }

    public int MaxScore()
    {
        if (GameState.AchievementMode == 1)
            return NormalGetScoreMaxInOnePlay;
        if (GameState.AchievementMode == 2)
            return RankGetScoreMaxInOnePlay;
        return Mathf.Max(NormalGetScoreMaxInOnePlay, RankGetScoreMaxInOnePlay);
    }

    public int ScoreCount()
    {
        if (GameState.AchievementMode == 1)
            return NormalGetScoreCount;
        if (GameState.AchievementMode == 2)
            return RankGetScoreCount;
        return Mathf.Max(NormalGetScoreCount, RankGetScoreCount);
    }
    #endregion

    /// <summary>
    /// Because the constructor runs Init, a new instance already has a full zeroed board and both
    /// item counts at 2.
    /// </summary>
    public PlayerDataTK()
    {
        Init();
    }

    public override sealed void Init()
    {
        WatchAdCount = 0;
        IsHasUnfinishedGame = false;
        MaxLevel = 1;
        BackCount = 2;
        DestroyCount = 2;
        Map = new Dictionary<int, int>();
        Map.Clear();
        UseDestroyCountInNormalMode = 0;
        UseBackCountInNormalMode = 0;
        MaxUnLockLevel = 0;
        RewardCount = 0;

        // The login markers are taken from the current time, so a fresh profile counts today and
        // this week as already seen when UpdateTask compares against them.
        LastLoginTimestamp = TimeTool.GetTimeStamp(true);
        LastLoginDay = TimeTool.GetCurrDayOfYear();
        FirstLoginWeek = TimeTool.GetCurrWeekOfYear();
        LastLoginWeek = TimeTool.GetCurrWeekOfYear();
        // The board is keyed by row * Columns + column; with 4 columns, row 1 column 2 is key 6.
        // Every cell starts at 0, the value UpdateSaveMap writes for an empty cell.
        for (int i = 0; i < GameConst.Rows; i++)
        {
            for (int j = 0; j < GameConst.Columns; j++)
            {
                Map.Add(i * GameConst.Columns + j, 0);
            }
        }
    }

    /// <summary>
    /// Sets every cell back to 0, using the same key layout as Init.
    /// </summary>
    private void ResetMap()
    {
        for (int i = 0; i < GameConst.Rows; i++)
        {
            for (int j = 0; j < GameConst.Columns; j++)
            {
                Map[i * GameConst.Columns + j] = 0;
            }
        }
    }

    /// <summary>
    /// 初始化摧毁数和返回数 游戏默认给予玩家的数值均为2
    /// </summary>
    public void ResetDestroyAndBackItemCount()
    {
        // Matches the starting counts Init gives; each assignment draws a new XOR key.
        BackCount = 2;
        DestroyCount = 2;
    }
}
