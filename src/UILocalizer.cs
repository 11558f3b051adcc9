using UnityEngine;
using UnityEngine.UI;
using Localization;

// Puts the current language's text, font, size and line spacing for Key on this object's Text:
// once at start (after LocalizeManager has built its tables), and again on each language change.
public class UILocalizer : MonoBehaviour
{
	public LocalizeKey Key;

	void Start()
	{
		Apply();
	}

	public void Apply()
	{
		LocalizeTextContents contents = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(Key);
		Text text = GetComponent<Text>();
		if (contents == null || text == null)
		{
			return;
		}
		text.text = contents.Content;
		text.font = SingletonMonoBehaviour<LocalizeManager>.Instance.GetTextFont(contents.Font);
		text.fontSize = contents.Size;
		text.lineSpacing = contents.Linespacing;
	}
}
