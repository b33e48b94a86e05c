/*
 * Runs the in-game screen. On Show it writes GameState.GameMode into the player data, shows that
 * mode's best score, and hides the undo and destroy buttons in Rank mode. It then loads the saved
 * board or starts a new one and starts a once-per-second play clock. Register points the static
 * score callbacks at this screen's text fields so other code can push score changes. Close
 * recycles tiles, unloads step ads, stops the clock and clears GameState.IsGaming.
 */
using System;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏玩中枢
/// </summary>
public class Gaming : UIBase
{
    [SerializeField, BoxGroup("销毁按钮")] private Button _destroyButton;
    [SerializeField, BoxGroup("步骤回撤")] private Button _backButton;
    [SerializeField, BoxGroup("单元格管理")] private GameTileManager _tileManager;
    [SerializeField, BoxGroup("道具")] private StepController _stepController;
    [SerializeField, BoxGroup("当前分数")] private Text _currScore;
    [SerializeField, BoxGroup("最高分数")] private Text _maxScore;
    [SerializeField, BoxGroup("游玩时间")] private Text _playerTime;
    [SerializeField, BoxGroup("测试分享按钮")] private Button _shareTest;
    /// <summary>
    /// These start as no-op delegates so callers can invoke them before Register. Register replaces
    /// them by plain assignment, so only the last registered screen receives updates.
    /// </summary>
    public static Action<int> UpdateCurrScore = e => { };
    public static Action<int> UpdateMaxScore = e => { };
    /// <summary>
    /// Guards the Timer chain; each tick reschedules itself only while this is true.
    /// </summary>
    private bool _gameContinue = false;

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        UpdateCurrScore = UpdateScoreText;
        UpdateMaxScore = UpdateMaxScoreText;
        _shareTest.gameObject.SetActive(false);
    }

    private void UpdateScoreText(int score)
    {
        _currScore.text = score.ToString();
    }

    private void UpdateMaxScoreText(int score)
    {
        _maxScore.text = score.ToString();
    }

    protected override void Show()
    {
        #region 玩法调试

        // A mode other than Normal or Rank changes neither the saved mode nor the best-score text
        // nor the button visibility.
        switch (GameState.GameMode)
        {
            case GameMode.Normal:
                TKDataManager.Instance.PlayerData.GameMode = GameMode.Normal;
                _maxScore.text = TKDataManager.Instance.PlayerData.NormalGetScoreMaxInOnePlay.ToString();
                SwitchMode(true);
                break;
            case GameMode.Rank:
                TKDataManager.Instance.PlayerData.GameMode = GameMode.Rank;
                _maxScore.text = TKDataManager.Instance.PlayerData.RankGetScoreMaxInOnePlay.ToString();
                SwitchMode(false);
                break;
        }

        void SwitchMode(bool canUse)
        {
            _backButton.gameObject.SetActive(canUse);
            _destroyButton.gameObject.SetActive(canUse);
        }

        #endregion

        //若是已存档打开，若是新游戏开始随机地图
        if (GameState.IsContinue)
        {
            MonoSingle<GameTileManager>.I.LoadMapFromSave();
        }
        else
        {
            MonoSingle<GameTileManager>.I.StartNewGame();
        }

        GameState.IsGaming = true;
        //开始计时
        _gameContinue = true;
        // The first Timer call runs at once and adds a second immediately, then reschedules itself
        // every second.
        Timer();
        base.Show();
    }

    protected override void Close()
    {
        _tileManager.RecycleTileWhenClose();
        _stepController.UnLoadAllAd();
        // Clearing the flag and the scheduled Timer tick stops the clock, so a Show within the second
        // starts a single chain again.
        _gameContinue = false;
        CancelInvoke(nameof(Timer));
        GameState.IsGaming = false;
        base.Close();
    }

    /// <summary>
    /// PlayTime counts seconds and is shown as minutes and seconds: 125 becomes 02:05. D2 only sets
    /// a minimum width, so 6000 seconds shows as 100:00.
    /// </summary>
    private void Timer()
    {
        if (_gameContinue)
        {
            //数值赋值
            TKDataManager.Instance.PlayerData.PlayTime += 1;
            //计算格式
            _playerTime.text = $"{TKDataManager.Instance.PlayerData.PlayTime / 60:D2}:" +
                               $"{TKDataManager.Instance.PlayerData.PlayTime % 60:D2}";
            Invoke(nameof(Timer), 1);
        }
    }
}
