using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务与成就条目
/// </summary>
public class AchievementUiItem : ScrollViewItem<Achievement>
{
    [SerializeField, BoxGroup("内容")] private Text _content;
    [SerializeField, BoxGroup("进度")] private Text _progress;
    [SerializeField, BoxGroup("奖励")] private Text _reward;
    [SerializeField, BoxGroup("领取按钮")] private Button _getReward;
    [SerializeField, BoxGroup("已领取")] private GameObject _hadGet;

    private StaticData _staticData => TKDataManager.Instance.StaticData;

    protected override void Awake()
    {
        base.Awake();
        _getReward.onClick.AddListener(GetReward);
    }

    public override void UpdateShowData(int index, Achievement data)
    {
        base.UpdateShowData(index, data);
        bool canGet = _staticData.AllUnLockNotGetAchievements[data.Group].Contains(data);
        bool hadGet = _staticData.AllUnLockAndGetAchievements[data.Group].Contains(data);
        int progress = canGet || hadGet ? data.Target : SingleBase<AchievementCheck>.I.GetProgress(data);

        _content.text = data.Content;
        _progress.text = $"{Mathf.Min(progress, data.Target)}/{data.Target}";
        _reward.text = $"+{data.Reward}";
        _getReward.gameObject.SetActive(canGet);
        _hadGet.SetActive(hadGet);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    private void GetReward()
    {
        AudioManager.PlayUISfxAudio(UISfxType.ButtonClick);
        PlayerDataTK data = TKDataManager.Instance.PlayerData;
        data.RewardCount += ShowData.Reward;
        _staticData.AllUnLockNotGetAchievements[ShowData.Group].Remove(ShowData);
        _staticData.AllUnLockAndGetAchievements[ShowData.Group].Add(ShowData);

        switch (ShowData.Group)
        {
            case GameConst.DayTask:
                data.DayTaskUnlockCount += 1;
                data.CurrWeekDayTaskUnlockCount += 1;
                break;
            case GameConst.WeekTask:
                data.WeekTaskUnlockCount += 1;
                break;
        }

        UpdateShowData(Index, ShowData);
        MainMenu.UpdateActiveValue();
        SingleBase<AchievementCheck>.I.CheckAchievementAfterGetReward();
        TKDataManager.Instance.SaveAchievementOrWeekRank();
    }
}
