/*
 * Starts a new Rank-mode game. When no unfinished save exists, GameState gets Rank with IsContinue
 * false and the base trigger runs straight away. When a save exists, a PublicQuestionTip asks
 * first, with a different question when the saved mode is not Rank, and only confirming sets
 * GameState and runs the base trigger. The static ShowRank action routes other callers through the
 * same path; Awake subscribes this button and OnDestroy unsubscribes it.
 */
using System;
using UnityEngine;

/// <summary>
/// 展示新游戏并开始游戏，有存档时提示覆盖
/// </summary>
public class ShowRankGaming : ShowPauseToggle<MainMenu, Gaming>
{
    public static Action ShowRank = () => { };

    protected override void Awake()
    {
        base.Awake();
        ShowRank += OnTrigger;
    }

    private void OnDestroy()
    {
        ShowRank -= OnTrigger;
    }

    private GameMode _startGameMode => GameMode.Rank;

    protected override void OnTrigger()
    {
        //点击后从对象池中提取对象
        AudioManager.PlayUISfxAudio?.Invoke(UISfxType.ButtonClick);
        //检查是否有未完成游戏存档
        if (TKDataManager.Instance.PlayerData.IsHasUnfinishedGame)
        {
            //寻找警报确认页面是否存在
            if (MonoSingle<UIManager>.I.TryGetUI(out PublicQuestionTip tip))
            {
                //检查游戏存档游戏模式
                if (TKDataManager.Instance.PlayerData.GameMode != _startGameMode)
                {
                    void Clear()
                    {
                        GameState.GameMode = _startGameMode;
                        GameState.IsContinue = false;

                        base.OnTrigger();
                    }

                    //有则存在模式提示覆盖
                    tip.ShowQuestionTip("存档比赛类型与当前选择不同，确定覆盖存档吗?", Clear, null);
                }

                //存档模式与当前模式相同提示覆盖
                else
                {
                    void Clear()
                    {
                        GameState.GameMode = _startGameMode;
                        GameState.IsContinue = false;

                        base.OnTrigger();
                    }

                    tip.ShowQuestionTip("已有存档，确定覆盖存档吗?", Clear, null);
                }
            }
        }
        else
        {
            GameState.GameMode = _startGameMode;
            GameState.IsContinue = false;

            base.OnTrigger();
        }
    }
}
