using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 1, the main menu hub: MMMainScene shows the synced player in the header (name, rank, money,
// gems, LP and the time to its next point, the presents waiting) and the top banners; a command
// button moves to its scene through CMainMenuManager (the event check's scene first) and the main
// button comes back.
public class MainMenuTests
{
	[Fact]
	public void TheHubShowsThePlayerAndItsCommandsLeadToTheirScenesAndBack() { Isolated.Run(HubBody); }

	static void HubBody()
	{
		TownSession.NewPlayer(u =>
		{
			u.Rank = 3; u.GameMoney = 1234; u.VirtualMoney = 56; u.LP = 5;
			// A present waiting, besides the day's login bonus (their badge shows once quest 104 is cleared).
			u.Quests.Add(new QuestRecord { Id = 104, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED });
			u.AddPresent(0, 0, 100, 0, "運営", "", System.DateTime.Now);
		});
		TownSession.ToMainMenu();

		Assert.Equal("ロロナ", TownSession.Label("Big/SprHeader/LblName"));
		Assert.Equal("3", TownSession.Label("Big/SprHeader/LblRankNum"));
		Assert.Equal("1234", TownSession.Label("Big/GameMoney/LblNum"));
		Assert.Equal("56", TownSession.Label("Big/VirtualMoney/LblNum"));
		Assert.Matches(@"^\d+:\d\d$", TownSession.Label("Big/SprHeader/LblLPTime"));
		Assert.Equal("2", TownSession.Label("Big/MenuButton(Clone)/SprBatchBase/LblNum"));
		// The banners on show (the server's top banners), and the carousel's two wrap-around copies.
		Assert.True(CNetMgr.TOP_BANNER.Count > 1);
		Assert.Equal(CNetMgr.TOP_BANNER.Count + 2, Object.FindObjectsOfType<CUIStlButtonController>().Length);

		TownSession.Press(CUIManager.UI_PARTS_ID.MAIN_COMMAND, (int)MAIN_COMMAND.SHOP);
		Assert.Equal(new[] { "MMMainScene", "Event", "MMShopScene" }, TownSession.RunToScene("MMShopScene").Distinct());

		TownSession.Press(CUIManager.UI_PARTS_ID.MAIN_COMMAND, (int)MAIN_COMMAND.MAIN);
		Assert.Contains("Event", TownSession.RunToScene("MMMainScene"));
		Assert.Equal("ロロナ", TownSession.Label("Big/SprHeader/LblName"));
	}
}
