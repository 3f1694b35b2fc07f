using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Test helper of part town: a returning player (tutorial done) whose record the test sets up on the
// server stand-in, logged in from the title and taken to the main menu as the login bonus takes it
// there; presses on the game's buttons; the scenes the game passed through.
static class TownSession
{
	/// <summary>A new data folder and a player on the server, signed in before (its login id kept).</summary>
	public static User NewPlayer(Action<User> setup = null)
	{
		string folder = Path.Combine(Path.GetTempPath(), "ab-tests-town-" + Path.GetRandomFileName());
		Application.DataFolder = folder;
		Users users = Users.Open();
		User user = users.Add("ロロナ", DateTime.Now);
		user.EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID] = (int)DefsConst.TUTORIAL_END_VALUE;
		if (setup != null) setup(user);
		users.Save();
		PlayerPrefsManager.SetPPInt("USER_POLICY", 1);
		PlayerPrefsManager.SetPPInt("CHKVIAMYGC", 1);
		PlayerPrefsManager.SetPPString("LoginID", user.LLID);
		PlayerPrefsManager.PPSave();
		Session.Start(Player.Host.FirstScene, folder);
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
		}), Screen());
		CMainMenuManager.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_MAIN);
		Assert.True(Session.RunUntil(() => Application.loadedLevelName == "MMMainScene" && Button(CUIManager.UI_PARTS_ID.MM_MAIN, (int)CUIMMMain.COMMAND.QUEST) != null), Screen());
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
		Assert.True(Session.RunUntil(() => (button = Button(parts, userId)) != null && !CFade.Instance.IsFade(), 300), "no button " + parts + " " + userId + " in " + Screen());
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
		}), string.Join(" > ", scenes) + " | " + Screen());
		Player.Host.Frames(30);
		return scenes;
	}

	public static string Label(string pathEnd)
	{
		string line = Session.Labels().FirstOrDefault(l => l.Split(':')[0].EndsWith(pathEnd));
		return line == null ? null : line.Substring(line.IndexOf(": ") + 2);
	}
}
