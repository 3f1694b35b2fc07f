using GameServer;
using Xunit;

// Job 4: the event galleries. "EventStillGallery" lists the stills of the events the player has
// seen and shows one; "EventGallery" lists the events seen and plays one again.
public class EventGalleryTests
{
	const string List = "ListRootV_Panel(Clone)/DragPanel/";

	static readonly int[] Seen = { EventBundles.OpeningEventID, EventBundles.PlainEventID };

	[Fact]
	public void TheStillGalleryShowsTheStillsOfTheEventsSeen()
	{
		GalleryFlow.LogIn(new int[0], null, Seen);
		GalleryFlow.Open("EventStillGallery");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "イラスト"), NetFlow.Screen());
		Assert.Equal("はじめての依頼", GalleryFlow.Label(List + "EventGalleryList(Clone)/Label"));
		Assert.Equal("1", GalleryFlow.Label("EventGallerySelect(Clone)/Num/Numer"));
		Assert.Equal("1", GalleryFlow.Label("EventGallerySelect(Clone)/Num/Denom"));

		// The row opens its still over the list (the header hidden); a touch closes it.
		GalleryFlow.Tap(List + "EventGalleryList(Clone)");
		Assert.True(Session.RunUntil(() => GalleryFlow.Shown("EventStillGallery(Clone)/EventStill")), NetFlow.Screen());
		Assert.False(GalleryFlow.Shown("MainHeader(Clone)"));
		Player.Host.Touch();
		Assert.True(Session.RunUntil(() => !GalleryFlow.Shown("EventStillGallery(Clone)")), NetFlow.Screen());
		Assert.Equal("イラスト", GalleryFlow.Label("MainHeader(Clone)/LblCaption"));
	}
}
