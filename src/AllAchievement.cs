/*
 * Achievement panel that registers with the UI manager, prepares its achievement list before
 * showing, and saves achievement data when closing.
 */
using UnityEngine;

public class AllAchievement : UIBase
{
    [SerializeField]
    private AchievementUiManager _achievementUi;

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
    }

    protected override void Show()
    {
        _achievementUi.OnStartShow();
        base.Show();
    }

    protected override void Close()
    {
        _achievementUi.OnClose();
        // Saving runs before base.Close, so progress changed while the panel was open is written
        // through ES3.
        TKDataManager.Instance.SaveAchievementOrWeekRank();
        base.Close();
    }
}
