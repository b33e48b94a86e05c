/*
 * Calls game classes directly to check undo step memory, swipe direction, rank places, saves and
 * achievement unlocking. Every class joins one xUnit collection, because they change static state
 * such as Application.persistentDataPath and singletons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another, never in parallel.
/// </summary>
[CollectionDefinition("static state")]
public class StaticState
{
}

[Collection("static state")]
public class StepMemoryTests
{
    /// <summary>
    /// Builds a one-detail step at the given level from the pool, since the memory takes a stack of
    /// details.
    /// </summary>
    private static Stack<ItemMovementDetail> Step(MoveDetailCompentPool pool, int level)
    {
        var detail = pool.GetChild();
        detail.Init(level, 0, 0, null, null);
        detail.Add();
        return new Stack<ItemMovementDetail>(new[] { detail });
    }

    [Fact]
    public void KeepsTheNewestStepsAndGivesThemBackNewestFirst()
    {
        var pool = new MoveDetailCompentPool();
        var memory = new StepMemory(GameConst.MaxBackStepCount);
        var delete = pool.GetChild();
        memory.AddDestroyAndAdd(delete);
        // A destroy entry added with no step yet leaves nothing to undo.
        Assert.False(memory.TryGetLastStep(out _));

        var oldest = Step(pool, 1).Peek();
        memory.AddLastStep(new Stack<ItemMovementDetail>(new[] { oldest }));
        memory.AddLastStep(Step(pool, 2));
        memory.AddLastStep(Step(pool, 3));
        // Adding the third step drops the oldest, which goes back to the pool and is the next
        // detail GetChild hands out.
        Assert.Same(oldest, pool.GetChild());

        memory.AddDestroyAndAdd(delete);
        Assert.True(memory.TryGetLastStep(out var newest));
        // The later destroy entry joins the newest step on top, so undo gives it first: the delete
        // detail, never initialised, reads 0, then comes 3.
        Assert.Equal(new[] { 0, 3 }, newest.Select(d => d.NewLevel));
        Assert.True(memory.TryGetLastStep(out var second));
        Assert.Equal(2, second.Single().NewLevel);
        // Only two steps were kept, so the third call finds none.
        Assert.False(memory.TryGetLastStep(out _));
    }
}

[Collection("static state")]
public class InputAndRankTests
{
    [Theory]
    [InlineData(-300, 40, InputDirection.Left)]
    [InlineData(40, 300, InputDirection.Top)]
    public void ASwipeGoesAlongItsLongerAxisWithUpAsTop(float x, float y, InputDirection direction)
    {
        var input = new CtrlInput();
        input.Start(new Vector2(500, 500));
        // The longer axis decides the swipe, and a positive y counts as Top.
        Assert.Equal(direction, input.Check(new Vector2(500 + x, 500 + y)));
    }

    [Fact]
    public void AShortMoveIsNoSwipe()
    {
        var input = new CtrlInput();
        input.Start(new Vector2(500, 500));
        Assert.Null(input.Check(new Vector2(530, 520)));
    }

    [Fact]
    public void ThePlayersPlaceCountsTheHigherScoresAndTiesGoFirst()
    {
        var data = new RankListData
        {
            RankDataContainers = new Dictionary<RankType, List<RankDataItem>>
            {
                { RankType.Normal, Enumerable.Range(1, 120).Select(i => new RankDataItem { Score = i * 10 }).ToList() },
            },
        };
        // The 120 entries are cut to the best 100, highest first, so the board runs from 1200 down
        // to 210.
        var board = data.GetDataByType(RankType.Normal);
        Assert.Equal(100, board.Count);
        Assert.Equal(1200, board[0].Score);
        int Place(int score) => MathfTool.GetSortIndexInList(board, new RankDataItem { Score = score }, SortType.ReverseOrder);
        Assert.Equal(0, Place(5000));
        // The place counts the scores ahead. For 1175 these are 1200, 1190 and 1180, giving 3;
        // 1170 gets 4 because the equal 1170 already on the board stays ahead.
        Assert.Equal(3, Place(1175));
        Assert.Equal(4, Place(1170));
        Assert.Equal(100, Place(5));
        Assert.Empty(data.GetDataByType(RankType.Integral));
        data.UpdateIntegralValue(new List<int> { 3, 9 });
        // Integral values are stored highest first.
        Assert.Equal(new[] { 9, 3 }, data.GetDataByType(RankType.Integral).Select(d => d.Score));
    }
}

[Collection("static state")]
public class SaveAndAchievementTests : IDisposable
{
    private readonly string _data = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));

    public SaveAndAchievementTests()
    {
        Directory.CreateDirectory(_data);
        // Each test gets a fresh, empty data folder, so the first LoadData finds no save.
        Application.persistentDataPath = _data;
    }

    public void Dispose() => Directory.Delete(_data, true);

    [Fact]
    public void SavesKeepThePlayerData()
    {
        var save = new LocalDataSave<PlayerDataTK>();
        Assert.False(save.LoadData());
        var player = new PlayerDataTK { Score = 42, BackCount = 1, DestroyCount = 0, NormalPlayCount = 3 };
        player.Map[11] = 5;
        save.SaveData(player);
        Assert.True(new LocalDataSave<PlayerDataTK>() is var loaded && loaded.LoadData());
        Assert.Equal((42, 1, 0, 3, 5), (loaded.Data.Score, loaded.Data.BackCount, loaded.Data.DestroyCount, loaded.Data.NormalPlayCount, loaded.Data.Map[11]));
    }

    [Fact]
    public void AnAchievementUnlocksWhenTheCounterOfItsModeReachesItsTarget()
    {
        string table = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "data", "Achievement.json"));
        // Sets the achievement table from the repository's JSON file by reflection.
        typeof(LoadAllData).GetProperty(nameof(LoadAllData.AchievementContainer))
            .SetValue(MonoSingle<LoadAllData>.I, JsonConvert.DeserializeObject<AchievementContainer>(table));
        AudioManager.PlayUISfxAudio = e => { };
        var tips = new List<string>();
        TipQueue.ShowTipAction = tips.Add;
        // The manager is static and may survive from an earlier test, so it is created only when
        // missing.
        TKDataManager.Instance ??= new GameObject("TKDataManager").AddComponent<TKDataManager>();
        TKDataManager.Instance.OnSingleCreate();
        var check = SingleBase<AchievementCheck>.I;
        check.GroupByEffectType();

        var player = TKDataManager.Instance.PlayerData;
        player.NormalGetScoreMaxInOnePlay = 300;
        player.RankGetScoreMaxInOnePlay = 100;
        player.NormalPlayCount = 1;
        check.CheckAchievementAfterGameOver();
        var unlocked = TKDataManager.Instance.StaticData.AllUnLockNotGetAchievements;
        Assert.Equal(new[] { 101, 102 }, unlocked[1].Select(a => a.Id).OrderBy(i => i));
        Assert.Empty(unlocked[3]);
        Assert.Equal(2, tips.Count);

        player.RankGetScoreMaxInOnePlay = 200;
        player.WatchAdCount = 1;
        check.CheckAchievementAfterWatchAd();
        // The advert check unlocks only 303. Achievement 304 waits for the game-over check, even
        // though the rank best was already raised.
        Assert.Equal(new[] { 303 }, unlocked[3].Select(a => a.Id));
        check.CheckAchievementAfterGameOver();
        Assert.Equal(new[] { 303, 304 }, unlocked[3].Select(a => a.Id));
        Assert.DoesNotContain(TKDataManager.Instance.StaticData.AllNotUnlockAchievements[3], a => a.Id == 304);
        // Each unlock showed one tip, four in all.
        Assert.Equal(4, tips.Count);
    }
}
