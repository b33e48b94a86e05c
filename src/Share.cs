/*
 * Result panel shown at the end of a round. On Show it writes the player's score and finds where
 * that score would place in the rank list for the current game mode. It shows the rank badge only
 * for the top ten, then bursts two particle systems. The close button hides the panel.
 */
using System;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class Share : UIBase
{
    [SerializeField] 
    private Text _scoreText;
    
    [SerializeField] 
    private Text _rankText;

    [SerializeField] 
    private Button _close;

    [SerializeField, BoxGroup("结束粒子")] 
    private ParticleSystem _lahua;

    [SerializeField, BoxGroup("结束粒子")] 
    private ParticleSystem _fangpian;

    private RankListData _data => MonoSingle<LoadAllData>.I.RankListData;
    private PlayerDataTK _playerDataTk => TKDataManager.Instance.PlayerData;

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        
        // Added in Register rather than Show, so the listener is attached once.
        _close.onClick.AddListener(HideShare);
    }

    protected override void Show()
    {
        base.Show();
        _scoreText.text = _playerDataTk.Score.ToString();
        
        
        
        // Any game mode other than Normal or Rank falls back to the Integral list.
        RankType GetRankType()
        {
            switch (GameState.GameMode)
            {
                case GameMode.Normal:
                    return RankType.Normal;
                case GameMode.Rank:
                    return RankType.Rank;
                default:
                    return RankType.Integral;
            }
        }
        
        var rankData = _data.GetDataByType(GetRankType());
        RankDataItem currPlayer = new RankDataItem()
        {
            Score = _playerDataTk.Score
        };
        // The position is 0-based. For example, index 0 shows "1", and index 10 or above hides the
        // badge.
        var index = MathfTool.GetSortIndexInList(rankData, currPlayer, SortType.ReverseOrder);
        if (index < 10)
        {
            // The rank text's parent is toggled, so the whole badge container appears or hides
            // together.
            _rankText.transform.parent.gameObject.SetActive(true);
            _rankText.text = (index + 1).ToString();
        }
        else
        {
            _rankText.transform.parent.gameObject.SetActive(false);
        }

        _lahua.Emit(200);
        _fangpian.Emit(200);
    }

    /// <summary>
    /// async void lets this be a button listener while still awaiting the hide.
    /// </summary>
    async void HideShare()
    {
        await OnHide();
    }
}
