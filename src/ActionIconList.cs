/*
 * Picks one of the Icons sprites and the matching Width for an action button from the label's
 * character count. Japanese labels use different length cut-offs from other languages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionIconList : MonoBehaviour
{
    public Sprite[] Icons;
    public float[] Width;
    public Image ActionIcon;

    public void SwitchIcon(int len)
    {
        if(SingletonMonoBehaviour<LocalizeManager>.Instance.GetCurrentLanguage() == Localization.CountryCodeKey.Jp)
        {
            _LengthCheckJp(len);
        }
        else
        {
            _LengthCheckUs(len);
        }
    }
    private void _LengthCheckJp(int len)
    {
        // Japanese: lengths 1, 2 and 3 give icons 0, 1 and 2, and longer labels give icon 3. A
        // length of 0 leaves the image unchanged.
        if (len > 3)
        {
            _ApplyIcon(3);
        }
        else
        if (len == 3)
        {
            _ApplyIcon(2);
        }
        else
        if (len == 2)
        {
            _ApplyIcon(1);
        }
        else
        if (len == 1)
        {
            _ApplyIcon(0);
        }
    }

    private void _LengthCheckUs(int len)
    {
        // Other languages: 1 gives icon 0, 2 gives icon 1, 3 or 4 gives icon 2, and above 5 gives
        // icon 3. For example, "Walk" (4 characters) gets icon 2.
        if (len > 5)
        {
            _ApplyIcon(3);
        }
        else
        if (len > 2 && len < 5)
        {
            _ApplyIcon(2);
        }
        else
        if (len == 2)
        {
            _ApplyIcon(1);
        }
        else
        if (len == 1)
        {
            _ApplyIcon(0);
        }
    }

    private void _ApplyIcon(int index)
    {
        ActionIcon.sprite = Icons[index];

        ActionIcon.type = Image.Type.Simple;
        ActionIcon.preserveAspect = true;
        // Icons and Width are read at the same index, so each array needs at least four entries.
        // The height stays fixed at 94.5.
        ActionIcon.rectTransform.sizeDelta = new Vector2(Width[index], 94.5f);
    }
}
