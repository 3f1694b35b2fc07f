using System;
using System.Linq;
using GameServer;
using Xunit;

// The gacha: the point gacha is refused without the points (no LOTTERY goes out); the gem gacha
// draws through LOTTERY, the machine scene shows what was won, and it is in the containers; a draw
// can bring a costume. A draw goes while the containers held and the draw's count are no more than
// the capacity, and drawn equipment starts at experience 0.
public class GachaTests
{
	const string Windows = "ListRootV_Panel(Clone)/DragPanel/";

	[Fact] public void AGemDrawShowsWhatWasWonAndKeepsIt() { Isolated.Run(AGemDrawShowsWhatWasWonAndKeepsItBody); }
	static void AGemDrawShowsWhatWasWonAndKeepsItBody()
	{
		User user = MenuFlow.Login(u => { u.VirtualMoney = 30 + 60 * 230; u.ContainerCapacity = 1000; });
		MenuFlow.Open(CSceneManager.SCENE.MM_GACHA, "MMGachaScene", (int)CMMGachaScene.STATE.GACHA);
		Assert.Equal("ジェムで引けるガチャ", MenuFlow.Label("RareGachaWindow(Clone)/ObjRoot/LblExplanation"));

		// No gacha points: the point gacha says so and sends nothing.
		MenuFlow.Tap(Windows + "GPGachaWindow(Clone)/MenuButton(Clone)");
		Assert.Equal(CMessageManager.GetMessage(MSG_ID.MENU_GACHA_GPSHORTAGE, FONT_COLOR.NONE, true), MenuFlow.Dialog());
		Assert.Empty(MenuFlow.Sent(user, E_PROTO.LOTTERY));
		MenuFlow.Tap("MsgDialog_Panel(Clone)/Window/DialogButton(Clone)");

		// One draw of the gem gacha (25 gems), confirmed.
		int before = MenuFlow.Server(user).Containers.Count;
		MenuFlow.Tap(Windows + "RareGachaWindow(Clone)/MenuButton(Clone)");
		MenuFlow.Tap("MsgDialog_Panel(Clone)/Window/DialogButton(Clone)");
		Assert.True(Session.RunUntil(() => MenuFlow.Scene == "MMGachaMachineScene" && MenuFlow.Label("GetItem(Clone)/SetRare/SetRareItemName/LblName") != null, MenuFlow.Patience), MenuFlow.Screen());

		Assert.Single(MenuFlow.Sent(user, E_PROTO.LOTTERY));
		User server = MenuFlow.Server(user);
		Assert.Equal(5 + 60 * 230, server.VirtualMoney);
		Assert.Equal(before + 1, server.Containers.Count);
		Container won = server.Containers.Last();
		Assert.Equal(CGameData.GetFixedItemData(won.ItemId).name, MenuFlow.Label("GetItem(Clone)/SetRare/SetRareItemName/LblName"));
		Assert.Equal(won.ItemId, CGameData.GetContainerData(ulong.Parse(won.Id)).GetItemID());

		// Ten draws at a time until one brings a costume (the gacha's costumeProbability, 10%, of a
		// protector): one of the protector's character that the gem gacha gives, marked for the
		// costume gallery; no other item is dressed.
		Container dressed = null;
		for (int round = 0; round < 60 && dressed == null; round++)
		{
			bool answered = false;
			CProtocolMgr.RegCallBack(E_PROTO.LOTTERY, (p, o) => answered = true, (p, o) => answered = true);
			CProtocolMgr.Send(E_PROTO.LOTTERY, new S_SEND_LOTTERY_DATA { LOT_TYPE = 2, LOT_COUNT = 10 });
			Assert.True(Session.RunUntil(() => answered, MenuFlow.Patience));
			dressed = MenuFlow.Server(user).Containers.FirstOrDefault(c => c.CostumeId != 0);
		}
		Assert.NotNull(dressed);
		CFixedCostumeData costume = CGameData.GetFixedCostumeData(dressed.CostumeId);
		Assert.True(costume.gemGachaFlag);
		Assert.Equal(CGameData.GetFixedItemData(dressed.ItemId).character, costume.characterID);
		Assert.All(MenuFlow.Server(user).Containers.Where(c => c.CostumeId != 0), c => Assert.Equal(CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR, CGameData.GetFixedItemData(c.ItemId).category));
		Assert.Contains(dressed.CostumeId, MenuFlow.Server(user).GalleryCostumes);
	}

	// CMMGachaScene.IsEnoughContainer lets a draw go while the containers held and the draw's count
	// are no more than the capacity; SetItemContainerData gives a drawn item experience 0 (the
	// gem gacha's items are all equipment, whose growth curve starts above 0).
	[Fact] public void ATenDrawThatFillsTheContainersDrawsAtExperienceZeroAndADrawPastThemAsksForRoom() { Isolated.Run(ATenDrawThatFillsTheContainersDrawsAtExperienceZeroAndADrawPastThemAsksForRoomBody); }
	static void ATenDrawThatFillsTheContainersDrawsAtExperienceZeroAndADrawPastThemAsksForRoomBody()
	{
		User user = MenuFlow.Login(u => { u.VirtualMoney = 230 + 25; u.ContainerCapacity = 100; while (u.Containers.Count < 90) u.AddContainer(4, DateTime.Now); });
		MenuFlow.Open(CSceneManager.SCENE.MM_GACHA, "MMGachaScene", (int)CMMGachaScene.STATE.GACHA);
		MenuFlow.Tap(Windows + "RareGachaWindow(Clone)/MenuButton(Clone)#1");
		MenuFlow.Tap("MsgDialog_Panel(Clone)/Window/DialogButton(Clone)");
		Assert.True(Session.RunUntil(() => MenuFlow.Scene == "MMGachaMachineScene", MenuFlow.Patience), MenuFlow.Screen());

		Container[] drawn = MenuFlow.Server(user).Containers.Skip(90).ToArray();
		Assert.Equal(10, drawn.Length);
		Assert.All(drawn, c =>
		{
			Assert.Equal(0, c.Experience);
			Assert.Equal(0u, CGameData.GetContainerData(ulong.Parse(c.Id)).GetExperience());
		});

		// The containers are full: one more draw opens the container-full dialog and sends nothing.
		MenuFlow.Open(CSceneManager.SCENE.MM_GACHA, "MMGachaScene", (int)CMMGachaScene.STATE.GACHA);
		MenuFlow.Tap(Windows + "RareGachaWindow(Clone)/MenuButton(Clone)");
		Assert.Equal(CMessageManager.GetMessage(MSG_ID.MENU_CONTENAFULL_CH, FONT_COLOR.NONE, true), MenuFlow.Dialog());
		Assert.Single(MenuFlow.Sent(user, E_PROTO.LOTTERY));
		Assert.Equal(100, MenuFlow.Server(user).Containers.Count);
	}
}
