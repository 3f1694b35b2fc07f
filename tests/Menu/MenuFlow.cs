using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Test helper of part menu: a returning player (tutorial done) whose record the test sets up on the
// server stand-in logs in from the title; a menu scene opened at one of its states the way the game
// opens it (CMainMenuManager, as the main menu's commands and banners do); presses on the game's
// buttons; what the screen shows.
static class MenuFlow
{
	public const string Panel = "UI Root (2D)/Camera/Anchor/Panel/";

	/// <summary>Frames to wait for the server's answers and the screens' animations.</summary>
	public const int Patience = 3000;

	public static string Scene { get { return Application.loadedLevelName; } }

	/// <summary>The scene and what it shows (a failed wait's message).</summary>
	public static string Screen() { return Scene + ": " + string.Join(" | ", Session.Labels()); }

	/// <summary>A new player on the server (tutorial done), signed in on a new data folder, logged
	/// in from the title up to the login bonus; the player's record as the server holds it.</summary>
	public static User Login(Action<User> setup = null, string server = null)
	{
		User user = TownSession.NewPlayer(setup, server);
		ToLoginBonus();
		return Server(user);
	}

	/// <summary>Logs in from the title up to the login bonus.</summary>
	public static void ToLoginBonus()
	{
		Assert.True(Session.RunUntil(() =>
		{
			if (GameObject.Find("CTitle") != null) Player.Host.Tap("CTitle");
			return Scene == "LoginBonus" && !CProtocolMgr.Instance.IsConnecting();
		}, Patience), Screen());
		Player.Host.Frames(10);
	}

	/// <summary>The player's record as the server holds it now.</summary>
	public static User Server(User user) { return Users.Open().Find(user.LLID); }

	/// <summary>The requests of that protocol this player's game sent the server, oldest first.</summary>
	public static System.Collections.Generic.List<JSONPack> Sent(User user, E_PROTO proto)
	{
		return GameServer.Server.Requests(proto).Where(r => r.PROTO_LLID == user.LLID).ToList();
	}

	/// <summary>Opens a menu scene at a state and runs until that state's screen is up.</summary>
	public static void Open(CSceneManager.SCENE scene, int state, string sceneName)
	{
		CMainMenuManager.Instance.ChangeMainMunuSceneNoEventCheck(scene, state);
		Assert.True(Session.RunUntil(() => Scene == sceneName && CMainMenuManager.Instance.isMainMenu()
			&& GameObject.Find("MMScene").GetComponent<CMainMenuSceneBase>().GetCurrentState() == state, Patience), Screen());
		Settle();
	}

	/// <summary>Opens a menu scene from its own start (as the main command does) and runs until the
	/// scene's state is that one.</summary>
	public static void Open(CSceneManager.SCENE scene, string sceneName, int state)
	{
		CMainMenuManager.Instance.ChangeMainMunuSceneNoEventCheck(scene);
		Assert.True(Session.RunUntil(() => Scene == sceneName && CMainMenuManager.Instance.isMainMenu(), Patience), Screen());
		RunToState(state);
	}

	/// <summary>Opens a menu scene from its own start and runs until a label whose path ends so shows.</summary>
	public static void OpenShowing(CSceneManager.SCENE scene, string sceneName, string labelPathEnd)
	{
		CMainMenuManager.Instance.ChangeMainMunuSceneNoEventCheck(scene);
		Assert.True(Session.RunUntil(() => Scene == sceneName && CMainMenuManager.Instance.isMainMenu() && Label(labelPathEnd) != null, Patience), Screen());
		Settle();
	}

	/// <summary>Runs until the scene's state is that one (its screen built).</summary>
	public static void RunToState(int state)
	{
		Assert.True(Session.RunUntil(() => GameObject.Find("MMScene") != null
			&& GameObject.Find("MMScene").GetComponent<CMainMenuSceneBase>().GetCurrentState() == state, Patience), "state " + State() + " not " + state + " | " + Screen());
		Settle();
	}

	public static int State() { return GameObject.Find("MMScene").GetComponent<CMainMenuSceneBase>().GetCurrentState(); }

	/// <summary>Lets the screens' animations end and the requests out come back.</summary>
	public static void Settle()
	{
		Player.Host.Frames(30);
		Session.RunUntil(() => !CProtocolMgr.Instance.IsConnecting() && !CFade.Instance.IsFade(), Patience);
		Player.Host.Frames(30);
	}

	/// <summary>The active button reporting that part and user id, or null.</summary>
	public static CUIButtonClickAnimation Button(CUIManager.UI_PARTS_ID parts, int userId)
	{
		return UnityEngine.Object.FindObjectsOfType<CUIButtonClickAnimation>().FirstOrDefault(b => b.gameObject.activeInHierarchy && b.enabled
			&& b.onClick != null && b.onClick.uiPartsId == parts && b.onClick.userId == userId);
	}

	/// <summary>Taps that button once it is there (NGUI's click on it), then lets things settle.</summary>
	public static void Press(CUIManager.UI_PARTS_ID parts, int userId)
	{
		CUIButtonClickAnimation button = null;
		Assert.True(Session.RunUntil(() => (button = Button(parts, userId)) != null && !CFade.Instance.IsFade(), Patience), "no button " + parts + " " + userId + " in " + Screen());
		Assert.True(UICamera.Tap(button.gameObject), "button " + parts + " " + userId + " takes no tap");
		Settle();
	}

	/// <summary>Taps a clickable that reports that part and user id (one with no click animation,
	/// as a party member's picture), then lets things settle.</summary>
	public static void Click(CUIManager.UI_PARTS_ID parts, int userId)
	{
		CUIOnClick click = null;
		Assert.True(Session.RunUntil(() => (click = UnityEngine.Object.FindObjectsOfType<CUIOnClick>().FirstOrDefault(c => c.gameObject.activeInHierarchy
			&& c.uiPartsId == parts && c.userId == userId)) != null && !CFade.Instance.IsFade(), Patience), "no " + parts + " " + userId + " to click in " + Screen());
		Assert.True(UICamera.Tap(click.gameObject), parts + " " + userId + " takes no tap");
		Settle();
	}

	/// <summary>Taps the object at the path under the screen's panel, then lets things settle.</summary>
	public static void Tap(string path)
	{
		GameObject go = Player.Host.Find(Panel + path);
		Assert.True(go != null, "no " + path + " in " + Screen());
		Assert.True(UICamera.Tap(go), path + " takes no tap");
		Settle();
	}

	/// <summary>The text of the first label whose path ends so, or null.</summary>
	public static string Label(string pathEnd)
	{
		string line = Session.Labels().FirstOrDefault(l => l.Split(new[] { ": " }, 2, StringSplitOptions.None)[0].EndsWith(pathEnd));
		return line == null ? null : line.Substring(line.IndexOf(": ") + 2);
	}

	/// <summary>The message the open dialog shows, or null.</summary>
	public static string Dialog() { return Label("MsgDialog_Panel(Clone)/DragPanel/Message/MsgLabel"); }

}
