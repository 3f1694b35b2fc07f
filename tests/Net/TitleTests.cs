using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 1: the Player's first start waits on the title for a tap, has the user policy agreed to,
// checks the version with the server, signs in through Mobage and logs in, downloading the master
// data. A policy not agreed to keeps the title.
public class TitleTests
{
	const string Notification = "利用規約確認のお願い";
	const string Question = "利用規約を確認されましたか？";

	[Fact]
	public void AFirstStartAgreesToThePolicyChecksTheVersionSignsInAndLoadsTheMasterData() { Isolated.Run(AFirstStartAgreesToThePolicyChecksTheVersionSignsInAndLoadsTheMasterDataBody); }

	static void AFirstStartAgreesToThePolicyChecksTheVersionSignsInAndLoadsTheMasterDataBody()
	{
		// The counts are taken before the start, so the later checks measure only the requests
		// this start makes.
		int versions = Server.Requests(E_PROTO.VERSION).Count, checks = Server.Requests(E_PROTO.CHECK_USER).Count;
		Session.Start();
		Assert.True(NetFlow.TapTitleUntil(() => Session.Shows(Notification)), NetFlow.Screen());
		Assert.True(NetFlow.Press(CUIManager.UI_PARTS_ID.USER_POLICY_NOTIFICATION, (int)CTitle.COMMAND.AGREE));
		Assert.True(Session.RunUntil(() => Session.Shows(Question)), NetFlow.Screen());
		// Agreeing alone sends no VERSION request; the check waits for YES on the follow-up
		// dialog.
		Assert.Equal(versions, Server.Requests(E_PROTO.VERSION).Count);
		Assert.True(NetFlow.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)CTitle.COMMAND.YES));

		Assert.True(Session.RunUntil(() => NetFlow.Scene == "Login"), NetFlow.Screen());
		// YES sends exactly one VERSION request before the Login scene is reached.
		Assert.Equal(versions + 1, Server.Requests(E_PROTO.VERSION).Count);
		Assert.Equal(1, PlayerPrefsManager.GetPPInt("USER_POLICY"));
		Assert.Equal(MobagePlatform.LocalUserId, CMobageMgr.Instance.MOBAGE_ID);

		// Waits until the log-in reaches CHECK_USER, by which time both asset bundles must have
		// been requested.
		Assert.True(Session.RunUntil(() => Server.Requests(E_PROTO.CHECK_USER).Count > checks), NetFlow.Screen());
		Assert.Contains(Server.Received, r => r.Path == "/ab/VersionData.unity3d");
		Assert.Contains(Server.Received, r => r.Path == "/ab/FixedData2.unity3d");
	}

	[Fact]
	public void APolicyNotAgreedToKeepsTheTitleAndAsksAgain() { Isolated.Run(APolicyNotAgreedToKeepsTheTitleAndAsksAgainBody); }

	static void APolicyNotAgreedToKeepsTheTitleAndAsksAgainBody()
	{
		int versions = Server.Requests(E_PROTO.VERSION).Count;
		Session.Start();
		Assert.True(NetFlow.TapTitleUntil(() => Session.Shows(Notification)), NetFlow.Screen());
		Assert.True(NetFlow.Press(CUIManager.UI_PARTS_ID.USER_POLICY_NOTIFICATION, (int)CTitle.COMMAND.DISAGREE));
		Assert.True(Session.RunUntil(() => Session.Shows("ゲームを開始できません")), NetFlow.Screen());
		Assert.True(NetFlow.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)CTitle.COMMAND.OK));
		// After OK, a tap on the title brings the notification back, so the flow starts over from
		// the policy prompt.
		Assert.True(NetFlow.TapTitleUntil(() => Session.Shows(Notification)), NetFlow.Screen());
		Assert.Equal("Title", NetFlow.Scene);
		Assert.Equal(versions, Server.Requests(E_PROTO.VERSION).Count);
		// Disagreeing never writes the key, so the next start asks again.
		Assert.False(PlayerPrefsManager.IsPPExist("USER_POLICY"));
	}
}
