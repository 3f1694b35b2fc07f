using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The rules the quest jobs rest on: where a move card can take the player on the map, how a
// battle's damage comes out, giving a quest up, and the quest list's refusal of a quest that is
// not open or costs more LP than the player has (the server's, of such a hunt), LP coming back with time,
// the store's boosts at a quest's start and clear.
public class QuestRuleTests
{
	static string Ends(IEnumerable<CQuestPath> paths)
	{
		return string.Join(" ", paths.Select(p => p.GetLocation(p.GetLength() - 1)).Select(l => l.x + "," + l.y).OrderBy(s => s));
	}

	static User StartedQuest()
	{
		User user = QuestFlow.ReturningPlayer();
		Assert.True(QuestFlow.StartQuest(1, "はじめての採取"), QuestFlow.Screen());
		Assert.True(QuestFlow.WaitTurn(), QuestFlow.Phase());
		return user;
	}

	/// <summary>Data's map 1 is a ring: the start (2,2), the goal (8,8) opposite, the quest's
	/// monster at (8,5) on the right side.</summary>
	[Fact]
	public void AMoveGoesExactlyItsPowerWithoutTurningBackAndStopsAtAMonsterOrTheGoal() { Isolated.Run(AMoveGoesExactlyItsPowerWithoutTurningBackAndStopsAtAMonsterOrTheGoalBody); }

	static void AMoveGoesExactlyItsPowerWithoutTurningBackAndStopsAtAMonsterOrTheGoalBody()
	{
		StartedQuest();
		CQuest quest = QuestFlow.Quest();

		Assert.Equal("2,5 5,2", Ends(quest.SearchPath(new SVectorI2(2, 2), DIRECTION.DIRECTION_NONE, 3)));
		Assert.Equal("3,2 8,5", Ends(quest.SearchPath(new SVectorI2(8, 2), DIRECTION.DIRECTION_NONE, 5)));
		Assert.Equal("2,5 8,8", Ends(quest.SearchPath(new SVectorI2(5, 8), DIRECTION.DIRECTION_NONE, 6)));
		// The power is held to 1..6.
		Assert.Equal("2,3 3,2", Ends(quest.SearchPath(new SVectorI2(2, 2), DIRECTION.DIRECTION_NONE, 0)));
	}

	[Fact]
	public void DamageIsAttackLessDefenseAtLeastOneRaisedByACriticalHalvedByAGuardAndNoneWhenEvaded() { Isolated.Run(DamageIsAttackLessDefenseAtLeastOneRaisedByACriticalHalvedByAGuardAndNoneWhenEvadedBody); }

	static void DamageIsAttackLessDefenseAtLeastOneRaisedByACriticalHalvedByAGuardAndNoneWhenEvadedBody()
	{
		StartedQuest();
		CQuestCreature player = QuestFlow.QuestPlayer();
		CQuestCreature monster = QuestFlow.Field<List<CQuestMonster>>(QuestFlow.Quest(), "listMonster").Single();
		var info = new CBattleInfo();

		info.Initialize(player, monster, false, false, false, false, false);
		Assert.Equal(0, info.GetSuperiority());
		int plain = Mathf.Max(1, info.GetAttack() - info.GetDefense());
		Assert.Equal(plain, CQuest.CalculateDamage(info));

		info.Initialize(player, monster, true, false, false, false, false);
		Assert.Equal(Mathf.Max(1, plain * 3 / 2), CQuest.CalculateDamage(info));

		// A guarded hit is never critical.
		info.Initialize(player, monster, true, true, false, false, false);
		Assert.Equal(Mathf.Max(1, plain / 2), CQuest.CalculateDamage(info));

		info.Initialize(player, monster, true, false, false, true, false);
		Assert.Equal(0, CQuest.CalculateDamage(info));

		// The monster's blow on the player: its attack against the player's defense, at least one.
		info.Initialize(monster, player, false, false, false, false, false);
		Assert.Equal(Mathf.Max(1, info.GetAttack() - info.GetDefense()), CQuest.CalculateDamage(info));
	}

	[Fact]
	public void GivingUpFromTheMenuEndsTheQuestWithAnInterrupt() { Isolated.Run(GivingUpFromTheMenuEndsTheQuestWithAnInterruptBody); }

	static void GivingUpFromTheMenuEndsTheQuestWithAnInterruptBody()
	{
		User user = StartedQuest();

		Tap(CUIQuestCommand.USER_ID.SELECT_MAIN_TOP + (int)CUIQuestCommand.MAIN_COMMAND.MENU);
		Tap(CUIQuestCommand.USER_ID.SELECT_MENU_TOP + (int)CUIQuestCommand.MENU_COMMAND.GIVE_UP);

		Assert.True(Session.RunUntil(() => QuestFlow.Sent<JSONPack>(E_PROTO.QUEST_INTERRUPT, user).Count == 1), QuestFlow.Phase() + " " + QuestFlow.Screen());
		Assert.Empty(QuestFlow.Sent<JSONPack>(E_PROTO.QUEST_CLEAR, user));
		// The result screen syncs the player and goes back to the main menu; the quest stays
		// uncleared on both sides.
		Assert.True(Session.RunUntil(() => QuestFlow.Scene == "MMMainScene", 1500), QuestFlow.Screen());
		Assert.Equal(2, QuestFlow.Sent<JSONPack>(E_PROTO.SYNC_PLAYER, user).Count);
		User after = QuestFlow.Server(user.LLID);
		Assert.Equal(0, after.PlayingQuestId);
		Assert.Equal((int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNCLEARED, after.Quests.Single(q => q.Id == 100).ClearRank);
		Assert.Equal(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNCLEARED, CGameData.GetQuestData(100).GetClearRank());
	}

	/// <summary>Taps the quest command's button that sends that id.</summary>
	static void Tap(CUIQuestCommand.USER_ID id)
	{
		GameObject button = null;
		Assert.True(Session.RunUntil(() => (button = Object.FindObjectsOfType<CUIButtonClickAnimation>()
			.Where(b => b.gameObject.activeInHierarchy && b.onClick != null && b.onClick.uiPartsId == CUIManager.UI_PARTS_ID.QUEST_ROOT && b.onClick.userId == (int)id)
			.Select(b => b.gameObject).FirstOrDefault()) != null), id.ToString());
		Player.Host.Frames(10);
		UICamera.Tap(button);
		Player.Host.Frames(30);
	}

	[Fact]
	public void TheQuestListStartsNeitherALockedQuestNorOneThatCostsMoreLPThanThePlayerHas() { Isolated.Run(TheQuestListStartsNeitherALockedQuestNorOneThatCostsMoreLPThanThePlayerHasBody); }

	static void TheQuestListStartsNeitherALockedQuestNorOneThatCostsMoreLPThanThePlayerHasBody()
	{
		User user = QuestFlow.ReturningPlayer(u => u.LP = 0);
		CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_QUEST);
		Assert.True(Session.RunUntil(() => QuestFlow.QuestSceneState() == (int)CMMQuestScene.STATE.SEL_AREA && CMMQuestScene.ctrlMap.dictCtrlEpiBtns.ContainsKey(1)), QuestFlow.Screen());
		Player.Host.Frames(30);
		UICamera.Tap(CMMQuestScene.ctrlMap.dictCtrlEpiBtns[1].transform.Find("Normal/Btn").gameObject);
		Assert.True(Session.RunUntil(() => QuestFlow.QuestSceneState() == (int)CMMQuestScene.STATE.QUEST_LIST && Session.Shows("ぷにの通り道")), QuestFlow.Screen());
		Player.Host.Frames(30);
		Assert.Equal(0, CGameData.GetPlayerData().GetLP());

		// Quest 102 opens only once 100 is cleared.
		UICamera.Tap(Item("ぷにの通り道"));
		Player.Host.Frames(60);
		Assert.Equal((int)CMMQuestScene.STATE.QUEST_LIST, QuestFlow.QuestSceneState());

		// Quest 100 is open but costs 1 LP: the list asks about recovering LP instead.
		UICamera.Tap(Item("はじめての採取"));
		Assert.True(Session.RunUntil(() => Player.Host.Find("UI Root (2D)/Camera/Anchor/Panel/MsgDialog_Panel(Clone)") != null, 120), QuestFlow.Screen());
		Assert.Equal((int)CMMQuestScene.STATE.QUEST_LIST, QuestFlow.QuestSceneState());
		Assert.Empty(QuestFlow.Sent<JSONPack>(E_PROTO.START_QUEST, user));
	}

	/// <summary>The town's hunt start asks nothing about LP: the server refuses a hunt that costs
	/// more than the player has (the hunt's cost, 10), spends none and plays none.</summary>
	[Fact]
	public void AHuntThatCostsMoreLPThanThePlayerHasIsRefused() { Isolated.Run(AHuntThatCostsMoreLPThanThePlayerHasIsRefusedBody); }

	static void AHuntThatCostsMoreLPThanThePlayerHasIsRefusedBody()
	{
		User user = QuestFlow.ReturningPlayer(u => u.LP = 9);
		const string panel = "UI Root (2D)/Camera/Anchor/Panel/";
		QuestFlow.TapWhenSettled(panel + "ListRootH_Panel(Clone)/DragPanel/StlButton(Clone)#3");
		QuestFlow.TapWhenSettled(panel + "ListRootV_Panel(Clone)/DragPanel/SubjugateRequestListItem(Clone)");
		Assert.True(Session.RunUntil(() => Session.Shows("LblUserName: " + QuestFlow.OwnCandidateName), 600), QuestFlow.Screen());
		QuestFlow.TapWhenSettled(QuestFlow.AssistItem);
		QuestFlow.TapWhenSettled(QuestFlow.StartButton);

		Assert.True(Session.RunUntil(() => Player.Host.Find(panel + "MsgDialog_Panel(Clone)") != null, 600), QuestFlow.Screen());
		Assert.Single(QuestFlow.Sent<JSONPack>(E_PROTO.HUNT_START, user));
		User after = QuestFlow.Server(user.LLID);
		Assert.Equal(9, after.LP);
		Assert.Equal(0, after.PlayingQuestId);
		Assert.NotEqual("Quest", QuestFlow.Scene);
	}

	/// <summary>LP come back on the server with the time since the last recovery (LP_RECOVER_TIME
	/// seconds a point): the replies bring them and the time counted, and a quest then starts.</summary>
	[Fact]
	public void LPComeBackWithTheTimeSinceTheLastRecoveryAndAQuestThenStarts() { Isolated.Run(LPComeBackWithTheTimeSinceTheLastRecoveryAndAQuestThenStartsBody); }

	static void LPComeBackWithTheTimeSinceTheLastRecoveryAndAQuestThenStartsBody()
	{
		const int waited = 360;
		User user = QuestFlow.ReturningPlayer(u =>
		{
			u.LP = 0;
			u.LPRecovered = GameServer.Session.Time(System.DateTime.Now.AddSeconds(-waited));
		});
		int interval = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LP_RECOVER_TIME).intValue;
		Assert.Equal(waited / interval, user.LP);
		Assert.Equal(user.LP, CGameData.GetPlayerData().GetLP());
		// The client's timer goes on from the time counted since (not from a full period).
		Assert.InRange(CGameData.GetPlayerData().GetLPRecoverTimer(), 0, interval - waited % interval + 10);

		Assert.True(QuestFlow.StartQuest(1, "はじめての採取"), QuestFlow.Screen());
		Assert.Equal(0, QuestFlow.Server(user.LLID).LP);
	}

	/// <summary>While the store's boosts work (their ends in the record), a start spends the saved LP
	/// but at least 1 (quest 100's 1 at 50 percent), and the clear's rank points rise by the EXP
	/// boost's percent (parameter 11, 200: quest 100's 10 become 20) on the result and in the record.</summary>
	[Fact]
	public void WhileTheBoostsWorkAStartSpendsAtLeastOneLPAndAClearGainsRaisedRankPoints() { Isolated.Run(WhileTheBoostsWorkAStartSpendsAtLeastOneLPAndAClearGainsRaisedRankPointsBody); }

	static void WhileTheBoostsWorkAStartSpendsAtLeastOneLPAndAClearGainsRaisedRankPointsBody()
	{
		User user = QuestFlow.ReturningPlayer(u => u.ExpBoostEnd = u.LPSavingEnd = GameServer.Session.Time(System.DateTime.Now.AddHours(1)));
		int lp = user.LP;
		Assert.True(QuestFlow.StartQuest(1, "はじめての採取"), QuestFlow.Screen());
		Assert.Equal(lp - 1, QuestFlow.Server(user.LLID).LP);

		Assert.True(QuestFlow.PlayToTheGoal(user), QuestFlow.Phase() + " " + QuestFlow.Screen());
		Assert.True(Session.RunUntil(() => QuestFlow.Scene == "PostQuest" && Session.Shows("LblGetExpNum: 20") && QuestFlow.Server(user.LLID).Exp == 20, 1500), QuestFlow.Screen());
	}

	static GameObject Item(string questName)
	{
		return Engine.AllGameObjects().First(g => g.activeInHierarchy && g.name == "QuestListItem(Clone)" && g.GetComponentsInChildren<UILabel>().Any(l => l.text == questName));
	}
}
