using System;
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
		OpenAfterLogIn("Start");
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
		OpenAfterLogIn("EffectViewer");
		Assert.True(Player.Host.Tap("Play#3"), TownSession.Screen());
		Assert.Equal(new[] { "eff_fever_end_a_00(Clone)" }, Engine.RootGameObjects().Where(g => g.name.StartsWith("eff_")).Select(g => g.name));
	}

	/// <summary>The protocol test's containers, quest, presents, purchase and party buttons: each
	/// changes the record as its protocol names it, or the server refuses it and nothing changes.</summary>
	[Fact]
	public void TheProtocolTestsButtonsChangeTheRecordAsTheirProtocolsNameOrAreRefused() { Isolated.Run(ProtocolEffectsBody); }

	static void ProtocolEffectsBody()
	{
		User user = TownSession.NewPlayer(u =>
		{
			u.NextContainerId = 0;	// containers "0" and "1", those DEL_CONTAINER names
			u.AddContainer(4, System.DateTime.Now);
			u.AddContainer(5, System.DateTime.Now);
			u.Characters.Add(new Character { Id = 2 });	// TUTORIAL_UPDATE_PARTY's members 2 and 7
			u.Characters.Add(new Character { Id = 7 });
		});
		OpenAfterLogIn("Start");
		Func<User> record = () => Users.Open().Find(user.LLID);

		Assert.True(Send("DEL_CONTAINER", E_PROTO.DEL_CONTAINER));
		Assert.Empty(record().Containers);
		Assert.True(Send("END_QUEST", E_PROTO.END_QUEST));	// no quest played: refused
		Assert.True(Send("START_QUEST", E_PROTO.START_QUEST));
		Assert.Equal(100, record().PlayingQuestId);
		Assert.True(Send("END_QUEST", E_PROTO.END_QUEST, 2));
		Assert.Equal(0, record().PlayingQuestId);

		// The item table's row 1 (ニューズ) as a present; the multiple set names blank rows: refused.
		int presents = record().Presents.Count;
		Assert.True(Player.Host.Slide("0", 0.25f));
		Assert.True(Send("PRESENT_FORCE_SET", E_PROTO.PRESENT_FORCE_SET));
		Assert.True(Send("PRESENT_FORCE_SET_MULTI", E_PROTO.PRESENT_FORCE_SET_MULTI));
		Assert.Equal(presents + 1, record().Presents.Count);
		Assert.Equal(1, record().Presents.Last().Param0);

		// A purchase started (nothing paid, no gems); a continue names no quest played: refused.
		Assert.True(Player.Host.Slide("0", 0.5f));
		Assert.True(Send("GET_PURCHASE_ID", E_PROTO.GET_PURCHASE_ID));
		Assert.True(Send("PURCHASE_START", E_PROTO.PURCHASE_START));
		Assert.Equal(record().PurchaseIds, record().StartedPurchaseIds);
		Assert.True(Send("CONTINUE", E_PROTO.QUEST_CONTINUE));
		Assert.Equal(0, record().VirtualMoney);

		Assert.True(Player.Host.Slide("0", 1f));
		Assert.True(Send("TUTORIAL_UPDATE_PARTY", E_PROTO.TUTORIAL_UPDATE_PARTY));
		Assert.Equal(1, record().PartyId);
		Assert.Equal(new[] { 1, 2, 7 }, record().Parties[0].Characters);
	}

	/// <summary>Logs in from the title (the master data loaded) and opens the test scene.</summary>
	static void OpenAfterLogIn(string scene)
	{
		Assert.True(Session.RunUntil(() => { Player.Host.Tap("CTitle"); return Application.loadedLevelName == "LoginBonus"; }), TownSession.Screen());
		Application.LoadLevel(scene);
		Player.Host.Frames(2);
	}

	/// <summary>Taps the protocol's button and waits for the server's reply (the nth of its kind).</summary>
	static bool Send(string button, E_PROTO proto, int nth = 1)
	{
		Assert.True(Player.Host.Tap(button), TownSession.Screen());
		return Session.RunUntil(() => Server.Requests(proto).Count == nth && !CProtocolMgr.Instance.IsConnecting(), 60);
	}
}
