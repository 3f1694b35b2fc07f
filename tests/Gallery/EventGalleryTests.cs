using GameServer;
using Xunit;

// Job 4: the event galleries. "EventGallery" lists the events seen by story and episode and plays
// one again in place, in the event scene's own window (a replay runs none of the event's end
// processes: nothing goes to the server); "EventStillGallery" lists the stills of the events seen
// and shows one.
public class EventGalleryTests
{
	const string List = "ListRootV_Panel(Clone)/DragPanel/";

	[Fact] public void TheEventGalleryReplaysAnEventSeenAndTheStillGalleryShowsItsStill() { Isolated.Run(TheEventGalleryReplaysAnEventSeenAndTheStillGalleryShowsItsStillBody); }
	static void TheEventGalleryReplaysAnEventSeenAndTheStillGalleryShowsItsStillBody()
	{
		GalleryFlow.LogIn(new int[0], null, new[] { EventBundles.OpeningEventID, EventBundles.PlainEventID });
		GalleryFlow.Open("EventGallery");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "イベント"), NetFlow.Screen());
		// The main story (its one event seen), its first episode, the event.
		Assert.Equal("1", GalleryFlow.Label(List + "GalleryCommand(Clone)/Complete/LblMyCount"));
		GalleryFlow.Tap(List + "GalleryCommand(Clone)/Button");
		Assert.Equal("第1話", GalleryFlow.Label(List + "GalleryCommand(Clone)/Button/LblTitle"));
		GalleryFlow.Tap(List + "GalleryCommand(Clone)/Button");
		Assert.Equal("はじめての依頼", GalleryFlow.Label(List + "EventGalleryList(Clone)/Label"));

		int sent = Server.Requests(E_PROTO.UPDATE_EVENT).Count;
		GalleryFlow.Tap(List + "EventGalleryList(Clone)");
		Assert.True(EventFlow.TouchUntil(EventFlow.Line, "最初の依頼、どれにしようかな？"), EventFlow.Screen());
		Player.Host.Touch();
		Assert.True(Player.Host.Tap(EventFlow.Choice + "1"));
		Assert.True(EventFlow.TouchUntil(EventFlow.SystemLine, "依頼に挑戦できるようになりました。"), EventFlow.Screen());
		Assert.True(Session.RunUntil(() => { Player.Host.Touch(); return GalleryFlow.Shown(List + "EventGalleryList(Clone)"); }, 300), NetFlow.Screen());
		Assert.Equal("第1話", GalleryFlow.Label("MainHeader(Clone)/LblCaption"));
		Assert.Equal(sent, Server.Requests(E_PROTO.UPDATE_EVENT).Count);

		// The still gallery: the event's still, opened over the list (the header hidden); a touch
		// closes it.
		GalleryFlow.Open("EventStillGallery");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "イラスト"), NetFlow.Screen());
		Assert.Equal("はじめての依頼", GalleryFlow.Label(List + "EventGalleryList(Clone)/Label"));
		Assert.Equal("1", GalleryFlow.Label("EventGallerySelect(Clone)/Num/Numer"));
		GalleryFlow.Tap(List + "EventGalleryList(Clone)");
		Assert.True(Session.RunUntil(() => GalleryFlow.Shown("EventStillGallery(Clone)/EventStill")), NetFlow.Screen());
		Assert.False(GalleryFlow.Shown("MainHeader(Clone)"));
		Player.Host.Touch();
		Assert.True(Session.RunUntil(() => !GalleryFlow.Shown("EventStillGallery(Clone)")), NetFlow.Screen());
	}
}
