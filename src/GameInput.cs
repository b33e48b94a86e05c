using System;
using System.Collections.Generic;

/// <summary>
/// Hands a swipe to the board while a game is on and nothing else holds the screen, and keeps the
/// steps that the step-back prop undoes.
/// </summary>
public class GameInput : MonoSingle<GameInput>
{
    public static Action StepBackAction = () => { };

    private IInputDetector _inputDetector;

    public StepMemory StepMemory { get; private set; } = new StepMemory(GameConst.MaxBackStepCount);

    private bool CanInput => GameState.IsGaming && !GameState.IsMoving && !GameState.IsPopUpsPrompt &&
                             !GameState.GameSetting && !GameState.IsShowAd && !GameState.IsDestroyMode &&
                             !GameState.IsGameOver;

    private void Awake()
    {
        _inputDetector = GetComponent<IInputDetector>();
        StepBackAction = StepBack;
    }

    private void Update()
    {
        InputDirection? direction = _inputDetector.DetectInputDirection();
        if (direction != null && CanInput)
        {
            MonoSingle<GameTileManager>.I.Move(direction.Value);
        }
    }

    /// <summary>
    /// Undoes the last recorded swipe; with none recorded it changes nothing.
    /// </summary>
    private void StepBack()
    {
        if (!StepMemory.TryGetLastStep(out Stack<ItemMovementDetail> step))
            return;

        MonoSingle<GameTileManager>.I.StepBack(step);
        foreach (var detail in step)
            detail.BackPool();

        PlayerDataTK data = TKDataManager.Instance.PlayerData;
        data.BackCount -= 1;
        data.UseBackCountInNormalMode += 1;
        SingleBase<AchievementCheck>.I.CheckAchievementAfterUseProp();
        TKDataManager.Instance.UpdateSaveMap(false);
        MonoSingle<StepController>.I.UpdateItemState();
    }
}
