using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 1: a story event that CEventManager finds due at the game's start plays in the "Event"
// scene: its lines one after another on touches, the character sliding in and out, a choice that
// branches the script; at its end UPDATE_EVENT reaches the server with the event and its end
// processes, and the game goes on to the main menu. The opening's way through "Monologue" into
// the event it reserves, played once only: the next log-in plays neither again.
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
		User user = EventFlow.SignedIn();
		EventFlow.OpenAtTheGamesStart();

		Assert.True(Session.RunUntil(() => Application.loadedLevelName == "Monologue", 30), EventFlow.Screen());
		Assert.True(Session.RunUntil(() => EventFlow.Shown(EventFlow.Skip), 300), EventFlow.Screen());
		Player.Host.Tap(EventFlow.Skip);

		Assert.True(Session.RunUntil(() => EventFlow.Text(EventFlow.Line) == "おはよう！　今日からアトリエを開くよ。", 300), EventFlow.Screen());
		Assert.Equal("Event", Application.loadedLevelName);
		Assert.True(CGameData.GetEventData().GetFlag(EventFlow.Opening));
		Assert.Equal(NEXT_SCENE.QUEST, CEventScene.NextScene);

		// The event played to its end leaves the opening's flag on the server too: at the next log-in
		// (the tutorial done) the game's start plays neither the opening nor the event again.
		Assert.True(Session.RunUntil(() =>
		{
			Player.Host.Touch();
			if (EventFlow.Shown(EventFlow.Choice + "0")) Player.Host.Tap(EventFlow.Choice + "0");
			return EventFlow.LastUpdateEvent() != null;
		}, 300), EventFlow.Screen());
		Users.Open().Find(user.LLID).EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID] = (int)DefsConst.TUTORIAL_END_VALUE;
		Users.Open().Save();
		PlayerPrefsManager.SetPPInt("USER_POLICY", 1);
		NetFlow.SignedIn(user.LLID);
		CEventScene.Clear();	// as a new start finds it (the reservation above was the last)
		Session.Start(Player.Host.FirstScene, Application.DataFolder);
		Assert.True(NetFlow.TapTitleUntil(() => NetFlow.Scene == "LoginBonus"), NetFlow.Screen());
		CMainMenuManager.Instance.StartMainMenuTitle();
		Assert.DoesNotContain("Monologue", TownSession.RunToScene("MMMainScene"));
		Assert.Equal(1000 + EventBundles.PlainEventMoney, Users.Open().Find(user.LLID).GameMoney);
	}
}
