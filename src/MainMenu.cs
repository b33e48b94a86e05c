/*
 * Main menu screen that refreshes three things each time it is shown. It updates the continue
 * button's save state, and it shows a red prompt when any daily or weekly achievement is unlocked
 * but unclaimed. It also writes the player's reward count into the vitality text. The static
 * UpdateActiveValue event lets other code refresh that count while the menu stays open.
 */
using System;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主菜单
/// </summary>
public class MainMenu : UIBase
{
    [SerializeField, BoxGroup("继续按钮")] private ShowContinueGaming _showContinue;

    [SerializeField, BoxGroup("继续按钮")] private Text _vitalityValue;
    [SerializeField, BoxGroup("完成每日周任务提示")] private GameObject _taskRedPrompt;

    /// <summary>
    /// Starts as an empty delegate, so invoking it needs no null check even with no menu
    /// registered.
    /// </summary>
    public static Action UpdateActiveValue = () => { };

    private PlayerDataTK _playerData => TKDataManager.Instance.PlayerData;
    private StaticData _StaticData => TKDataManager.Instance.StaticData;

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        // Appended with +=; OnDestroy takes this menu's handler off again.
        UpdateActiveValue += UpdateVitalityValue;
    }

    private void UpdateVitalityValue()
    {
        _vitalityValue.text = TKDataManager.Instance.PlayerData.RewardCount.ToString();
    }

    private void OnDestroy()
    {
        UpdateActiveValue -= UpdateVitalityValue;
    }

    protected override void Show()
    {
        //检查是否有游戏存档
        _showContinue.CheckHadContinue();

        //完成成就提示
        if (_StaticData.AllUnLockNotGetAchievements[GameConst.DayTask].Count > 0 ||
            _StaticData.AllUnLockNotGetAchievements[GameConst.WeekTask].Count > 0)
        {
            _taskRedPrompt.SetActive(true);
        }
        else
        {
            _taskRedPrompt.SetActive(false);
        }

        _vitalityValue.text = TKDataManager.Instance.PlayerData.RewardCount.ToString();

        base.Show();
    }
}
