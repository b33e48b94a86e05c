/*
 * Shared game constants: a 4 by 4 board of 16 cells, animation timing, step-back and destroy
 * limits of two each, and task and ranking counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConst
{
    public const int Rows = 4;

    public const int Columns = 4;

    public static readonly float AnimationDuration = 0.2f;

    public static readonly float TileDistance = 0.109f;
    
    public const int MaxBackStepCount = 2;

    public const int MaxDestroyStepCount = 2;

    public static readonly long MaxLevelValue = 30;

    /// <summary>
    /// Stores GamingFormId values cast to int, so membership checks need an int.
    /// </summary>
    public static readonly List<int> ShowGaming = new List<int>()
        { (int)GamingFormId.Ad, (int)GamingFormId.SaveState, (int)GamingFormId.GetProps };

    /// <summary>
    /// Scale that is close to zero without being zero.
    /// </summary>
    public static readonly Vector3 DisappearScale = new(0.01f, 0.01f, 0.01f);
    
    public static readonly float ZIndex = 0f;

    public const int DayTaskCount = 3;
    public const int WeekTaskCount = 3;
    
    public const int DayTask = 1;
    public const int WeekTask = 2;
    public const int AchievementTask = 3;
    public const int UnLockTaskCount = 8;
    
    public const int ADAchievement = 7;

    public const int UsePropsCountInNormalMode = 6;

    public const int UnlockCardMaxLevel = 5;
    
    /// <summary>
    /// Caps the list that RankListData.GetDataByType returns.
    /// </summary>
    public const int RankCount = 100;
    public const int GetScoreInCurrWeek = 4;
    public const int GetScoreInOnePlay = 3;
    public const int GetScoreCountInMode = 2;
    public const int PlayCountInMode = 1;

}
