using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 and 2: the SDK's sample screens, opened from the Player's scene table. HelloMobageSample
// signs in and opens APISamples and AdSamples; each button's answer from the SDK stand-in shows as
// the sample's message (an OnGUI toast).
public class SdkSampleTests
{
	/// <summary>Signs in on the first screen and opens the named sample screen.</summary>
	static void Open(string screen)
	{
		Session.Start("HelloMobageSample");
		Assert.True(Session.RunUntil(() => Session.Shows("userId: 10000001"), 30), string.Join(" | ", Session.Labels()));
		Assert.True(Player.Host.Tap(screen));
		Player.Host.Frames(1);
		Assert.Equal(screen, Application.loadedLevelName);
	}

	/// <summary>Presses the sample's button and waits for a message that starts with the text.</summary>
	static string Press(string button, string message)
	{
		Assert.True(Player.Host.Tap(button), button + " not shown");
		string shown = null;
		Assert.True(Session.RunUntil(() => (shown = Session.Labels().LastOrDefault(l => l.StartsWith("[label] " + message))) != null, 10),
			button + ": " + string.Join(" | ", Session.Labels()));
		return shown.Substring("[label] ".Length);
	}

	[Fact]
	public void TheApiSamplesGetTheUserPostAScoreCheckTextAndLeaveTheDebitUnpaid() { Isolated.Run(TheApiSamplesBody); }

	static void TheApiSamplesBody()
	{
		Open("APISamples");
		Assert.Contains("userId:10000001", Press("GetCurrentUser", "getCurrentUser:"));
		Assert.Contains("(rank 1)", Press("UpdateScore", "updateCurrentUserScore onSuccess:"));
		Assert.Contains(": 0.2 (rank 1)", Press("GetScore", "getScore onSuccess:"));
		Player.Host.Type("1", "hello");
		Assert.Equal("'hello' valid:true", Press("CheckProfanity", "'hello'"));
		// The bank stand-in answers unpaid: the debit is cancelled and never opened or closed.
		Press("PurchaseItem", "createTransaction cancel");
		Assert.DoesNotContain(Session.Labels(), l => l.Contains("closeTransaction"));
		Assert.True(Player.Host.Tap("Back"));
		Player.Host.Frames(1);
		Assert.Equal("HelloMobageSample", Application.loadedLevelName);
	}

	[Fact]
	public void TheAdSamplesReportThatThereIsNoAdToShow() { Isolated.Run(TheAdSamplesBody); }

	static void TheAdSamplesBody()
	{
		Open("AdSamples");
		Assert.Equal("IconListViewA Error: " + Mobage.Ad.Error.NO_AD, Press("ShowIconListTop", "IconListViewA Error"));
		Assert.Equal("PopupDialogB Error: " + Mobage.Ad.Error.NO_AD, Press("ShowPopup", "PopupDialogB Error"));
		Assert.Equal("OfferwallC Error:" + Mobage.Ad.Error.NO_AD, Press("ShowAdOfferwall", "OfferwallC Error"));
		Assert.Equal("GetNumberOfAds numberOfAds=0", Press("GetNumberOfAds", "GetNumberOfAds"));
		Assert.DoesNotContain(Session.Labels(), l => l.Contains("PresentScreen"));
	}
}
