using EVENT;
using UnityEngine;
using Xunit;

// Job 2: the trigger rules of CEventCheck / CEventManager over the event tables the server serves:
// which event is due at which step (the opening first, the plain event once the opening was
// seen; the tutorial's end at a quest's clear, and at the game's start, once quest 103 is cleared
// while the tutorial runs), a seen event is not offered again, an event whose condition fails is
// not due, an event ID the tables lack is no valid event, and only events marked for the gallery
// count there.
public class EventCheckTests
{
	[Fact]
	public void TheDueEventFollowsTheStepsAndASeenEventIsNotOfferedAgain() { Isolated.Run(TheDueEventFollowsTheStepsAndASeenEventIsNotOfferedAgainBody); }

	static void TheDueEventFollowsTheStepsAndASeenEventIsNotOfferedAgainBody()
	{
		EventFlow.SignedIn();
		CEventScene.Clear();
		Engine.LoadSceneNow("Event");
		var manager = new CEventManager();
		manager.Init();

		Assert.Equal(EventFlow.Opening, manager.Check(TRIGGER_TYPE.OPENING));
		Assert.False(manager.Check(EventFlow.Plain));
		Assert.Equal(-1, manager.Check(TRIGGER_TYPE.MAIN_MENU));

		CGameData.GetEventData().SetFlag(EventFlow.Opening, true);
		Assert.Equal(EventFlow.Plain, manager.Check(TRIGGER_TYPE.OPENING));
		Assert.True(manager.Check(EventFlow.Plain));
		Assert.False(manager.Check(EventFlow.Opening));

		CGameData.GetEventData().SetFlag(EventFlow.Plain, true);
		Assert.Equal(-1, manager.Check(TRIGGER_TYPE.OPENING));
		Assert.False(manager.Check(EventFlow.Plain));

		int end = GameServer.EventBundles.TutorialEndEventID;
		Assert.Equal(-1, manager.Check(TRIGGER_TYPE.QUEST_CLEAR));
		CGameData.GetQuestData(GameServer.EventBundles.TutorialLastQuestID).SetClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED);
		Assert.Equal(end, manager.Check(TRIGGER_TYPE.QUEST_CLEAR));
		Assert.Equal(end, manager.Check(TRIGGER_TYPE.OPENING));
		CGameData.GetEventData().SetValue(DefsConst.EVENT_VALUE_TUTORIAL_ID, (int)DefsConst.TUTORIAL_END_VALUE);
		Assert.Equal(-1, manager.Check(TRIGGER_TYPE.QUEST_CLEAR));
		Assert.Equal(-1, manager.Check(TRIGGER_TYPE.OPENING));

		Assert.True(manager.IsValidEventID(EventFlow.Plain));
		Assert.False(manager.IsValidEventID(EventFlow.Plain + 1));
		Assert.False(manager.IsValidEventID(-1));
		Assert.True(manager.IsValidGallery(EventFlow.Plain));
		Assert.False(manager.IsValidGallery(EventFlow.Opening));
	}
}
