using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The jobs of part quest, from the main menu of a returning player: choosing and starting a quest
// (the area on the map, the quest in the list, its details, an assist or a friend, the start), playing it to
// its goal, its result (rewards, the friend request to the assist, back to the menu), and a hunt
// request played to its clear, its points on the result and in the list, ranking and history.
public class QuestJobTests
{
	const string Panel = "UI Root (2D)/Camera/Anchor/Panel/";

	[Fact]
	public void ChoosingAQuestAndAnAssistStartsItOnTheServer() { Isolated.Run(ChoosingAQuestAndAnAssistStartsItOnTheServerBody); }

	static void ChoosingAQuestAndAnAssistStartsItOnTheServerBody()
	{
		User user = QuestFlow.ReturningPlayerWithAssist(out _);
		Assert.True(QuestFlow.Scene == "MMMainScene", QuestFlow.Screen());
		int lp = user.LP;

		Assert.True(QuestFlow.StartQuest(1, "道具を持って", QuestFlow.OwnCandidateName,
			() => Assert.True(Session.Shows("AssistListItem(Clone)/LblGPNum: +10"), QuestFlow.Screen())), QuestFlow.Screen());

		// Alone on the server, the player is offered the server's own candidates by FRIEND_CANDIDACY
		// (each holding a weapon its character can hold); START_QUEST names the quest (104, listed now
		// that no quest names it as a boss's next) and the assist, who brings its gacha points.
		Assert.Single(QuestFlow.Sent<JSONPack>(E_PROTO.FRIEND_CANDIDACY, user));
		User assist = QuestFlow.OwnCandidate();
		Container weapon = assist.ContainerOf(assist.EquipmentOf(assist.Parties[0].Characters[0]).Weapon);
		Assert.Equal(assist.Parties[0].Characters[0], CGameData.GetFixedItemData(weapon.ItemId).character);
		S_SEND_START_QUEST_DATA start = QuestFlow.Sent<S_SEND_START_QUEST_DATA>(E_PROTO.START_QUEST, user).Single();
		Assert.Equal(104, start.QUEST_ID);
		Assert.Equal(assist.FriendId, start.FRIEND_ID);
		Assert.False(start.IS_REVERSE);
		User after = QuestFlow.Server(user.LLID);
		Assert.Equal(104, after.PlayingQuestId);
		Assert.Equal(lp - 1, after.LP);
		Assert.Equal(10, after.GachaPoint);
		Assert.Equal(CGameData.GetPlayerData().GetLP(), after.LP);

		// Map 3's way is all gather panels: each stop draws an item of the booty table (ニューズ or
		// 魔法の草), which the clear puts in the player's containers.
		Assert.True(QuestFlow.PlayToTheGoal(user), QuestFlow.Phase() + " " + QuestFlow.Screen());
		Assert.True(Session.RunUntil(() => QuestFlow.Server(user.LLID).Containers.Any(c => c.ItemId == 4 || c.ItemId == 5), 1500), QuestFlow.Screen());
	}

	/// <summary>A friend is offered once, from the client's own friend list (FRIEND_CANDIDACY leaves
	/// friends out), with a friend's gacha points, which the start credits.</summary>
	[Fact]
	public void AFriendIsOfferedAsAFriendAndBringsAFriendsGachaPoints() { Isolated.Run(AFriendIsOfferedAsAFriendAndBringsAFriendsGachaPointsBody); }

	static void AFriendIsOfferedAsAFriendAndBringsAFriendsGachaPointsBody()
	{
		User assist;
		User user = QuestFlow.ReturningPlayerWithAssist(out assist, true);
		Assert.True(QuestFlow.StartQuest(1, "道具を持って", QuestFlow.AssistName, () =>
		{
			Assert.Single(Session.Labels().Where(l => l.EndsWith("/LblUserName: " + QuestFlow.AssistName)));
			Assert.True(Session.Shows("/LblGPNum: +20"), QuestFlow.Screen());
		}), QuestFlow.Screen());
		Assert.Equal(20, QuestFlow.Server(user.LLID).GachaPoint);
	}

	/// <summary>On map 1's right side the monster comes beside the player and strikes; then the
	/// assist's attack card (炎の杖's フレイムショット, a DAMAGE influence) hurts it, and the basket's
	/// salve (a RECOVER_HP skill) heals the player.</summary>
	[Fact]
	public void TheAssistsAttackCardHurtsTheMonsterBesideAndTheSalveHeals() { Isolated.Run(TheAssistsAttackCardHurtsTheMonsterBesideAndTheSalveHealsBody); }

	static void TheAssistsAttackCardHurtsTheMonsterBesideAndTheSalveHealsBody()
	{
		User assist;
		User user = QuestFlow.ReturningPlayerWithAssist(out assist, true, u => u.Baskets[0] = u.AddContainer(7, System.DateTime.Now).Id);
		Assert.True(QuestFlow.StartQuest(1, "はじめての採取", QuestFlow.AssistName), QuestFlow.Screen());
		Assert.True(QuestFlow.WaitTurn(), QuestFlow.Phase());
		CQuestPlayer player = QuestFlow.QuestPlayer();
		CQuestMonster monster = QuestFlow.Field<List<CQuestMonster>>(QuestFlow.Quest(), "listMonster").Single();
		System.Func<bool> beside = () => System.Math.Abs(monster.GetLocation().x - player.GetLocation().x) + System.Math.Abs(monster.GetLocation().y - player.GetLocation().y) == 1;
		for (int turn = 0; turn < 10 && !(beside() && player.GetHitPoint() < player.GetMaxHitPoint()); turn++) QuestFlow.PlayTurn(QuestFlow.AlongRightSide);
		Assert.True(beside() && monster.GetHitPoint() > 0 && player.GetHitPoint() < player.GetMaxHitPoint(), QuestFlow.Phase());

		int monsterHp = monster.GetHitPoint(), hp = player.GetHitPoint();
		QuestFlow.UseCard(CQuestCard.TYPE.WEAPON_SKILL);
		Assert.True(monster.GetHitPoint() < monsterHp);
		QuestFlow.UseCard(CQuestCard.TYPE.ITEM);
		Assert.True(player.GetHitPoint() > hp);
	}

	/// <summary>Map 1's way by its right side passes the quest's monster (at (8,5)): the player
	/// fights it on the way to the goal.</summary>
	[Fact]
	public void PlayingPastTheMonsterToTheGoalClearsTheQuestOnTheServer() { Isolated.Run(PlayingPastTheMonsterToTheGoalClearsTheQuestOnTheServerBody); }

	static void PlayingPastTheMonsterToTheGoalClearsTheQuestOnTheServerBody()
	{
		User user = QuestFlow.ReturningPlayer();
		int money = user.GameMoney, gems = user.VirtualMoney, points = user.GachaPoint;
		Assert.True(QuestFlow.StartQuest(1, "はじめての採取"), QuestFlow.Screen());
		Assert.True(QuestFlow.WaitTurn(), QuestFlow.Phase());
		Assert.Equal(2, QuestFlow.QuestPlayer().GetLocation().x);
		Assert.Equal(2, QuestFlow.QuestPlayer().GetLocation().y);
		CQuestMonster monster = QuestFlow.Field<List<CQuestMonster>>(QuestFlow.Quest(), "listMonster").Single();
		int hp = QuestFlow.QuestPlayer().GetHitPoint();

		Assert.True(QuestFlow.PlayToTheGoal(user, QuestFlow.AlongRightSide), QuestFlow.Phase() + " " + QuestFlow.Screen());

		// The battles: the monster's blows lowered the player's HP, the player's beat the monster.
		Assert.True(QuestFlow.QuestPlayer().GetHitPoint() < hp);
		Assert.Equal(0, monster.GetHitPoint());
		S_SEND_QUEST_CLEAR_DATA clear = QuestFlow.Sent<S_SEND_QUEST_CLEAR_DATA>(E_PROTO.QUEST_CLEAR, user).Single();
		Assert.Equal(new short[] { 100 }, clear.QUEST_CORE_QUEST_ID);
		Assert.Equal((byte)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED, clear.QUEST_CORE_CLEAR_RANK[0]);
		Assert.Equal(new[] { (ushort)monster.GetCharacterID() }, clear.DEFEATED_MONSTER);
		Assert.Equal(0, clear.REMAIN_MONSTER);
		Assert.True(clear.BOOTY_GAME_MONEY >= 100);
		// The first clear's prize (5 gems) and, the monster beaten, the sub quest's (50 GP).
		Assert.Equal(5, clear.BOOTY_VIRTUAL_MONEY);
		Assert.Equal(50, clear.BOOTY_GACHA_POINT);

		// Once the result screen has synced the player, both sides worked the clear out alike:
		// money, rank points, the next quest and area, the character the quest brings.
		Assert.True(Session.RunUntil(() => QuestFlow.Sent<JSONPack>(E_PROTO.SYNC_PLAYER, user).Count == 2, 1500), QuestFlow.Screen());
		User after = QuestFlow.Server(user.LLID);
		CPlayerData player = CGameData.GetPlayerData();
		Assert.Equal(money + clear.BOOTY_GAME_MONEY, after.GameMoney);
		Assert.Equal((int)player.GetGameMoney(), after.GameMoney);
		Assert.Equal(gems + 5, after.VirtualMoney);
		Assert.Equal((int)player.GetVirtualMoney(), after.VirtualMoney);
		Assert.Equal(points + 50, after.GachaPoint);
		Assert.Equal((int)player.GetGachaPoint(), after.GachaPoint);
		Assert.Equal(10, after.Exp);
		Assert.Equal((int)player.GetExperience(), after.Exp);
		Assert.Equal((int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED, after.Quests.Single(q => q.Id == 102).ClearRank);
		Assert.Equal(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED, CGameData.GetQuestData(102).GetClearRank());
		Assert.Equal((int)DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED, after.Areas.Single(a => a.Id == 2).State);
		Assert.Equal(DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED, CGameData.GetAreaData(2).GetState());
		Assert.Contains(after.Characters, c => c.Id == 2);
		Assert.True(CGameData.GetCharacterData(2).IsValid());
		Assert.Equal(0, after.PlayingQuestId);
	}

	/// <summary>Quest 100 cleared with its sub quest: its details list both prizes as won, and a
	/// second clear, the monster beaten again, pays neither.</summary>
	[Fact]
	public void ASecondClearPaysNoFirstClearOrSubQuestPrize() { Isolated.Run(ASecondClearPaysNoFirstClearOrSubQuestPrizeBody); }

	static void ASecondClearPaysNoFirstClearOrSubQuestPrizeBody()
	{
		User user = QuestFlow.ReturningPlayer(u =>
		{
			u.ProgressStarted = true;
			u.Areas.Add(new StateRecord { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_AREA_STATE.UNLOCKED });
			u.Worlds.Add(new StateRecord { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_WORLD_STATE.UNLOCKED });
			u.Quests.Add(new QuestRecord { Id = 100, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED, SubQuestState = 1 });
		});
		int gems = user.VirtualMoney, points = user.GachaPoint;
		Assert.True(QuestFlow.StartQuest(1, "はじめての採取", details: () =>
		{
			Assert.True(Session.Shows("LblBonusExp0: 初めてのクリア"), QuestFlow.Screen());
			Assert.True(Session.Shows("LblBonusExp1: モンスターを全部倒してクリア"), QuestFlow.Screen());
		}), QuestFlow.Screen());
		Assert.True(QuestFlow.PlayToTheGoal(user, QuestFlow.AlongRightSide), QuestFlow.Phase() + " " + QuestFlow.Screen());
		S_SEND_QUEST_CLEAR_DATA clear = QuestFlow.Sent<S_SEND_QUEST_CLEAR_DATA>(E_PROTO.QUEST_CLEAR, user).Single();
		Assert.Single(clear.DEFEATED_MONSTER);
		Assert.Equal(0, clear.BOOTY_VIRTUAL_MONEY);
		Assert.Equal(0, clear.BOOTY_GACHA_POINT);
		Assert.True(Session.RunUntil(() => QuestFlow.Sent<JSONPack>(E_PROTO.SYNC_PLAYER, user).Count == 2, 1500), QuestFlow.Screen());
		User after = QuestFlow.Server(user.LLID);
		Assert.Equal(gems, after.VirtualMoney);
		Assert.Equal(points, after.GachaPoint);
	}

	/// <summary>Area 1 has the extended bit: with each of its quests cleared (100 with its sub
	/// quest), the list's switch shows them extended; one started so costs its LP and EX_REQUIRELP,
	/// its clear is kept as the hard clear and pays the EX_REWARDMONEY and EX_REWARDRANKPOINT
	/// percents of the quest's reward money and rank points.</summary>
	[Fact]
	public void AQuestOfAClearedAreaIsPlayedExtended() { Isolated.Run(AQuestOfAClearedAreaIsPlayedExtendedBody); }

	static void AQuestOfAClearedAreaIsPlayedExtendedBody()
	{
		User user = QuestFlow.ReturningPlayerWithAssist(out _, false, u =>
		{
			// Past the progress's start (which opens quest 100 anew), area 1 and world 1 open.
			u.ProgressStarted = true;
			u.Areas.Add(new StateRecord { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_AREA_STATE.UNLOCKED });
			u.Worlds.Add(new StateRecord { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_WORLD_STATE.UNLOCKED });
			u.Quests.Add(new QuestRecord { Id = 100, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED, SubQuestState = 1 });
			u.Quests.Add(new QuestRecord { Id = 102, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED });
			u.Quests.Single(q => q.Id == 104).ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED;
		});
		int lp = user.LP, money = user.GameMoney;
		Assert.True(QuestFlow.StartQuest(1, "はじめての採取(裏)", QuestFlow.OwnCandidateName, null, true), QuestFlow.Screen());
		Assert.True(QuestFlow.Sent<S_SEND_START_QUEST_DATA>(E_PROTO.START_QUEST, user).Single().IS_REVERSE);
		Assert.Equal(lp - 1 - CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.EX_REQUIRELP).intValue, QuestFlow.Server(user.LLID).LP);

		Assert.True(QuestFlow.PlayToTheGoal(user), QuestFlow.Phase() + " " + QuestFlow.Screen());
		Assert.True(Session.RunUntil(() => QuestFlow.Server(user.LLID).Exp > 0, 1500), QuestFlow.Screen());
		User after = QuestFlow.Server(user.LLID);
		// The server may still be opening the next quests (UnlockQuests) as the exp shows: the
		// clear rank is read once the list holds still.
		int clearRank = 0;
		Assert.True(Session.RunUntil(() => { try { clearRank = after.Quests.Single(q => q.Id == 100).ClearRank; return true; } catch (System.InvalidOperationException) { return false; } }, 300));
		Assert.Equal((int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED, clearRank);
		// Quest 100's 10 rank points and 100 reward money, at 200 percent.
		Assert.Equal(20, after.Exp);
		S_SEND_QUEST_CLEAR_DATA clear = QuestFlow.Sent<S_SEND_QUEST_CLEAR_DATA>(E_PROTO.QUEST_CLEAR, user).Single();
		Assert.True(clear.BOOTY_GAME_MONEY >= 200, clear.BOOTY_GAME_MONEY.ToString());
		Assert.Equal(money + clear.BOOTY_GAME_MONEY, after.GameMoney);
	}

	[Fact]
	public void TheResultShowsTheRewardsOffersTheAssistAFriendRequestAndReturnsToTheMenu() { Isolated.Run(TheResultShowsTheRewardsOffersTheAssistAFriendRequestAndReturnsToTheMenuBody); }

	static void TheResultShowsTheRewardsOffersTheAssistAFriendRequestAndReturnsToTheMenuBody()
	{
		User user = QuestFlow.ReturningPlayerWithAssist(out _);
		Assert.True(QuestFlow.StartQuest(1, "はじめての採取", QuestFlow.OwnCandidateName), QuestFlow.Screen());
		User assist = QuestFlow.OwnCandidate();
		Assert.True(QuestFlow.PlayToTheGoal(user), QuestFlow.Phase() + " " + QuestFlow.Screen());

		// The rewards: the quest, its money and rank points.
		Assert.True(Session.RunUntil(() => QuestFlow.Scene == "PostQuest" && Session.Shows("LblGetExpNum: 10"), 1500), QuestFlow.Screen());
		Assert.True(Session.Shows("LblQuestName: はじめての採取"), QuestFlow.Screen());
		Assert.True(Session.Shows("LblClearMoneyNum: 100"), QuestFlow.Screen());

		// Taps on the result go on through its windows (and the items got, when the way stopped on
		// a gather panel or a treasure box) to the friend request to the assist.
		string application = Panel + "FriendApplication(Clone)", items = Panel + "SelectItemBase(Clone)";
		Assert.True(Session.RunUntil(() =>
		{
			if (Player.Host.Find(application) != null) return true;
			if (!QuestFlow.TapItemGot()) Player.Host.Tap(Player.Host.Find(items) != null ? items + "/MenuButton(Clone)" : Panel + "PostQuest(Clone)");
			Player.Host.Frames(20);
			return false;
		}, 600), QuestFlow.Screen());
		Assert.True(Session.Shows("FriendApplication(Clone)/LblName: " + QuestFlow.OwnCandidateName), QuestFlow.Screen());
		Assert.Empty(QuestFlow.Sent<JSONPack>(E_PROTO.FRIEND_COMMAND, user));
		int checks = QuestFlow.Sent<JSONPack>(E_PROTO.CHECK_EVENTREQUEST, user).Count;
		QuestFlow.TapWhenSettled(application + "/SprBtnYes");

		Assert.True(Session.RunUntil(() => QuestFlow.Scene == "MMMainScene", 1500), QuestFlow.Screen());
		S_SEND_FRIEND_COMMAND_DATA request = QuestFlow.Sent<S_SEND_FRIEND_COMMAND_DATA>(E_PROTO.FRIEND_COMMAND, user).Single();
		Assert.Equal((byte)DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REQUEST, request.COMMAND);
		Assert.Equal(assist.FriendId, request.FRIEND_ID);
		Assert.Equal(FriendLink.Requested, QuestFlow.Server(user.LLID).LinkTo(assist.FriendId).State);
		Assert.Equal(checks + 1, QuestFlow.Sent<JSONPack>(E_PROTO.CHECK_EVENTREQUEST, user).Count);
		// The request is kept on a copy in the friend list; the assist's own record stays as it was.
		Assert.True(CValiableDataMgr.FRIEND.LIST.Last().GetState(CFriendData.E_STATUS_FLAG.REQUEST));
		Assert.False(CGameData.GetAssistFriendData().GetState(CFriendData.E_STATUS_FLAG.REQUEST));
	}

	[Fact]
	public void AHuntPlayedToItsClearReachesTheRankingAndHistory() { Isolated.Run(AHuntPlayedToItsClearReachesTheRankingAndHistoryBody); }

	static void AHuntPlayedToItsClearReachesTheRankingAndHistoryBody()
	{
		User user = QuestFlow.ReturningPlayer(u =>
		{
			u.Characters.Add(new Character { Id = 2 });
			u.Parties[0].Characters = new[] { 1, 0, 2 };
			Users.Open().Add("ライバル", System.DateTime.Now).HuntPoint = 300;
		});
		const string list = Panel + "ListRootV_Panel(Clone)/";
		const string info = list + "SubjugateRequestInfo(Clone)/";
		int lp = user.LP;

		// The main menu's hunt banner opens the town's hunt request list; 近くの森 (quest 101, a
		// defeat-a-monster quest), an assist and the start send HUNT_START.
		QuestFlow.TapWhenSettled(Panel + "ListRootH_Panel(Clone)/DragPanel/StlButton(Clone)#3");
		Assert.True(Session.RunUntil(() => Session.Shows("SubjugateRequestListItem(Clone)/LblQuestName: 近くの森"), 600), QuestFlow.Screen());
		QuestFlow.TapWhenSettled(list + "DragPanel/SubjugateRequestListItem(Clone)");
		Assert.True(Session.RunUntil(() => Session.Shows("LblUserName: ライバル"), 600), QuestFlow.Screen());
		QuestFlow.TapWhenSettled(QuestFlow.AssistItem);
		// The start confirmation shows the party's third member (in its own slot) and the assist.
		string member = Panel + "ListRootH_Panel(Clone)/DragPanel/StartConfirmParty(Clone)/StlMem";
		Assert.True(Session.RunUntil(() => Player.Host.Find(member + 3) != null, 600), QuestFlow.Screen());
		Assert.NotNull(Player.Host.Find(member + 2));
		QuestFlow.TapWhenSettled(QuestFlow.StartButton);
		Assert.True(Session.RunUntil(() => QuestFlow.Scene == "Quest" && QuestFlow.Quest() != null, 1500), QuestFlow.Screen());
		Assert.Single(QuestFlow.Sent<JSONPack>(E_PROTO.HUNT_START, user));
		// The hunt's LP (its cost, 10) are spent on the server, and the client takes them from the reply.
		Assert.Equal(lp - 10, QuestFlow.Server(user.LLID).LP);
		Assert.Equal(CGameData.GetPlayerData().GetLP(), QuestFlow.Server(user.LLID).LP);

		// Beating the monster clears the hunt; its points (the hunt's standard 100 for its one
		// monster) reach the record, and taps on the result, which shows them (and the items got, when
		// the way stopped on a gather panel or a treasure box, or a treasure held one), and いいえ to
		// the friend request to the assist (a stranger: no request) lead back to the list.
		Assert.True(QuestFlow.PlayToTheGoal(user, QuestFlow.AlongRightSide), QuestFlow.Phase() + " " + QuestFlow.Screen());
		Assert.True(Session.RunUntil(() => QuestFlow.Server(user.LLID).HuntPoint == 100), QuestFlow.Screen());
		string shown = null;
		bool declined = false;
		Assert.True(Session.RunUntil(() =>
		{
			shown = shown ?? TownSession.Label("SubjugatePoint(Clone)/LblGetSubjugatePointNum");
			foreach (string part in new[] { "SubjugatePoint(Clone)", "SelectItemBase(Clone)/MenuButton(Clone)", "PostQuest(Clone)", "FriendApplication(Clone)/SprBtnNo", "MsgDialog_Panel(Clone)/Window/DialogButton(Clone)" })
				if (!QuestFlow.TapItemGot() && Player.Host.Find(Panel + part) != null) declined |= Player.Host.Tap(Panel + part) && part.EndsWith("No");
			Player.Host.Frames(20);
			return Session.Shows(info + "LblPoint: 100");
		}, 600), QuestFlow.Screen());
		Assert.Equal("100pt", shown);
		Assert.True(declined);
		Assert.Empty(QuestFlow.Sent<JSONPack>(E_PROTO.FRIEND_COMMAND, user));

		// The ranking: HUNT_RANKING's players by hunt points, the player second.
		QuestFlow.TapWhenSettled(info + "MenuButton(Clone)#1");
		Assert.True(Session.RunUntil(() => Session.Shows("RankingListItemNew(Clone)#1/SprBase/LblUserName: クエスター"), 600), QuestFlow.Screen());
		Assert.Single(QuestFlow.Sent<JSONPack>(E_PROTO.HUNT_RANKING, user));
		Assert.True(Session.Shows("RankingListItemNew(Clone)#1/SprBase/RequestPoint/LblRequestPoint: 100"), QuestFlow.Screen());
		Assert.True(Session.Shows("RankingListItemNew(Clone)/SprBase/LblUserName: ライバル"), QuestFlow.Screen());
		Assert.True(Session.Shows(info + "LblRank: 2"), QuestFlow.Screen());

		// The history: HUNT_HISTORY's hunts of the player.
		QuestFlow.TapWhenSettled(Panel + "MainHeader(Clone)/BtnLeft");
		QuestFlow.TapWhenSettled(info + "MenuButton(Clone)#2");
		Assert.True(Session.RunUntil(() => Session.Shows("SubjagateRequestHistoryItem(Clone)/SprBase/LblQuestName: [491B00]森のぷに退治"), 600), QuestFlow.Screen());
		Assert.Single(QuestFlow.Sent<JSONPack>(E_PROTO.HUNT_HISTORY, user));
		Assert.True(Session.Shows("LblSubjagateRequestPoint: [491B00]100"), QuestFlow.Screen());
	}
}
