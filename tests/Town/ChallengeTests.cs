using System.Linq;
using GameServer;
using Xunit;

// Job 5, the challenges: the atelier's challenge list (a touch on its balloon in the town) shows each challenge
// and its reward. (Claiming one is part of the delivery test, TownTests.) The grade rises with the challenges
// claimed (FixedDegreeData's requiredResult), and with it ロロナ's level.
public class ChallengeTests
{
	[Fact]
	public void TheChallengeListShowsEachChallengeAndItsReward() { Isolated.Run(ListBody); }

	static void ListBody()
	{
		TownSession.NewPlayer();
		TownSession.ToMainMenu();
		TownTests.ToTown();
		TownTests.TouchBalloon("ChallengeListBalloon(Clone)");
		Assert.True(Session.RunUntil(() => TownSession.Label("ChallengeListItem(Clone)#1/LblExp") != null, TownSession.Patience), TownSession.Screen());
		Assert.Equal("調合書を1冊買う", TownSession.Label("ChallengeListItem(Clone)/LblExp"));
		Assert.Equal("x100", TownSession.Label("ChallengeListItem(Clone)/LblRewardNumExp"));
		Assert.Equal("依頼を1回達成する", TownSession.Label("ChallengeListItem(Clone)#1/LblExp"));
		Assert.Equal("x500", TownSession.Label("ChallengeListItem(Clone)#1/LblRewardNumExp"));
	}

	[Fact]
	public void TheGradeRisesOnceBothChallengesAreClaimed() { Isolated.Run(GradeBody); }

	/// <summary>A player who claimed challenge 1 and meets challenge 2 (quest 100 cleared, 薬の本 bought):
	/// the list's line tells one clear more; claiming it gives the second grade (two clears), its line,
	/// its trophy and ロロナ's higher attack, from the record the next start reads.</summary>
	static void GradeBody()
	{
		User user = TownSession.NewPlayer(u =>
		{
			u.ProgressStarted = true;
			u.Quests.Add(new QuestRecord { Id = 100, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED });
			u.RecipeBooks.Add(2);
			u.Challenges.Add(new TownChallenge { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED });
		});
		TownSession.ToMainMenu();
		TownTests.ToTown();
		int attack = CGameData.GetCharacterAttack(1);
		TownTests.TouchBalloon("ChallengeListBalloon(Clone)");
		Assert.True(Session.RunUntil(() => TownSession.Label("LblClearedNum") == "1で昇級", TownSession.Patience), TownSession.Screen());
		Assert.Equal("チャレンジをあと1回達成したら昇級だよ！がんばろうね", TownSession.Label("LblSpeak"));

		TownSession.Press(CUIManager.UI_PARTS_ID.MM_EDIT_CHALLENGE_LIST, 2);
		TownSession.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0);
		Assert.True(Session.RunUntil(() => TownSession.Label("LblClearedNum") == "0で昇級", TownSession.Patience), TownSession.Screen());
		Assert.Equal("駆け出し錬金術士になりましたね！これからも依頼をお願いしますね", TownSession.Label("LblSpeak"));
		Assert.Equal("10_icon_renkin_rank_02", CGameData.GetNowDegreeTrophySpriteName());
		Assert.Equal(attack + 2, CGameData.GetCharacterAttack(1));
		Assert.Equal(2, Users.Open().Find(user.LLID).Challenges.Count(c => c.State == (int)DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED));
	}
}
