using Xunit;

// Job 5, the challenges: the atelier's challenge list (opened from the town) shows each challenge
// and its reward. (Claiming one is part of the delivery test, TownTests.)
public class ChallengeTests
{
	[Fact]
	public void TheChallengeListShowsEachChallengeAndItsReward() { Isolated.Run(ListBody); }

	static void ListBody()
	{
		TownSession.NewPlayer();
		TownSession.ToMainMenu();
		TownTests.ToTown().OpenChallenge(null);
		Assert.True(Session.RunUntil(() => TownSession.Label("ChallengeListItem(Clone)#1/LblExp") != null, TownSession.Patience), TownSession.Screen());
		Assert.Equal("調合書を1冊買う", TownSession.Label("ChallengeListItem(Clone)/LblExp"));
		Assert.Equal("x100", TownSession.Label("ChallengeListItem(Clone)/LblRewardNumExp"));
		Assert.Equal("依頼を1回達成する", TownSession.Label("ChallengeListItem(Clone)#1/LblExp"));
		Assert.Equal("x500", TownSession.Label("ChallengeListItem(Clone)#1/LblRewardNumExp"));
	}
}
