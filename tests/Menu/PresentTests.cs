using System;
using System.Linq;
using GameServer;
using Xunit;

// Presents: the box (PRESENT_LIST) shows what waits; taking one (PRESENT_GET) moves it into the
// containers and takes it off the list.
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
		});
		int item = (int)CGameData.GetFixedRewardData(1).regularItemID;
		MenuFlow.OpenShowing(CSceneManager.SCENE.MM_PRESENT, "MMPresentScene", "PresentList(Clone)/Name");
		Assert.NotEmpty(MenuFlow.Sent(user, E_PROTO.PRESENT_LIST));
		Assert.Equal("ジェム　50個", MenuFlow.Label("PresentList(Clone)/Name"));
		Assert.Equal(CGameData.GetFixedItemData(item).name + "　1個", MenuFlow.Label("PresentList(Clone)#1/Name"));

		MenuFlow.Tap(List + "PresentList(Clone)#1/ReceiptBtn");
		Assert.Single(MenuFlow.Sent(user, E_PROTO.PRESENT_GET));
		User server = MenuFlow.Server(user);
		Assert.Equal(new[] { (int)CGameData.REWARD_CATEGORY.GEM }, server.Presents.Select(p => p.Type));
		Container taken = Assert.Single(server.Containers);
		Assert.Equal(item, taken.ItemId);
		Assert.Equal(item, CGameData.GetContainerData(ulong.Parse(taken.Id)).GetItemID());
		Assert.Null(MenuFlow.Label("PresentList(Clone)#1/Name"));
	}
}
