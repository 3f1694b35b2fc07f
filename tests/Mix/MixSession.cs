using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using MIX;

// Test helper of part mix: a returning player (TownSession.NewPlayer) whose containers the test gives on
// the server stand-in, logged in from the title and taken from the main menu into the atelier
// (scene "Mix"); presses on the atelier's buttons.
static class MixSession
{
	/// <summary>Frames to wait for the server's answers and the screens' animations.</summary>
	public const int Patience = 3000;

	/// <summary>A container of the item with that quality (level) and properties.</summary>
	public static Container Give(User user, int itemId, int level, params int[] properties)
	{
		Container container = user.AddContainer(itemId, DateTime.Now);
		container.Level = level;
		properties.CopyTo(container.Properties, 0);
		return container;
	}

	/// <summary>Logs in from the title, opens the main menu (what the login bonus does once its
	/// notices are closed) and from its command bar the atelier, up to its top menu.</summary>
	public static void ToAtelier()
	{
		TownSession.ToMainMenu();
		Assert.True(Session.RunUntil(() => TownSession.Button(CUIManager.UI_PARTS_ID.MAIN_COMMAND, (int)MAIN_COMMAND.MIX) != null, Patience), Screen());
		Press(CUIManager.UI_PARTS_ID.MAIN_COMMAND, (int)MAIN_COMMAND.MIX);
		WaitFor(CMix.STATE.TOP_MENU);
		Assert.True(Session.RunUntil(() => Session.Shows("錬金釜1"), Patience), Screen());
	}

	public static string Screen()
	{
		return Application.loadedLevelName + " " + CMix.State + ": " + string.Join(" | ", Session.Labels().Where(l => !l.Contains("MainPlayerInfo")));
	}

	/// <summary>Presses what reports that part and user id, once it is there and the screen has come
	/// to rest: a button is tapped (its click comes when its click animation ends); a plain clickable
	/// (a pot, a list row, a top menu button) calls CUIManager with its ids as its CUIOnClick does.</summary>
	public static void Press(CUIManager.UI_PARTS_ID parts, int userId)
	{
		CUIButtonClickAnimation button = null;
		Assert.True(Session.RunUntil(() => !CFade.Instance.IsFade() && !Animating()
			&& ((button = TownSession.Button(parts, userId)) != null || Clickable(parts, userId)), Patience), "no " + parts + " " + userId + " in " + Screen());
		if (button != null)
		{
			Assert.True(UICamera.Tap(button.gameObject), "cannot tap " + parts + " " + userId);
			Player.Host.Frames(15);
		}
		else
		{
			CSingleton<CUIManager>.Instance.CallOnClick(parts, userId);
			Player.Host.Frames(2);
		}
	}

	/// <summary>An active CUIOnClick with that user id, of that part or left at NUM (a placeholder
	/// prefab's, which belongs to the part that made it).</summary>
	static bool Clickable(CUIManager.UI_PARTS_ID parts, int userId)
	{
		return UnityEngine.Object.FindObjectsOfType<CUIOnClick>().Any(c => c.gameObject.activeInHierarchy && c.userId == userId
			&& (c.uiPartsId == parts || c.uiPartsId == CUIManager.UI_PARTS_ID.NUM));
	}

	static bool Animating()
	{
		return UnityEngine.Object.FindObjectsOfType<UITweener>().Any(t => t.enabled && t.gameObject.activeInHierarchy);
	}

	/// <summary>Whether the screen comes to show that text (a label holding it).</summary>
	public static bool Shows(string text)
	{
		return Session.RunUntil(() => Session.Shows(text), 300);
	}

	public static void WaitFor(CMix.STATE state)
	{
		Assert.True(Session.RunUntil(() => Application.loadedLevelName == "Mix" && CMix.State == state, Patience), "waiting for " + state + " in " + Screen());
	}
}
