using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 1: a story event that CEventManager finds due at the game's start plays in the "Event"
// scene: its lines one after another on touches, the character sliding in and out, a choice that
// branches the script; at its end UPDATE_EVENT reaches the server with the event and its end
// processes, and the game goes on to the main menu. The opening's way through "Monologue" into
// the event it reserves (its loading showing a tip) and the quest that event starts (ordered by QUEST_FIX alone), played once
// only: the next log-in plays neither again. The tutorial's end, played at the clear of the quest
// that opens the town: the tutorial count at its end and the login bonus.
public class StoryEventTests
{
	[Fact]
	public void TheDueEventPlaysBranchesOnTheChoiceAndReportsItsProcesses() { Isolated.Run(TheDueEventPlaysBranchesOnTheChoiceAndReportsItsProcessesBody); }

	static void TheDueEventPlaysBranchesOnTheChoiceAndReportsItsProcessesBody()
	{
		User user = EventFlow.SignedIn(EventFlow.Opening);
		EventFlow.OpenAtTheGamesStart();

		Assert.True(Session.RunUntil(() => EventFlow.Text(EventFlow.Line) == "おはよう！　今日からアトリエを開くよ。", 120), EventFlow.Screen());
		Assert.True(EventFlow.Shown(EventFlow.Character));
		Assert.True(EventFlow.TouchUntil(EventFlow.Line, "最初の依頼、どれにしようかな？"), EventFlow.Screen());
		Player.Host.Touch();
		Assert.Equal("材料を集める", EventFlow.Text(EventFlow.Choice + "1/Label"));

		Assert.True(Session.RunUntil(() => !CFade.Instance.IsFade(), 60));
		Assert.True(Player.Host.Tap(EventFlow.Choice + "1"));
		Assert.Equal("まずは材料集めだね。外へ出かけよう。", EventFlow.Text(EventFlow.Line));
		Assert.False(EventFlow.Shown(EventFlow.Choice + "0"));
		Assert.True(EventFlow.TouchUntil(EventFlow.Line, "それじゃあ、行ってきます！"), EventFlow.Screen());
		Assert.True(EventFlow.TouchUntil(EventFlow.SystemLine, "依頼に挑戦できるようになりました。"), EventFlow.Screen());
		Assert.False(EventFlow.Shown(EventFlow.Character));
		Assert.Null(EventFlow.LastUpdateEvent());

		Assert.True(Session.RunUntil(() => { Player.Host.Touch(); return Application.loadedLevelName == "MMMainScene"; }, 120), EventFlow.Screen());
		S_SEND_UPDATE_EVENT_DATA sent = EventFlow.LastUpdateEvent();
		Assert.Equal(EventFlow.Plain, sent.EVENT_PROCESS_EVENT_ID);
		Assert.Equal(new byte[] { (byte)EVENT.PROCESS_ID.FLAG_ON, (byte)EVENT.PROCESS_ID.FLAG_ON, (byte)EVENT.PROCESS_ID.MONEY_GET, 0 }, sent.EVENT_PROCESS_PROCESS_ID);
		Assert.Equal(new[] { EventFlow.Plain, EventFlow.Opening, EventBundles.PlainEventMoney, 0 }, sent.EVENT_PROCESS_PARAM_0);
		Assert.True(EventFlow.HasFlag(user, EventFlow.Plain));
		Assert.True(CGameData.GetEventData().GetFlag(EventFlow.Plain));
	}

	[Fact]
	public void TheOpeningGoesThroughTheMonologueIntoTheEventItReserves() { Isolated.Run(TheOpeningGoesThroughTheMonologueIntoTheEventItReservesBody); }

	static void TheOpeningGoesThroughTheMonologueIntoTheEventItReservesBody()
	{
		// A player signed in before, with the tutorial ahead: the game's start (the title, the log-in,
		// the notices) reaches the opening.
		User user = TownSession.NewPlayer(u => u.EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID] = 0);
		int lp = user.LP;
		Assert.True(NetFlow.TapTitleUntil(() => NetFlow.Scene == "LoginBonus"), NetFlow.Screen());
		CMainMenuManager.Instance.StartMainMenuTitle();
		Assert.True(Session.RunUntil(() => Application.loadedLevelName == "Monologue", 300), EventFlow.Screen());
		Assert.True(Session.RunUntil(() => EventFlow.Shown(EventFlow.Skip), 300), EventFlow.Screen());
		Player.Host.Tap(EventFlow.Skip);
		// The scene change's loading shows a tip, one of the tutorial's (SYSTEM_TIPS_000 to _007).
		string[] tips = Enumerable.Range(0, 8).Select(i => "Loading/Tips/LblExp: " + CMessageManager.GetMessage(MSG_ID.SYSTEM_TIPS_000 + i)).ToArray();
		Assert.True(Session.RunUntil(() => Session.Labels().Any(l => tips.Any(l.EndsWith)), 60), EventFlow.Screen());

		Assert.True(Session.RunUntil(() => EventFlow.Text(EventFlow.Line) == "おはよう！　今日からアトリエを開くよ。", 300), EventFlow.Screen());
		Assert.Equal("Event", Application.loadedLevelName);
		Assert.True(CGameData.GetEventData().GetFlag(EventFlow.Opening));
		Assert.Equal(NEXT_SCENE.QUEST, CEventScene.NextScene);

		// The event played to its end leaves the opening's flag on the server too.
		Assert.True(Session.RunUntil(() =>
		{
			Player.Host.Touch();
			if (EventFlow.Shown(EventFlow.Choice + "0")) Player.Host.Tap(EventFlow.Choice + "0");
			return EventFlow.LastUpdateEvent() != null;
		}, 300), EventFlow.Screen());

		// The event's quest, はじめての採取 (the new game's quest 100), is ordered by QUEST_FIX alone: the
		// server starts it (no LP in the tutorial), and its clear is taken and shown.
		Assert.True(Session.RunUntil(() => QuestFlow.Scene == "Quest" && QuestFlow.Quest() != null, 1500), EventFlow.Screen());
		Assert.Empty(QuestFlow.Sent<JSONPack>(E_PROTO.START_QUEST, user));
		Assert.Single(QuestFlow.Sent<JSONPack>(E_PROTO.QUEST_FIX, user));
		Assert.True(QuestFlow.PlayToTheGoal(user), QuestFlow.Phase() + " " + QuestFlow.Screen());
		Assert.True(Session.RunUntil(() => Session.Shows("LblQuestName: はじめての採取"), 1500), QuestFlow.Screen());
		User cleared = QuestFlow.Server(user.LLID);
		Assert.Equal((int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED, cleared.Quests.Single(q => q.Id == 100).ClearRank);
		Assert.Equal(lp, cleared.LP);
		int money = cleared.GameMoney;

		// At the next log-in (the tutorial done) the game's start plays neither the opening nor the
		// event again.
		Users.Open().Find(user.LLID).EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID] = (int)DefsConst.TUTORIAL_END_VALUE;
		Users.Open().Save();
		PlayerPrefsManager.SetPPInt("USER_POLICY", 1);
		NetFlow.SignedIn(user.LLID);
		CEventScene.Clear();	// as a new start finds it (the reservation above was the last)
		Session.Start(Player.Host.FirstScene, Application.DataFolder);
		Assert.True(NetFlow.TapTitleUntil(() => NetFlow.Scene == "LoginBonus"), NetFlow.Screen());
		CMainMenuManager.Instance.StartMainMenuTitle();
		Assert.DoesNotContain("Monologue", TownSession.RunToScene("MMMainScene"));
		Assert.Equal(money, Users.Open().Find(user.LLID).GameMoney);
	}

	[Fact]
	public void TheTutorialsEndPlaysAtTheClearThatOpensTheTownAndLeadsToTheLoginBonus() { Isolated.Run(TheTutorialsEndPlaysAtTheClearThatOpensTheTownAndLeadsToTheLoginBonusBody); }

	static void TheTutorialsEndPlaysAtTheClearThatOpensTheTownAndLeadsToTheLoginBonusBody()
	{
		User user = QuestFlow.ReturningPlayer(u =>
		{
			u.EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID] = 0;
			u.LastBonusDay = string.Empty;
			u.ProgressStarted = true;
			u.Areas.Add(new StateRecord { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_AREA_STATE.UNLOCKED });
			u.Worlds.Add(new StateRecord { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_WORLD_STATE.UNLOCKED });
			foreach (int id in new[] { 100, 102 }) u.Quests.Add(new QuestRecord { Id = id, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED });
			u.Quests.Add(new QuestRecord { Id = EventBundles.TutorialLastQuestID, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED });
		});
		int presents = user.Presents.Count;
		Assert.True(QuestFlow.StartQuest(1, "助っ人と行こう"), QuestFlow.Screen());
		Assert.True(QuestFlow.PlayToTheGoal(user), QuestFlow.Phase() + " " + QuestFlow.Screen());

		// Taps through the result lead to the event scene of the quest's clear: the tutorial's end.
		const string panel = "UI Root (2D)/Camera/Anchor/Panel/";
		Assert.True(Session.RunUntil(() =>
		{
			if (!QuestFlow.TapItemGot()) Player.Host.Tap(Player.Host.Find(panel + "SelectItemBase(Clone)") != null ? panel + "SelectItemBase(Clone)/MenuButton(Clone)" : panel + "PostQuest(Clone)");
			Player.Host.Frames(20);
			return EventFlow.Text(EventFlow.Line) == "街のみんなにも、アトリエのことが知られてきたみたい。";
		}, 600), EventFlow.Screen());
		Assert.True(Session.RunUntil(() => { Player.Host.Touch(); return QuestFlow.Scene == "LoginBonus"; }, 300), EventFlow.Screen());

		// Its end processes ran on the server: the tutorial count at its end, flags 21 (requests) and 54
		// (the town's menu); the login bonus the tutorial held back is given.
		Assert.Equal(EventBundles.TutorialEndEventID, EventFlow.LastUpdateEvent().EVENT_PROCESS_EVENT_ID);
		User after = QuestFlow.Server(user.LLID);
		Assert.Equal((int)DefsConst.TUTORIAL_END_VALUE, after.EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID]);
		Assert.True(new[] { EventBundles.TutorialEndEventID, EventBundles.RequestsFlag, EventBundles.TownMenuFlag }.All(f => EventFlow.HasFlag(user, f)));
		Assert.Equal((int)DefsConst.TUTORIAL_END_VALUE, CGameData.GetEventData().GetValue(DefsConst.EVENT_VALUE_TUTORIAL_ID));
		Assert.True(Session.RunUntil(() => { Player.Host.Touch(); return Session.Shows("LabelTitle: ログインボーナス1日目"); }, 600), EventFlow.Screen());
		Assert.Equal(presents + 1, QuestFlow.Server(user.LLID).Presents.Count);
	}
}
