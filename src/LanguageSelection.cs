using UnityEngine;

/// <summary>
/// Language selection screen works by populating the UIPopupList with a list of available languages.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// Automatically populate the list with the list of known languages
		if (Localization.knownLanguages != null)
		{
			// Inspector items are replaced only when known languages exist.
			mList.items.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			// Shows the current language as selected.
			mList.value = Localization.language;
		}

		// Subscribe to the change notification
		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// current is the popup that raised the change.
	/// </summary>
	void OnChange () { Localization.language = UIPopupList.current.value; }
}
