// The host's part: what the game's button prefabs hold and their placeholders don't. A button
// prefab wires the NGUI click its object receives (the onClick list of its CUIButton or
// CUIOnClickMonoBehaviour) to its CUIButtonClickAnimation.OnClickAnimation: the click animation
// and sound, then its CUIOnClick tells CUIManager the button's part and user id. A tap that
// reached such a button whose click lists hold nothing calls it, as that wiring does.
using System.Linq;
using UnityEngine;

namespace Player
{
	static class ButtonPrefabs
	{
		internal static void Clicked(GameObject go)
		{
			CUIButtonClickAnimation button = go.GetComponents<CUIButtonClickAnimation>().FirstOrDefault();
			if (button == null) return;
			bool wired = go.GetComponents<CUIButton>().Any(b => b.onClick.Count > 0)
				|| go.GetComponents<CUIOnClickMonoBehaviour>().Any(b => b.onClick.Count > 0);
			if (!wired) button.OnClickAnimation();
		}
	}
}
