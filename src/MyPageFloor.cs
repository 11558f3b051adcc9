/*
 * Switches between two images, enabling On and disabling Off when active, and the reverse
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyPageFloor : MonoBehaviour
{
    public Image On;
    public Image Off;

    public void Active(bool active)
    {
        if (active)
        {
            On.enabled = true;
            Off.enabled = false;
        }
        else
        {
            On.enabled = false;
            Off.enabled = true;
        }
    }
}
