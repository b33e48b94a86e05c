/*
 * Shows one leaderboard page at a time, Normal, Rank or Integral, with the player's own score
 * inserted at its sorted place among the loaded rank data. Show always opens on Normal. The
 * previous and next buttons step through RankType clamped to Normal..Integral, and
 * CheckSwitchCanClick greys out the arrow at each end. ShowRankList sets the title and the
 * player's rank and score labels, then fills rows from the pool while reusing queued rows. Finally
 * it scrolls to the top and trims the queue to GameConst.RankCount rows.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class RankListUI : UIBase
{
    [SerializeField, BoxGroup("上一按钮")] private Button _before;
    [SerializeField, BoxGroup("下一按钮")] private Button _next;
    [SerializeField, BoxGroup("标题")] private Text _title;
    [SerializeField, BoxGroup("排名")] private Text _rankNum;
    [SerializeField, BoxGroup("分数")] private Text _scoreNum;
    [SerializeField, BoxGroup("UI对象池")] private RankItemPool _pool;
    [SerializeField, BoxGroup("滚动列表")] private RectTransform _contentRect;
    [SerializeField, BoxGroup("滚动列表")] private ScrollRect _scrollRect;


    private Queue<RankUiItem> _currShow;
    private RankType _showType;
    private RankListData _data => MonoSingle<LoadAllData>.I.RankListData;
    private int _playerTestData = 0;

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        _before.onClick.AddListener(SwitchToBefore);
        _next.onClick.AddListener(SwitchToNext);
        _currShow = new Queue<RankUiItem>();
    }

    protected override void Show()
    {
        DefaultShow();
        base.Show();
    }

    private void DefaultShow()
    {
        _showType = RankType.Normal;
        ShowRankList(_showType);
        CheckSwitchCanClick(_showType);
    }

    private void SwitchToBefore()
    {
        // Clamping to the first and last RankType makes the first page the lower limit.
        RankType beforeType = (RankType)Mathf.Clamp((int)_showType - 1, (int)RankType.Normal, (int)RankType.Integral);
        if (beforeType == _showType)
        {
            _before.interactable = false;
        }
        else
        {
            ShowRankList(beforeType);
            CheckSwitchCanClick(beforeType);
        }
    }

    /// <summary>
    /// 检查左右按钮是否可用
    /// </summary>
    /// <param name="rankType"></param>
    private void CheckSwitchCanClick(RankType rankType)
    {
        // Normal and Integral are the ends of the page range and disable the matching arrow.
        switch (rankType)
        {
            case RankType.Normal:
                _before.interactable = false;
                _next.interactable = true;
                break;
            case RankType.Integral:
                _before.interactable = true;
                _next.interactable = false;
                break;
            default:
                _before.interactable = true;
                _next.interactable = true;
                break;
        }
    }

    private void SwitchToNext()
    {
        // Clamped to the last RankType, so pressing next on the last page only disables the button.
        RankType nextType = (RankType)Mathf.Clamp((int)_showType + 1, (int)RankType.Normal, (int)RankType.Integral);
        if (nextType == _showType)
        {
            _next.interactable = false;
        }
        else
        {
            ShowRankList(nextType);
            CheckSwitchCanClick(nextType);
        }
    }

    /// <summary>
    /// 回收多余的自动
    /// </summary>
    /// <param name="showCount"></param>
    private void BackSurplus(int showCount)
    {
        // Returns rows from the front of the queue until showCount remain; a queue already at or
        // below showCount returns none.
        while (_currShow.Count > showCount)
        {
            _pool.BackPool(_currShow.Dequeue());
        }
    }

    /// <summary>
    /// 展示排名数，超过99显示99+
    /// </summary>
    /// <param name="index"></param>
    private void ShowRankNumber(int index)
    {
        // index is zero-based, so 0 shows as 1. Any index at GameConst.RankCount or beyond shows
        // the fixed overflow text instead.
        if (index >= GameConst.RankCount)
        {
            _rankNum.text = "99+";
        }
        else
        {
            _rankNum.text = $"{index + 1}";
        }
    }

    /// <summary>
    /// 展示排名分数
    /// </summary>
    /// <param name="rankType"></param>
    private int ShowRankScore(RankType rankType)
    {
        // Sets the score label and returns the same value, which ShowRankList uses to place the
        // player. A type not listed falls back to the Normal best score without setting the label.
        PlayerDataTK playerDataTk = TKDataManager.Instance.PlayerData;
        switch (rankType)
        {
            //积分
            case RankType.Integral:
                _scoreNum.text = playerDataTk.RewardCount.ToString();
                return playerDataTk.RewardCount;
            //普通
            case RankType.Normal:
                _scoreNum.text = playerDataTk.NormalGetScoreMaxInOnePlay.ToString();
                return playerDataTk.NormalGetScoreMaxInOnePlay;
            //纯净
            case RankType.Rank:
                _scoreNum.text = playerDataTk.RankGetScoreMaxInOnePlay.ToString();
                return playerDataTk.RankGetScoreMaxInOnePlay;
        }

        return playerDataTk.NormalGetScoreMaxInOnePlay;
    }

    private void ShowRankList(RankType rankType)
    {
        List<RankDataItem> dataItems = _data.GetDataByType(rankType);
        RankDataItem playerData = new RankDataItem()
        {
            Score = ShowRankScore(rankType)
        };
        switch (rankType)
        {
            case RankType.Normal:
                _title.text = "娱乐模式得分榜";
                break;
            case RankType.Rank:
                _title.text = "纯净模式得分榜";
                break;
            case RankType.Integral:
                _title.text = "成就积分榜";
                break;
        }

        // sortIndex is the slot the player's score takes among dataItems, as
        // MathfTool.GetSortIndexInList finds it with reverse ordering. It drives both the rank
        // label and which row slot holds the player.
        int sortIndex = MathfTool.GetSortIndexInList(dataItems, playerData, SortType.ReverseOrder);

        //放入排位
        RankUiItem GetUI(int dataIndex, RankDataItem dataItem)
        {
            // Reuses a queued row while the queue holds more rows than the slot index, otherwise
            // takes one from the pool.
            RankUiItem uiItem = _currShow.Count > dataIndex ? _currShow.Dequeue() : _pool.GetChild();
            uiItem.Rect.SetParent(_contentRect);
            uiItem.Rect.localScale = Vector3.one;
            uiItem.UpdateShowData(dataIndex, dataItem);
            _currShow.Enqueue(uiItem);
            // Sibling order follows dataIndex, so rows appear in rank order whatever order they
            // left the queue.
            uiItem.Rect.SetSiblingIndex(dataIndex);
            return uiItem;
        }

        // Fills slots 0 to showCount-1. The slot equal to sortIndex gets the player, and every
        // other slot takes the next data item, so j runs one behind i after the player's slot.
        // With sortIndex 2, slots 0 and 1 show dataItems[0] and [1], slot 2 the player, and slot 3
        // dataItems[2]. dataItems must hold an entry for every non-player slot.
        void ShowData(int showCount)
        {
            int j = 0;
            for (int i = 0; i < showCount; i++)
            {
                if (i == sortIndex)
                {
                    GetUI(sortIndex, playerData).IsPlayer(true);
                }
                else
                {
                    GetUI(i, dataItems[j]).IsPlayer(false);
                    j++;
                }
            }
        }


        //调用位置
        ShowRankNumber(sortIndex);

        //展示数据UI
        if (sortIndex < GameConst.RankCount)
        {
            ShowData(GameConst.RankCount);
        }
        else //排名比数据还后面
        {
            // The player falls outside the listed range, so 99 data rows fill the list. One extra
            // row at slot GameConst.RankCount then shows the player with the overflow rank text.
            ShowData(99);
            //展示数据
            RankUiItem uiItem = GetUI(GameConst.RankCount, playerData);
            uiItem.IsPlayer(true);
            uiItem.SetIsLast();
        }

        // _showType changes only after the page is built, so the arrows' clamp starts from the
        // page now on screen.
        if (_showType != rankType)
        {
            _showType = rankType;
        }

        // Each page change scrolls the list back to the top before the queue is trimmed.
        _scrollRect.verticalNormalizedPosition = 1;
        //回收
        BackSurplus(GameConst.RankCount);
    }
}
