using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Friends, between two players on one server folder (each its own data folder): search by id is
// refused while the id is empty; a search (FRIEND_SEARCH) shows the player found (and how long ago it
// logged in), and applying (FRIEND_COMMAND) leaves a request on both players on the server; the other
// player's next start reads the saved record from disk and logs in; the request received (FRIEND_LIST) is accepted
// (FRIEND_COMMAND) and both are friends; the ranking lists the friend and the player; the friend's
// information shows the friend's equipment; past the friend places of the rank a request is refused;
// with a request before the friend, the sent requests list it and the friend's ranking row opens the
// friend's profile.
public class FriendTests
{
	const string Search = "FriendSearch(Clone)/";

	[Fact] public void ASearchedPlayerIsAppliedTo() { Isolated.Run(ASearchedPlayerIsAppliedToBody); }
	static void ASearchedPlayerIsAppliedToBody()
	{
		string server = Path.Combine(Path.GetTempPath(), "ab-tests-server-" + Path.GetRandomFileName());
		User other = TownSession.NewPlayer(u =>
		{
			u.Name = "イクセル";
			u.LoginTime = DateTime.Now.AddHours(-2).ToString("yyyy-MM-dd HH:mm:ss");
		}, server);
		string otherData = Application.DataFolder;
		User user = MenuFlow.Login(u => u.EquipmentOf(1).Weapon = u.AddContainer(32, DateTime.Now).Id, server);	// 炎の杖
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
		Assert.Equal("2時間前", MenuFlow.Label("FriendApplication(Clone)/LblLoginNum"));	// its last log-in, as it is

		MenuFlow.Click(CUIManager.UI_PARTS_ID.MM_FRIEND_SEARCH, (int)CUIOnClick.E_DEFAULT_USER_ID.YES);
		Assert.Single(MenuFlow.Sent(user, E_PROTO.FRIEND_COMMAND));
		Assert.Equal(FriendLink.Requested, MenuFlow.Server(user).LinkTo(other.FriendId).State);
		Assert.Equal(FriendLink.BeRequested, MenuFlow.Server(other).LinkTo(user.FriendId).State);
		Assert.Equal("フレンド申請しました", MenuFlow.Dialog());

		// The other player's Player starts: its record, saved with the friend links, is read from
		// disk. The requests received: the applicant's row, its accept button (Btn_1: row 0, part 3), yes.
		Session.Start(Player.Host.FirstScene, otherData, server);
		MenuFlow.ToLoginBonus();
		MenuFlow.Open(CSceneManager.SCENE.MM_FRIEND, "MMFriendScene", (int)CMMFriendScene.STATE.MAIN_MENU);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_1");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.APPROVAL_LIST);
		Assert.Equal("ロロナ", MenuFlow.Label("FriendList(Clone)/Name"));
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/FriendList(Clone)/Btn_1");
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)CMMFriendScene.USER_ID.YES);
		Assert.Single(MenuFlow.Sent(other, E_PROTO.FRIEND_COMMAND));
		Assert.Equal(FriendLink.Friend, MenuFlow.Server(user).LinkTo(other.FriendId).State);
		Assert.Equal(FriendLink.Friend, MenuFlow.Server(other).LinkTo(user.FriendId).State);

		// The friend's ranking, and the friend's equipment (friend list row 0, member 0's weapon).
		MenuFlow.Open(CSceneManager.SCENE.MM_FRIEND, "MMFriendScene", (int)CMMFriendScene.STATE.MAIN_MENU);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_4");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.RANKING_LIST);
		Assert.Equal("ロロナ", MenuFlow.Label("FriendRanking(Clone)/Name"));
		Assert.Equal("イクセル", MenuFlow.Label("FriendRanking(Clone)#1/Name"));

		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_FRIEND_RANKING, (int)CMMFriendScene.USER_ID.RETURN);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_0");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.FRIEND_LIST);
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/FriendList(Clone)");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.FRIEND_INFO);
		Assert.Equal("ロロナ", MenuFlow.Label("FriendInfoOct(Clone)/LabelUserName"));
		MenuFlow.Click(CUIManager.UI_PARTS_ID.MM_FRIEND_INFO, 0);
		MenuFlow.RunToState((int)CMMFriendScene.STATE.EQUIP_INFO);
		Assert.Equal("炎の杖", MenuFlow.Label("FriendEquipInformation(Clone)/Equipment/LblEquipName"));
		Assert.Equal("ロロナ", MenuFlow.Label("FriendEquipInformation(Clone)/Equipment/LblEquipCharaName"));
	}

	/// <summary>A friend's figures are its record's: the challenges cleared, the items of the gallery,
	/// its place in the hunt ranking (its hunt request the banner's), and ロロナ at its grade (two
	/// challenges: 駆け出し, 2), as its own card shows her.</summary>
	[Fact] public void AFriendsFiguresAreItsRecords() { Isolated.Run(AFriendsFiguresAreItsRecordsBody); }
	static void AFriendsFiguresAreItsRecordsBody()
	{
		MenuFlow.Login(u =>
		{
			User friend = Users.Open().Add("イクセル", DateTime.Now);
			friend.AddContainer(4, DateTime.Now);	// ニューズ
			foreach (int id in new[] { 1, 2 })
				friend.Challenges.Add(new TownChallenge { Id = id, State = (int)DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED });
			friend.HuntPoint = 100;
			friend.Hunts.Add(new HuntRecord { RequestId = 1, QuestId = 101, Date = u.EntryTime });
			u.Friends.Add(new FriendLink { FriendId = friend.FriendId, State = FriendLink.Friend, Time = u.EntryTime });
			friend.Friends.Add(new FriendLink { FriendId = u.FriendId, State = FriendLink.Friend, Time = u.EntryTime });
		});
		OpenTheFirstFriendsInformation();
		Assert.Equal("2", MenuFlow.Label("FriendInfoOct(Clone)/LabelChallenge"));
		Assert.Equal("1", MenuFlow.Label("FriendInfoOct(Clone)/ItemNum/Numer"));
		Assert.Equal("1", MenuFlow.Label("FriendInfoOct(Clone)/LabelRanking"));
		Assert.Equal(2, CGameData.GetFriendData(0).GetLevel(CPartyData.MEMBER.MEMBER_0));
	}

	/// <summary>The friend places are the FRIEND_CAPACITY curve at the rank (10 at rank 1), as the
	/// shop counts them: with ten taken by requests, the server refuses one more.</summary>
	[Fact] public void ARequestPastTheFriendPlacesOfTheRankIsRefused() { Isolated.Run(ARequestPastTheFriendPlacesOfTheRankIsRefusedBody); }
	static void ARequestPastTheFriendPlacesOfTheRankIsRefusedBody()
	{
		User other = null;
		User user = MenuFlow.Login(u =>
		{
			for (int i = 0; i < 10; i++)
				u.Friends.Add(new FriendLink { FriendId = Users.Open().Add("申請先" + i, DateTime.Now).FriendId, State = FriendLink.Requested, Time = u.EntryTime });
			other = Users.Open().Add("イクセル", DateTime.Now);
		});
		Assert.Equal(10, CGameData.GetFriendCapacity());
		MenuFlow.Open(CSceneManager.SCENE.MM_FRIEND, "MMFriendScene", (int)CMMFriendScene.STATE.MAIN_MENU);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_3");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.SEARCH);
		Assert.True(Player.Host.Type(Search + "Input/InputLabel", other.FriendId));
		MenuFlow.Tap(Search + "BtnSearch");
		MenuFlow.Click(CUIManager.UI_PARTS_ID.MM_FRIEND_SEARCH, (int)CUIOnClick.E_DEFAULT_USER_ID.YES);

		Assert.Single(MenuFlow.Sent(user, E_PROTO.FRIEND_COMMAND));
		Assert.Equal(CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIENDREQUEST_IMMAX, FONT_COLOR.NONE, true), MenuFlow.Dialog());
		Assert.Null(MenuFlow.Server(user).LinkTo(other.FriendId));
	}

	/// <summary>A request (holding 木の杖) stands before the friend in the friend table: the sent
	/// requests list it with its weapon's skill, and the friend's ranking row opens the friend's
	/// profile (the row's index in the whole table, as the profile reads it).</summary>
	[Fact] public void ARankingRowPastARequestOpensItsPlayersProfile() { Isolated.Run(ARankingRowPastARequestOpensItsPlayersProfileBody); }
	static void ARankingRowPastARequestOpensItsPlayersProfileBody()
	{
		MenuFlow.Login(u =>
		{
			User requested = Users.Open().Add("申請先", DateTime.Now);
			requested.EquipmentOf(1).Weapon = requested.AddContainer(1, DateTime.Now).Id;	// 木の杖
			u.Friends.Add(new FriendLink { FriendId = requested.FriendId, State = FriendLink.Requested, Time = u.EntryTime });
			u.Friends.Add(new FriendLink { FriendId = Users.Open().Add("イクセル", DateTime.Now).FriendId, State = FriendLink.Friend, Time = u.EntryTime });
		});
		MenuFlow.Open(CSceneManager.SCENE.MM_FRIEND, "MMFriendScene", (int)CMMFriendScene.STATE.MAIN_MENU);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_2");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.APPLICATION_LIST);
		Assert.Equal("フレイムショット", MenuFlow.Label("FriendList(Clone)/SkillName"));

		MenuFlow.Open(CSceneManager.SCENE.MM_FRIEND, "MMFriendScene", (int)CMMFriendScene.STATE.MAIN_MENU);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_4");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.RANKING_LIST);
		Assert.Equal("イクセル", MenuFlow.Label("FriendRanking(Clone)/Name"));
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/FriendRanking(Clone)");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.FRIEND_INFO);
		Assert.Equal("イクセル", MenuFlow.Label("FriendInfoOct(Clone)/LabelUserName"));
	}

	/// <summary>Back from the equipment of a friend's third member, the second member's place empty,
	/// the friend's information opens again on that member (the second of its two pages).</summary>
	[Fact] public void BackFromAFriendsMemberPastAnEmptyPlaceItsPageShows() { Isolated.Run(BackFromAFriendsMemberPastAnEmptyPlaceItsPageShowsBody); }
	static void BackFromAFriendsMemberPastAnEmptyPlaceItsPageShowsBody()
	{
		MenuFlow.Login(u =>
		{
			User friend = Users.Open().Add("イクセル", DateTime.Now);
			friend.Characters.Add(new Character { Id = 2 });
			friend.EquipmentOf(2).Weapon = friend.AddContainer(8, DateTime.Now).Id;	// 騎士の剣
			friend.Parties[0].Characters[2] = 2;
			u.Friends.Add(new FriendLink { FriendId = friend.FriendId, State = FriendLink.Friend, Time = u.EntryTime });
			friend.Friends.Add(new FriendLink { FriendId = u.FriendId, State = FriendLink.Friend, Time = u.EntryTime });
		});
		OpenTheFirstFriendsInformation();
		MenuFlow.Click(CUIManager.UI_PARTS_ID.MM_FRIEND_INFO, 2 * 3);	// member 2's weapon
		MenuFlow.RunToState((int)CMMFriendScene.STATE.EQUIP_INFO);
		Assert.Equal("騎士の剣", MenuFlow.Label("FriendEquipInformation(Clone)/Equipment/LblEquipName"));
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_FRIEND_EQUIP_INFO, (int)CMMFriendScene.USER_ID.RETURN);
		MenuFlow.RunToState((int)CMMFriendScene.STATE.FRIEND_INFO);
		CUIParts info = GameObject.Find("MMScene").GetComponent<CMainMenuSceneBase>().GetMainParts();
		Assert.Equal(1, typeof(CUIListRootH_Panel).GetField("currentItemIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(info));
	}

	/// <summary>The friends menu's list, and its first row's information.</summary>
	static void OpenTheFirstFriendsInformation()
	{
		MenuFlow.Open(CSceneManager.SCENE.MM_FRIEND, "MMFriendScene", (int)CMMFriendScene.STATE.MAIN_MENU);
		MenuFlow.Tap("FriendMenuOct(Clone)/Menu_0");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.FRIEND_LIST);
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/FriendList(Clone)");
		MenuFlow.RunToState((int)CMMFriendScene.STATE.FRIEND_INFO);
	}
}
