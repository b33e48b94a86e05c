/// <summary>
/// 关闭排行榜界面
/// </summary>
public class CloseRankList : CloseResumeToggle<MainMenu, RankListUI>
{
}
