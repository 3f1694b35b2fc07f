using System.Linq;
using UnityEngine;

// Test helper (part ui): a player's press on one of the game's buttons. On the device a button's
// prefab wires the NGUI click it receives to CUIButtonClickAnimation.OnClickAnimation (the click
// animation, its sound, then CUIOnClick -> CUIManager.CallOnClick with the button's part and user
// id); the placeholder prefabs hold no such wiring, so a test presses a button by calling what
// that wiring calls. Buttons are found by the part and user id they report, as the screens set
// them (SetPartsUserId). As a player does, a press waits until the button takes touches (its
// collider is on) and its screen has come to rest (no tween still moves it or its parents).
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

	/// <summary>Presses the button reporting that part and user id; false when there is none or it
	/// can't be pressed yet.</summary>
	public static bool Press(CUIManager.UI_PARTS_ID parts, int userId)
	{
		CUIButtonClickAnimation button = Button(parts, userId);
		if (button == null) return false;
		Collider collider = button.GetComponent<Collider>();
		if (collider == null || !collider.enabled || !AtRest(button.transform)) return false;
		button.OnClickAnimation();
		return true;
	}
}
