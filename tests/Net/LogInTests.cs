using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 3: a second start with the same data folder (a player signed in before, its tutorial done)
// checks the user, logs in with the saved login id, syncs the player and takes the day's login
// bonus.
public class LogInTests
{
	[Fact]
	public void AReturningPlayerLogsInSyncsAndTakesTheDaysLoginBonus()
	{
		string folder = NetFlow.Folder();
		Users users = Users.Open();
		User user = users.Add("ロロナ", DateTime.Now);
		user.EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID] = (int)DefsConst.TUTORIAL_END_VALUE;
		users.Save();
		NetFlow.SignedIn(user.LLID);

		Session.Start(Player.Host.FirstScene, folder);
		Assert.True(NetFlow.TapTitleUntil(() => NetFlow.Scene == "LoginBonus"), NetFlow.Screen());
		Assert.Equal(user.LLID, Server.Requests(E_PROTO.CHECK_USER).Last().PROTO_LLID);
		Assert.Equal(user.LLID, Server.Requests(E_PROTO.LOG_IN).Last().PROTO_LLID);
		Assert.Equal(user.LLID, Server.Requests(E_PROTO.SYNC_PLAYER).Last().PROTO_LLID);
		Assert.Equal("ロロナ", CGameData.GetPlayerData().GetPlayerName());

		Assert.True(Session.RunUntil(() => Users.Open().Find(user.LLID).BonusCount == 1), NetFlow.Screen());
		Assert.Equal(user.LLID, Server.Requests(E_PROTO.LOGIN_BONUS).Last().PROTO_LLID);
	}
}
