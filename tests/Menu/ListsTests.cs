using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;

// The lists: the collaborations on now (COLLABORATION) and the player's serial code of one; the
// campaigns (START_CAMPAIGN's banners); the customers' companionship.
public class ListsTests
{
	static int[] Rows(CUIManager.UI_PARTS_ID parts, string name)
	{
		return UnityEngine.Object.FindObjectsOfType<CUIButtonClickAnimation>().Where(b => b.gameObject.activeInHierarchy && b.name == name
			&& b.onClick != null && b.onClick.uiPartsId == parts).Select(b => b.onClick.userId).OrderBy(n => n).ToArray();
	}

	[Fact] public void TheCollaborationCampaignAndCompanionshipListsShowTheirRows() { Isolated.Run(TheCollaborationCampaignAndCompanionshipListsShowTheirRowsBody); }
	static void TheCollaborationCampaignAndCompanionshipListsShowTheirRowsBody()
	{
		User user = MenuFlow.Login(u =>
		{
			u.Characters.Add(new Character { Id = 2 });
			u.Customers.Add(new TownCustomer { Id = 1, State = 1 });	// met in the town
			u.Customers.Add(new TownCustomer { Id = 2, State = 1 });
		});
		MenuFlow.OpenShowing(CSceneManager.SCENE.MM_SYSTEM, "MMSystemScene", "MenuButton5/LblName");
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/MenuButton5");
		Assert.Single(MenuFlow.Sent(user, E_PROTO.COLLABORATION));
		// A collaboration this client's master data lacks gets no row; the rows after it still count down.
		var collaborations = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SYSTEM_COLLABORATION_LIST) as CUICollaborationList;
		collaborations.Create(new CUICollaborationList.Description(new List<int> { 999, 1 }, new List<int>()));
		Assert.False(collaborations.UpdateLocal());
		collaborations.DestroyUIParts();
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/CollaborationListItem(Clone)");
		Assert.Equal(CGameData.GetFixedCollaborationData(1).name, MenuFlow.Label("MainHeader(Clone)/LblCaption"));
		Assert.Equal(MenuFlow.Server(user).SerialCodes.Single().Code, MenuFlow.Label("CollaborationSerialCodeListItem(Clone)/CodeLabel"));

		CMainMenuManager.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_QUEST, (int)CMMQuestScene.STATE.SYNC_SERVER_GET_BANNER);
		MenuFlow.RunToState((int)CMMQuestScene.STATE.CAMPAIGN_LIST);
		// The one live area banner of the master data (row 1, area 1) from START_CAMPAIGN, its click the area.
		Assert.Single(MenuFlow.Sent(user, E_PROTO.START_CAMPAIGN));
		Assert.Equal(new[] { CGameData.GetFixedBannerData(1).LinkNo }, Rows(CUIManager.UI_PARTS_ID.MM_CAMPAIGN_LIST, "CampaignListItem(Clone)"));

		CMainMenuManager.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_EDIT, (int)CMMTownScene.STATE.TOWN_COMPANIONSHIP_LIST);
		MenuFlow.RunToState((int)CMMTownScene.STATE.TOWN_COMPANIONSHIP_LIST);
		Assert.Equal("ロロナ", MenuFlow.Label("CompanionshipListItem(Clone)/LblName"));
		Assert.Equal("ステルク", MenuFlow.Label("CompanionshipListItem(Clone)#1/LblName"));
	}
}
