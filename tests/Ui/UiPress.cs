using System.Linq;
using UnityEngine;

// Test helper (part ui): a player's tap on one of the game's buttons, found by the part and user
// id it reports to CUIManager (as the screens set them, SetPartsUserId) rather than by its path
// (the buttons of a screen share one prefab name). As a player does, a tap waits until the
// button's screen has come to rest (no tween still moves it or its parents); the tap itself is
// NGUI's (UICamera.Tap: it needs the button's collider on).
public static class UiPress
{
	/// <summary>The active button reporting that part and user id, or null.</summary>
	public static CUIButtonClickAnimation Button(CUIManager.UI_PARTS_ID parts, int userId)
	{
		return Object.FindObjectsOfType<CUIButtonClickAnimation>().FirstOrDefault(b => b.gameObject.activeInHierarchy
			&& b.onClick != null && b.onClick.uiPartsId == parts && b.onClick.userId == userId);
	}

	static bool AtRest(Transform t)
	{
		for (; t != null; t = t.parent)
			if (t.GetComponents<UITweener>().Any(tw => tw.enabled)) return false;
		return true;
	}

	/// <summary>Taps the button reporting that part and user id; false when there is none or it
	/// can't be tapped yet.</summary>
	public static bool Press(CUIManager.UI_PARTS_ID parts, int userId)
	{
		CUIButtonClickAnimation button = Button(parts, userId);
		return button != null && AtRest(button.transform) && UICamera.Tap(button.gameObject);
	}
}
