using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Job 3: a second start with the same data folder (a player signed in before, its tutorial done)
// checks the user, logs in with the saved login id, syncs the player, takes the day's login bonus,
// shows the news for that login id and goes on to the main menu (its opening event).
public class LogInTests
{
	[Fact]
	public void AReturningPlayerLogsInSyncsAndTakesTheDaysLoginBonus() { Isolated.Run(AReturningPlayerLogsInSyncsAndTakesTheDaysLoginBonusBody); }

	static void AReturningPlayerLogsInSyncsAndTakesTheDaysLoginBonusBody()
	{
		User user = TownSession.NewPlayer();
		Assert.True(NetFlow.TapTitleUntil(() => NetFlow.Scene == "LoginBonus"), NetFlow.Screen());
		Assert.Equal(user.LLID, Server.Requests(E_PROTO.CHECK_USER).Last().PROTO_LLID);
		Assert.Equal(user.LLID, Server.Requests(E_PROTO.LOG_IN).Last().PROTO_LLID);
		Assert.Equal(user.LLID, Server.Requests(E_PROTO.SYNC_PLAYER).Last().PROTO_LLID);
		Assert.Equal("ロロナ", CGameData.GetPlayerData().GetPlayerName());

		Assert.True(Session.RunUntil(() => Users.Open().Find(user.LLID).BonusCount == 1), NetFlow.Screen());
		Assert.Equal(user.LLID, Server.Requests(E_PROTO.LOGIN_BONUS).Last().PROTO_LLID);

		// The bonus character speaks (a touch a line), then the first day's bonus is shown; a tap
		// on it goes on to the news.
		Assert.True(Session.RunUntil(() => { Player.Host.Touch(); return Session.Shows(CGameData.GetFixedLoginBonusData(0).message); }), NetFlow.Screen());
		// The day's bonus (row 0) waits in the present box, whose count the game was told.
		Present bonus = Assert.Single(Users.Open().Find(user.LLID).Presents);
		Assert.Equal((int)CGameData.GetFixedLoginBonusData(0).rewardCategory, bonus.Type);
		Assert.Equal(CGameData.GetFixedLoginBonusData(0).rewardValue, bonus.Amount);
		Assert.Equal(1, CNetMgr.PRESENT_RENEW_COUNT);
		Assert.True(Player.Host.Tap("UI Root (2D)/Camera/Anchor/Panel/LoginBonusDialog(Clone)"));
		Assert.True(Session.RunUntil(() => Object.FindObjectOfType<UniWebView>() != null && Object.FindObjectOfType<UniWebView>().shown), NetFlow.Screen());
		Assert.EndsWith("?LLID=" + user.LLID, Object.FindObjectOfType<UniWebView>().url);
		Player.Host.Frames(10);
		NetFlow.Press(CUIManager.UI_PARTS_ID.LOGIN_BONUS, (int)CUILoginBonus.E_USER_ID.BUTTON);
		Assert.True(Session.RunUntil(() => NetFlow.Scene != "LoginBonus"), NetFlow.Screen());
		Assert.Equal(EVENT.TRIGGER_TYPE.OPENING, CEventScene.Trigger);
	}
}
