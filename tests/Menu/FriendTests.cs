using System;
using System.Linq;
using GameServer;
using Xunit;

// Friends: search by id is refused while the id is empty; a search (FRIEND_SEARCH) shows the
// player found, and applying (FRIEND_COMMAND) leaves a request on both players on the server; a
// request received (FRIEND_LIST) is accepted (FRIEND_COMMAND) and both are friends; the ranking
// lists the friend and the player; the friend's information shows the friend's equipment.
public class FriendTests
{
	const string Search = "FriendSearch(Clone)/";

	[Fact] public void ASearchedPlayerIsAppliedTo() { Isolated.Run(ASearchedPlayerIsAppliedToBody); }
	static void ASearchedPlayerIsAppliedToBody()
	{
		User other = null, applicant = null;
		User user = MenuFlow.Login(u =>
		{
			other = Users.Open().Add("イクセル", DateTime.Now);
			applicant = Users.Open().Add("タントリス", DateTime.Now);
			applicant.EquipmentOf(1).Weapon = applicant.AddContainer(32, DateTime.Now).Id;	// 炎の杖
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			applicant.Friends.Add(new FriendLink { FriendId = u.FriendId, State = FriendLink.Requested, Time = now });
			u.Friends.Add(new FriendLink { FriendId = applicant.FriendId, State = FriendLink.BeRequested, Time = now });
		});
		MenuFlow.Open(CSceneManager.SCENE.MM_FRIEND, "MMFriendScene", (int)CMMFriendScene.STATE.MAIN_MENU);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_3");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.SEARCH);
		Assert.Equal(user.FriendId, MenuFlow.Label(Search + "UserID"));

		// No id typed: the search button takes no press.
		UICamera.Tap(Player.Host.Find(MenuFlow.Panel + Search + "BtnSearch"));
		MenuFlow.Settle();
		Assert.Empty(MenuFlow.Sent(user, E_PROTO.FRIEND_SEARCH));

		Assert.True(Player.Host.Type(Search + "Input/InputLabel", other.FriendId));
		MenuFlow.Tap(Search + "BtnSearch");
		Assert.Single(MenuFlow.Sent(user, E_PROTO.FRIEND_SEARCH));
		Assert.Equal("イクセル", MenuFlow.Label("FriendApplication(Clone)/LblName"));

		MenuFlow.Click(CUIManager.UI_PARTS_ID.MM_FRIEND_SEARCH, (int)CUIOnClick.E_DEFAULT_USER_ID.YES);
		Assert.Single(MenuFlow.Sent(user, E_PROTO.FRIEND_COMMAND));
		Assert.Equal(FriendLink.Requested, MenuFlow.Server(user).LinkTo(other.FriendId).State);
		Assert.Equal(FriendLink.BeRequested, MenuFlow.Server(other).LinkTo(user.FriendId).State);

		// The requests received: the applicant's row, its accept button (Btn_1: row 0, part 3), yes.
		MenuFlow.Open(CSceneManager.SCENE.MM_FRIEND, "MMFriendScene", (int)CMMFriendScene.STATE.MAIN_MENU);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_1");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.APPROVAL_LIST);
		Assert.Contains(Session.Labels(), l => l.EndsWith(": タントリス"));
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/FriendList(Clone)/Btn_1");
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)CMMFriendScene.USER_ID.YES);
		Assert.Equal(2, MenuFlow.Sent(user, E_PROTO.FRIEND_COMMAND).Count);
		Assert.Equal(FriendLink.Friend, MenuFlow.Server(user).LinkTo(applicant.FriendId).State);
		Assert.Equal(FriendLink.Friend, MenuFlow.Server(applicant).LinkTo(user.FriendId).State);

		// The friend's ranking, and the friend's equipment (friend list row 0, member 0's weapon).
		MenuFlow.Open(CSceneManager.SCENE.MM_FRIEND, "MMFriendScene", (int)CMMFriendScene.STATE.MAIN_MENU);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_4");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.RANKING_LIST);
		Assert.Equal("タントリス", MenuFlow.Label("FriendRanking(Clone)/Name"));
		Assert.Equal("ロロナ", MenuFlow.Label("FriendRanking(Clone)#1/Name"));

		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_FRIEND_RANKING, (int)CMMFriendScene.USER_ID.RETURN);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_0");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.FRIEND_LIST);
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/FriendList(Clone)");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.FRIEND_INFO);
		Assert.Equal("タントリス", MenuFlow.Label("FriendInfoOct(Clone)/LabelUserName"));
		MenuFlow.Click(CUIManager.UI_PARTS_ID.MM_FRIEND_INFO, 0);
		MenuFlow.RunToState((int)CMMFriendScene.STATE.EQUIP_INFO);
		Assert.Equal("炎の杖", MenuFlow.Label("FriendEquipInformation(Clone)/Equipment/LblEquipName"));
		Assert.Equal("ロロナ", MenuFlow.Label("FriendEquipInformation(Clone)/Equipment/LblEquipCharaName"));
	}
}
