/*
 * Continue button on the main menu. CheckHadContinue switches its icon and text colour by whether
 * the player data holds an unfinished game. A trigger with no save shows a tip and stops.
 * Otherwise it copies the saved mode into GameState and sets IsContinue before the base trigger,
 * so a later Gaming.Show loads the saved map in that mode.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 展示已保存的游戏
/// </summary>
public class ShowContinueGaming : ShowPauseToggle<MainMenu, Gaming>
{
    [SerializeField, BoxGroup("无记录")] private Sprite _noSaveGameIcon;
    [SerializeField, BoxGroup("无记录")] private Color _noSaveGameColor;
    [SerializeField, BoxGroup("有记录")] private Sprite _hasSaveGameIcon;
    [SerializeField, BoxGroup("有记录")] private Color _hasSaveGameColor;
    [SerializeField] private Image _icon;
    [SerializeField] private Text _cText;

    /// <summary>
    /// 在存档数据被存入或读取时检查是否有存档，是则展示是
    /// </summary>
    public void CheckHadContinue()
    {
        if (TKDataManager.Instance.PlayerData.IsHasUnfinishedGame)
        {
            _icon.sprite = _hasSaveGameIcon;
            _cText.color = _hasSaveGameColor;
        }
        else
        {
            _icon.sprite = _noSaveGameIcon;
            _cText.color = _noSaveGameColor;
        }
    }

    protected override void OnTrigger()
    {
        if (!TKDataManager.Instance.PlayerData.IsHasUnfinishedGame)
        {
            TipQueue.ShowTipAction("无游戏存档");
            return;
        }

        // A saved mode other than Normal or Rank leaves GameState.GameMode as it was, while
        // IsContinue is still set.
        switch (TKDataManager.Instance.PlayerData.GameMode)
        {
            case GameMode.Normal:
                GameState.GameMode = GameMode.Normal;
                break;
            case GameMode.Rank:
                GameState.GameMode = GameMode.Rank;
                break;
        }

        GameState.IsContinue = true;
        base.OnTrigger();
    }
}
