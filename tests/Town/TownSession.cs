using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Test helper of part town: a returning player (tutorial done) whose record the test sets up on the
// server stand-in, logged in from the title and taken to the main menu as the login bonus takes it
// there; presses on the game's buttons; the scenes the game passed through.
static class TownSession
{
	/// <summary>Frames to wait for the server's answers and the screens' animations (the server's
	/// answers come in real time, frames run as fast as they can).</summary>
	public const int Patience = 3000;

	/// <summary>A new data folder and a player on the server (its folder: the data folder, or the one
	/// given), signed in before (its login id kept).</summary>
	public static User NewPlayer(Action<User> setup = null, string server = null)
	{
		string folder = NetFlow.Folder();
		Users.Use(server);
		Users users = Users.Open();
		User user = users.Add("ロロナ", DateTime.Now);
		user.EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID] = (int)DefsConst.TUTORIAL_END_VALUE;
		if (setup != null) setup(user);
		users.Save();
		NetFlow.SignedIn(user.LLID);
		Session.Start(Player.Host.FirstScene, folder, server);
		return Users.Open().Find(user.LLID);
	}

	/// <summary>Logs in from the title and opens the main menu (what the login bonus scene does once
	/// its notices are closed).</summary>
	public static void ToMainMenu()
	{
		Assert.True(Session.RunUntil(() =>
		{
			if (GameObject.Find("CTitle") != null) Player.Host.Tap("CTitle");
			return Application.loadedLevelName == "LoginBonus";
		}, Patience), Screen());
		CMainMenuManager.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_MAIN);
		Assert.True(Session.RunUntil(() => Application.loadedLevelName == "MMMainScene" && Button(CUIManager.UI_PARTS_ID.MM_MAIN, (int)CUIMMMain.COMMAND.QUEST) != null
			&& !string.IsNullOrEmpty(Label("Big/SprHeader/LblName")), Patience), Screen());
		Player.Host.Frames(30);
	}

	public static string Screen() { return Application.loadedLevelName + ": " + string.Join(" | ", Session.Labels()); }

	/// <summary>The active button reporting that part and user id, or null.</summary>
	public static CUIButtonClickAnimation Button(CUIManager.UI_PARTS_ID parts, int userId)
	{
		return UnityEngine.Object.FindObjectsOfType<CUIButtonClickAnimation>().FirstOrDefault(b => b.gameObject.activeInHierarchy
			&& b.onClick != null && b.onClick.uiPartsId == parts && b.onClick.userId == userId);
	}

	/// <summary>Presses that button once it is there: its click animation starts; the click comes when
	/// it ends (frames later).</summary>
	public static void Press(CUIManager.UI_PARTS_ID parts, int userId)
	{
		CUIButtonClickAnimation button = null;
		Assert.True(Session.RunUntil(() => (button = Button(parts, userId)) != null && !CFade.Instance.IsFade(), Patience), "no button " + parts + " " + userId + " in " + Screen());
		button.OnClickAnimation();
	}

	/// <summary>Runs until the scene is loaded; the scenes passed through on the way.</summary>
	public static List<string> RunToScene(string scene)
	{
		var scenes = new List<string>();
		Assert.True(Session.RunUntil(() =>
		{
			if (scenes.Count == 0 || scenes.Last() != Application.loadedLevelName) scenes.Add(Application.loadedLevelName);
			return Application.loadedLevelName == scene && CMainMenuManager.Instance.isMainMenu();
		}, Patience), string.Join(" > ", scenes) + " | " + Screen());
		Player.Host.Frames(30);
		return scenes;
	}

	public static string Label(string pathEnd)
	{
		string line = Session.Labels().FirstOrDefault(l => l.Split(':')[0].EndsWith(pathEnd));
		return line == null ? null : line.Substring(line.IndexOf(": ") + 2);
	}

	/// <summary>The active buttons: "PARTS userId" each.</summary>
	public static List<string> Buttons()
	{
		return UnityEngine.Object.FindObjectsOfType<CUIButtonClickAnimation>().Where(b => b.gameObject.activeInHierarchy && b.onClick != null)
			.Select(b => b.onClick.uiPartsId + " " + b.onClick.userId).ToList();
	}

	/// <summary>Presses the main menu's banner that links to that category (the carousel's first copy
	/// of it: button BANNER + its place among the top banners + 1, after the wrap-around copy).</summary>
	public static void PressBanner(CFixedBannerData.LINK_CATEGORY category)
	{
		int place = CNetMgr.TOP_BANNER.FindIndex(id => CGameData.GetFixedBannerData(id).linkCategory == category);
		Assert.True(place >= 0, "no top banner of " + category);
		Press(CUIManager.UI_PARTS_ID.MM_MAIN, (int)CUIMMMain.COMMAND.BANNER + place + 1);
	}

	/// <summary>Clicks a screen that takes a tap anywhere (its CUIOnClick with no click animation).</summary>
	public static void Click(CUIManager.UI_PARTS_ID parts, int userId)
	{
		CUIOnClick click = null;
		Assert.True(Session.RunUntil(() => (click = UnityEngine.Object.FindObjectsOfType<CUIOnClick>().FirstOrDefault(c => c.gameObject.activeInHierarchy
			&& c.uiPartsId == parts && c.userId == userId)) != null && !CFade.Instance.IsFade(), Patience), "no " + parts + " " + userId + " to click in " + Screen());
		click.UIOnClick();
	}
}
