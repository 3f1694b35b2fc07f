/*
 * Fills the attached NGUI popup list with the names of the localization language assets and
 * selects the current language. Whenever another entry is picked, it switches Localization's
 * current language to match.
 */
using UnityEngine;

/// <summary>
/// Turns the attached popup list into a language selection list.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// The list's own items are replaced only when Localization has at least one language;
		// otherwise they stay as set in the editor.
		if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null slots are skipped, so the popup can hold fewer items than there are
				// language entries.
				if (asset != null) mList.items.Add(asset.name);
			}

			mList.value = Localization.instance.currentLanguage;
		}

		// The change handler is registered even when no languages were found.
		EventDelegate.Add(mList.onChange, OnChange);
	}

	void OnChange()
	{
	        if (Localization.instance != null)
        	{
			// UIPopupList.current is the list raising onChange, so its value is the newly picked
			// language name.
			Localization.instance.currentLanguage = UIPopupList.current.value;
		}
	}
}
