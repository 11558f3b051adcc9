/*
 * Resets the area info cross-fader to hidden and forwards area switches to it.
 */
using UnityEngine;

public class AreaSelectPanel : MonoBehaviour {

    public AreaInfoCrossFader m_Fader;

    public void Init()
    {
        // After this, the next Switch fades in AreaInfos[1] alone.
        m_Fader.First = true;
        m_Fader.CurrentIndex = 0;
        m_Fader.AreaInfos[0].Alpha(0);
        m_Fader.AreaInfos[1].Alpha(0);
    }

    public void Switch(Sprite sprite, string name, string lead)
    {
        m_Fader.CrossFade(sprite, name, lead);
    }

}
