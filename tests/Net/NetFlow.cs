using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;

// Test helper of part net: the title, sign-in and log-in screens' controls, and a data folder as
// an earlier start leaves it.
static class NetFlow
{
	const string Panel = "UI Root (2D)/Camera/Anchor/Panel/";
	/// <summary>The user-policy screen's buttons: read the policy, agree, disagree (the first
	/// active one is tapped).</summary>
	public const string PolicyPanel = Panel + "UserPolicyNotification(Clone)";
	public const string PolicyButton = PolicyPanel + "/MenuButton(Clone)";
	/// <summary>A message dialog's buttons (yes first).</summary>
	public const string Dialog = Panel + "MsgDialog_Panel(Clone)";
	public const string DialogButton = Dialog + "/Window/DialogButton(Clone)";
	/// <summary>The name entry's buttons: decide, then yes and no to confirm.</summary>
	public const string Keyboard = Panel + "ScreenKeyboardInput(Clone)";
	public const string KeyboardButton = Keyboard + "/MenuButton(Clone)";

	public static string Scene { get { return Application.loadedLevelName; } }

	/// <summary>The scene and what it shows (a failed wait's message).</summary>
	public static string Screen() { return NetFlow.Scene + ": " + string.Join(" | ", Session.Labels()); }

	/// <summary>Taps the title until the game takes the touch and reaches the condition.</summary>
	public static bool TapTitleUntil(Func<bool> condition)
	{
		return Session.RunUntil(() => { Player.Host.Tap("CTitle"); return condition(); });
	}

	/// <summary>A new data folder (the one in use) where the user policy was agreed to: what an
	/// earlier start leaves.</summary>
	public static string Folder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "ab-tests-net-" + Path.GetRandomFileName());
		Application.DataFolder = folder;
		PlayerPrefsManager.SetPPInt("USER_POLICY", 1);
		PlayerPrefsManager.PPSave();
		return folder;
	}

	/// <summary>What a sign-in leaves in the data folder: the login id, the via-MyGC check done.</summary>
	public static void SignedIn(string loginId)
	{
		PlayerPrefsManager.SetPPInt("CHKVIAMYGC", 1);
		PlayerPrefsManager.SetPPString("LoginID", loginId);
		PlayerPrefsManager.PPSave();
	}

	/// <summary>Whether the screen part at the path is there and its tweens (opening, a button's
	/// click) have ended, so that it takes a tap.</summary>
	public static bool Settled(string path)
	{
		GameObject go = Player.Host.Find(path);
		return go != null && go.GetComponentsInChildren<UITweener>().All(t => !t.enabled);
	}

	/// <summary>Waits until the part at the path takes a tap (its tweens start on the frame after it
	/// opens), then taps it.</summary>
	public static bool TapWhenSettled(string path, string at = null)
	{
		Player.Host.Frames(2);
		bool settled = Session.RunUntil(() => Settled(path));
		Player.Host.Tap(at ?? path);
		return settled;
	}

	/// <summary>Taps the n-th (0 first) active child of that name under the parent path.</summary>
	public static void TapNth(string parent, string name, int n)
	{
		GameObject go = Player.Host.Find(parent).transform.Cast<Transform>()
			.Where(t => t.gameObject.activeInHierarchy && t.name == name).ElementAt(n).gameObject;
		UICamera.Tap(go);
		Player.Host.Frames(1);
	}

	public static int ActiveChildren(string path)
	{
		GameObject go = Player.Host.Find(path);
		return go == null ? 0 : go.transform.Cast<Transform>().Count(t => t.gameObject.activeInHierarchy && t.name == "MenuButton(Clone)");
	}
}
