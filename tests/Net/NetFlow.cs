using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;

// Test helper of part net: the title's touch, a press on a screen's button, and a data folder as
// an earlier start leaves it.
static class NetFlow
{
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

	/// <summary>The active button of the screen part that reports that user id, or null.</summary>
	public static CUIButtonClickAnimation Button(CUIManager.UI_PARTS_ID parts, int userId)
	{
		return UnityEngine.Object.FindObjectsOfType<CUIButtonClickAnimation>().FirstOrDefault(b =>
			b.gameObject.activeInHierarchy && b.onClick != null && b.onClick.uiPartsId == parts && b.onClick.userId == userId);
	}

	/// <summary>A tap on the screen part's button that reports that user id, once the part has
	/// opened (its tweens start on the frame after it opens); where the placeholder part holds no
	/// such button, the report its CUIOnClick makes. False when the button took no tap.</summary>
	public static bool Press(CUIManager.UI_PARTS_ID parts, int userId)
	{
		Player.Host.Frames(2);
		bool opened = Session.RunUntil(() => Button(parts, userId) != null
			&& Button(parts, userId).transform.root.GetComponentsInChildren<UITweener>().All(t => !t.enabled), 60);
		CUIButtonClickAnimation button = Button(parts, userId);
		bool taken = true;
		if (button != null) taken = UICamera.Tap(button.gameObject);
		else CSingleton<CUIManager>.Instance.CallOnClick(parts, userId);
		Player.Host.Frames(1);
		return (opened || button == null) && taken;
	}
}
