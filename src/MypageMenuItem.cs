/*
 * Shows one of two icons: Reset enables icon 0, Switch enables icon 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MypageMenuItem : MonoBehaviour
{
    public Image[] Icons;

    public void Reset()
    {
        Icons[0].enabled = true;
        Icons[1].enabled = false;
    }

    public void Switch()
    {
        Icons[0].enabled = false;
        Icons[1].enabled = true;
    }
}
