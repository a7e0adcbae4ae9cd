/*
 * Fills the attached popup list with the names of the localization language assets and selects the
 * current language, then registers this object's OnLanguageSelection as the list's callback so
 * that a pick changes the current language.
 */
using UnityEngine;

/// <summary>
/// Language selection is a quick example of how you can use UIPopupList in your UI.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		UpdateList();
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	void UpdateList ()
	{
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null entries are skipped, so a list position need not match an index in the
				// languages array.
				if (asset != null) mList.items.Add(asset.name);
			}
			mList.selection = Localization.instance.currentLanguage;
		}
	}

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
			Localization.instance.currentLanguage = language;
	}
}
