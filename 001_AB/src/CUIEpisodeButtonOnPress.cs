/*
 * Forwards NGUI press events to the CUIEpisodeButtonController on this object or a parent, if
 * there is one.
 */
using UnityEngine;

public class CUIEpisodeButtonOnPress : MonoBehaviour
{
	void OnPress(bool pressed)
	{
		CUIEpisodeButtonController episodeButtonController = base.gameObject.GetComponentInParent<CUIEpisodeButtonController>();
		if (episodeButtonController != null)
		{
			episodeButtonController.OnPress(pressed);
		}
	}
};
