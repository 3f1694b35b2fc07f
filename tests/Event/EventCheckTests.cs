using EVENT;
using UnityEngine;
using Xunit;

// Job 2: the trigger rules of CEventCheck / CEventManager over the event tables the server serves:
// which event is due at which step (the opening first, the plain event once the opening was
// seen), a seen event is not offered again, an event whose condition fails is not due, an event
// ID the tables lack is no valid event, and only events marked for the gallery count there.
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

		Assert.True(manager.IsValidEventID(EventFlow.Plain));
		Assert.False(manager.IsValidEventID(EventFlow.Plain + 1));
		Assert.False(manager.IsValidEventID(-1));
		Assert.True(manager.IsValidGallery(EventFlow.Plain));
		Assert.False(manager.IsValidGallery(EventFlow.Opening));
	}
}
