using System;
using System.Linq;
using GameServer;
using Xunit;

// Presents: the box (PRESENT_LIST) shows what waits; taking one (PRESENT_GET) moves it into the
// containers (or credits it, QP here), its item's quality rolled, and takes it off the list.
public class PresentTests
{
	const string List = "ListRootV_Panel(Clone)/DragPanel/";

	[Fact] public void ATakenPresentGoesIntoTheContainers() { Isolated.Run(ATakenPresentGoesIntoTheContainersBody); }
	static void ATakenPresentGoesIntoTheContainersBody()
	{
		User user = MenuFlow.Login(u =>
		{
			u.AddPresent((int)CGameData.REWARD_CATEGORY.GEM, 0, 50, 2, "コラボ記念プレゼント", "ジェムです", DateTime.Now);
			u.AddPresent((int)CGameData.REWARD_CATEGORY.ITEM, 1, 1, 2, "コラボ記念プレゼント", "素材です", DateTime.Now);	// reward row 1
			u.AddPresent((int)CGameData.REWARD_CATEGORY.QP, 0, 10, 2, "コラボ記念プレゼント", "QPです", DateTime.Now);
		});
		int item = (int)CGameData.GetFixedRewardData(1).regularItemID;
		MenuFlow.OpenShowing(CSceneManager.SCENE.MM_PRESENT, "MMPresentScene", "PresentList(Clone)/Name");
		Assert.NotEmpty(MenuFlow.Sent(user, E_PROTO.PRESENT_LIST));
		Assert.Equal("ジェム　50個", MenuFlow.Label("PresentList(Clone)/Name"));
		Assert.Equal(CGameData.GetFixedItemData(item).name + "　1個", MenuFlow.Label("PresentList(Clone)#1/Name"));

		MenuFlow.Tap(List + "PresentList(Clone)#1/ReceiptBtn");
		Assert.Single(MenuFlow.Sent(user, E_PROTO.PRESENT_GET));
		User server = MenuFlow.Server(user);
		// Left: the gems, the QP and the day's login bonus (money).
		Assert.Equal(new[] { (int)CGameData.REWARD_CATEGORY.GEM, (int)CGameData.REWARD_CATEGORY.QP, (int)CGameData.REWARD_CATEGORY.MONEY }, server.Presents.Select(p => p.Type));
		Container taken = Assert.Single(server.Containers);
		Assert.Equal(item, taken.ItemId);
		// Its quality as the game rolls a reward row's item: the row's quality (30) at rank C's rate
		// (100 - 10), plus 0 to 60; the record keeps it for the next start.
		Assert.InRange(taken.Level, 27, 87);
		// The item gallery's mark is made with the container: it stays once the container is used.
		Assert.Contains(item, server.GalleryItems);
		Assert.Equal(item, CGameData.GetContainerData(ulong.Parse(taken.Id)).GetItemID());

		// The QP present (now the second row) is credited on both sides.
		MenuFlow.Tap(List + "PresentList(Clone)#1/ReceiptBtn");
		Assert.Equal(10, MenuFlow.Server(user).QP);
		Assert.Equal(10u, CGameData.GetPlayerData().GetQP());
	}

	/// <summary>Taking all with more items than the containers hold takes the other presents alone: the
	/// QP is credited, the items wait in the box.</summary>
	[Fact] public void TakingAllPastTheContainersTakesTheOtherPresents() { Isolated.Run(TakingAllPastTheContainersTakesTheOtherPresentsBody); }
	static void TakingAllPastTheContainersTakesTheOtherPresentsBody()
	{
		User user = MenuFlow.Login(u =>
		{
			u.ContainerCapacity = 2;
			u.AddPresent((int)CGameData.REWARD_CATEGORY.ITEM, 1, 3, 2, "コラボ記念プレゼント", "素材です", DateTime.Now);
			u.AddPresent((int)CGameData.REWARD_CATEGORY.QP, 0, 10, 2, "コラボ記念プレゼント", "QPです", DateTime.Now);
		});
		MenuFlow.OpenShowing(CSceneManager.SCENE.MM_PRESENT, "MMPresentScene", "PresentList(Clone)/Name");
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_PRESENT, (int)CMMPresentScene.USER_ID.ALL_RECEIPT);
		Assert.Equal(10, MenuFlow.Server(user).QP);
		Assert.Equal((int)CGameData.REWARD_CATEGORY.ITEM, Assert.Single(MenuFlow.Server(user).Presents).Type);
	}
}
