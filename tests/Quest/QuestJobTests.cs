using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The jobs of part quest, from the main menu of a returning player: choosing and starting a quest
// (the area on the map, the quest in the list, its details, the start), playing it to its goal,
// and its result.
public class QuestJobTests
{
	[Fact]
	public void ChoosingAQuestOnTheMapStartsItOnTheServer()
	{
		User user = QuestFlow.ReturningPlayer();
		Assert.True(QuestFlow.Scene == "MMMainScene", QuestFlow.Screen());
		int lp = user.LP;

		Assert.True(QuestFlow.StartQuest(1, "はじめての採取"), QuestFlow.Screen());

		S_SEND_START_QUEST_DATA start = QuestFlow.Sent<S_SEND_START_QUEST_DATA>(E_PROTO.START_QUEST, user).Single();
		Assert.Equal(100, start.QUEST_ID);
		Assert.Equal("0", start.FRIEND_ID);
		Assert.False(start.IS_REVERSE);
		User after = QuestFlow.Server(user.LLID);
		Assert.Equal(100, after.PlayingQuestId);
		Assert.Equal(lp - 1, after.LP);
		Assert.Equal(CGameData.GetPlayerData().GetLP(), after.LP);
	}

	[Fact]
	public void PlayingToTheGoalClearsTheQuestAndTheResultMatchesTheServer()
	{
		User user = QuestFlow.ReturningPlayer();
		int money = user.GameMoney;
		Assert.True(QuestFlow.StartQuest(1, "はじめての採取"), QuestFlow.Screen());
		Assert.True(QuestFlow.WaitTurn(), QuestFlow.Phase());
		Assert.Equal(2, QuestFlow.QuestPlayer().GetLocation().x);
		Assert.Equal(2, QuestFlow.QuestPlayer().GetLocation().y);

		for (int turn = 0; turn < 12 && QuestFlow.Phase() == "SELECT_CARD"; turn++) QuestFlow.PlayTurn(QuestFlow.AlongLeftSide);
		Assert.True(Session.RunUntil(() => QuestFlow.Sent<JSONPack>(E_PROTO.QUEST_CLEAR, user).Count > 0), QuestFlow.Phase() + " " + QuestFlow.Screen());

		S_SEND_QUEST_CLEAR_DATA clear = QuestFlow.Sent<S_SEND_QUEST_CLEAR_DATA>(E_PROTO.QUEST_CLEAR, user).Single();
		Assert.Equal(new short[] { 100 }, clear.QUEST_CORE_QUEST_ID);
		Assert.Equal((byte)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED, clear.QUEST_CORE_CLEAR_RANK[0]);
		Assert.True(clear.BOOTY_GAME_MONEY >= 100);

		// The result: the quest, its reward money and rank points, then the player's sync.
		Assert.True(Session.RunUntil(() => QuestFlow.Scene == "PostQuest" && Session.Shows("LblGetExpNum: 10"), 1500), QuestFlow.Screen());
		Assert.True(Session.Shows("LblQuestName: はじめての採取"), QuestFlow.Screen());
		Assert.True(Session.Shows("LblClearMoneyNum: 100"), QuestFlow.Screen());
		Assert.True(Session.RunUntil(() => QuestFlow.Sent<JSONPack>(E_PROTO.SYNC_PLAYER, user).Count == 2), QuestFlow.Screen());

		// Both sides worked the clear out alike: money, rank points, the next quest and area, the
		// character the quest brings.
		User after = QuestFlow.Server(user.LLID);
		CPlayerData player = CGameData.GetPlayerData();
		Assert.Equal(money + clear.BOOTY_GAME_MONEY, after.GameMoney);
		Assert.Equal((int)player.GetGameMoney(), after.GameMoney);
		Assert.Equal(10, after.Exp);
		Assert.Equal((int)player.GetExperience(), after.Exp);
		Assert.Equal((int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED, after.Quests.Single(q => q.Id == 102).ClearRank);
		Assert.Equal(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED, CGameData.GetQuestData(102).GetClearRank());
		Assert.Equal((int)DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED, after.Areas.Single(a => a.Id == 2).State);
		Assert.Equal(DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED, CGameData.GetAreaData(2).GetState());
		Assert.Contains(after.Characters, c => c.Id == 2);
		Assert.True(CGameData.GetCharacterData(2).IsValid());
		Assert.Equal(0, after.PlayingQuestId);
	}
}
