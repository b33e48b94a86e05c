/*
 * One leaderboard row. UpdateShowData writes the one-based rank from the slot index and the data's
 * Value as the score. IsPlayer toggles the highlight for the player's own row, and SetIsLast
 * overwrites the rank with the overflow text for a player beyond the listed range.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜UI
/// </summary>
public class RankUiItem : ScrollViewItem<RankDataItem>
{
    [SerializeField, BoxGroup("排名")] private Text _rankNum;
    [SerializeField, BoxGroup("得分")] private Text _scoreNum;
    [SerializeField, BoxGroup("头像")] private Image _icon;
    [SerializeField, BoxGroup("是否玩家")] private GameObject _isPlayer;

    public void IsPlayer(bool isPlayer)
    {
        if (isPlayer)
        {
            _isPlayer.SetActive(true);
        }
        else
        {
            _isPlayer.SetActive(false);
        }
    }

    public override void UpdateShowData(int index, RankDataItem data)
    {
        base.UpdateShowData(index, data);
        _rankNum.text = $"{index + 1}";
        _scoreNum.text = data.Value.ToString();
    }

    public void SetIsLast()
    {
        _rankNum.text = "99+";
    }
}
