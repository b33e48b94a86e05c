/*
 * Names the main menu and rank list screen types for ShowPauseToggle and adds no behaviour of its
 * own.
 */
using NaughtyAttributes;
using UnityEngine;

public class ShowRankList : ShowPauseToggle<MainMenu, RankListUI>
{
}
