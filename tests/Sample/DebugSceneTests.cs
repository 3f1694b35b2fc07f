using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 4: the debug menus (a popup list on the title and two on the main menu, in a debug build)
// run the entry chosen; the main menu's opens the "DebugEvent" scene, whose rows switch the event
// flags, and its button goes back to the main menu. The protocol test ("Start") sends the
// protocol of the button pressed to the server stand-in; the effect viewer plays the effect of the
// Play button pressed (one of many of that text).
public class DebugSceneTests
{
	[Fact]
	public void TheMainMenusDebugMenuAddsGemsAndOpensTheEventFlagsWhichARowSwitches() { Isolated.Run(MainMenuDebugBody); }

	static void MainMenuDebugBody()
	{
		TownSession.NewPlayer();
		TownSession.ToMainMenu();
		uint gems = CGameData.GetPlayerData().GetVirtualMoney();
		Assert.True(Player.Host.Type("DebugMenu(Clone)", "ｼﾞｪﾑ1回分増加"));
		Assert.Equal(gems + (uint)CGameData.GetFixedPurchaseServiceData(8).costValue, CGameData.GetPlayerData().GetVirtualMoney());

		Assert.True(Player.Host.Type("DebugMenu(Clone)", "ｲﾍﾞﾝﾄﾃﾞﾊﾞｯｸﾞを開く"));
		Assert.True(Session.RunUntil(() => Application.loadedLevelName == "DebugEvent", 120), TownSession.Screen());
		const int flag = 11;
		Assert.False(CGameData.GetEventData().GetFlag(flag));
		string row = flag.ToString("000") + "   " + (EVENT.ID)flag + "：";
		Assert.True(Player.Host.Tap(row + "OFF"), TownSession.Screen());
		Player.Host.Frames(1);
		Assert.True(CGameData.GetEventData().GetFlag(flag));
		Assert.True(Session.Shows("[button] " + row + "ON"));

		Assert.True(Player.Host.Tap("メニューに戻る"));
		Assert.True(Session.RunUntil(() => Application.loadedLevelName == "MMMainScene", 300), TownSession.Screen());
	}

	[Fact]
	public void TheTitlesDebugMenuDeletesThePolicyFlagSoThePolicyIsAskedAgain() { Isolated.Run(TitleDebugBody); }

	static void TitleDebugBody()
	{
		Session.Start(Player.Host.FirstScene, NetFlow.Folder());
		Player.Host.Frames(30);
		Assert.True(PlayerPrefsManager.IsPPExist("USER_POLICY"));

		Assert.True(Player.Host.Type("TitleObject/DebugMenu(Clone)", "利用規約確認ﾌﾗｸﾞ削除"));
		Assert.False(PlayerPrefsManager.IsPPExist("USER_POLICY"));
		Assert.True(Session.RunUntil(() => { Player.Host.Tap("CTitle"); return Session.Shows("利用規約確認のお願い"); }, 60), string.Join(" | ", Session.Labels()));
	}

	[Fact]
	public void TheProtocolTestSendsThePressedProtocolToTheServer() { Isolated.Run(ProtocolTestBody); }

	static void ProtocolTestBody()
	{
		User user = TownSession.NewPlayer();
		Assert.True(Session.RunUntil(() => { Player.Host.Tap("CTitle"); return Application.loadedLevelName == "LoginBonus"; }), TownSession.Screen());
		Application.LoadLevel("Start");
		Player.Host.Frames(2);
		Assert.True(Player.Host.Tap("NAME_CHANGE"), TownSession.Screen());
		Assert.True(Session.RunUntil(() => Server.Requests(E_PROTO.NAME_CHANGE).Count == 1, 30));
		Assert.Equal("ほげ", Server.Requests(E_PROTO.NAME_CHANGE).Cast<S_SEND_NAME_CHANGE_DATA>().Single().NAME);
		Assert.Equal("ほげ", Users.Open().Find(user.LLID).Name);

		// The buttons past the first 18 are reached by dragging the list's scrollbar.
		Assert.True(Player.Host.Slide("0", 0.5f));
		Assert.True(Player.Host.Tap("SET_BIRTHDAY"), TownSession.Screen());
		Assert.True(Session.RunUntil(() => Users.Open().Find(user.LLID).Birthday == "1981-12-25", 30));
	}

	[Fact]
	public void TheEffectViewerPlaysTheEffectOfThePressedButton() { Isolated.Run(EffectViewerBody); }

	static void EffectViewerBody()
	{
		TownSession.NewPlayer();
		Assert.True(Session.RunUntil(() => { Player.Host.Tap("CTitle"); return Application.loadedLevelName == "LoginBonus"; }), TownSession.Screen());
		Application.LoadLevel("EffectViewer");
		Player.Host.Frames(2);
		Assert.True(Player.Host.Tap("Play#3"), TownSession.Screen());
		Assert.Equal(new[] { "eff_fever_end_a_00(Clone)" }, Engine.RootGameObjects().Where(g => g.name.StartsWith("eff_")).Select(g => g.name));
	}
}
