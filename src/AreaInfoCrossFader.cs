/*
 * Alternates two AreaInfo panels so new content fades in on one while the other fades out and
 * scrambles to empty; the first call after Init only fades in.
 */
using UnityEngine;

public class AreaInfoCrossFader : MonoBehaviour {

    public AreaInfo[] AreaInfos;
    public int CurrentIndex;
    public bool First = true;

    public void CrossFade(Sprite sprite, string name, string lead)
    {
        // When index 0 is current, panel 1 takes the new info and panel 0 hides, and the other way
        // round.
        if (CurrentIndex == 0)
        {
            _SwitchInfos(1, 0, sprite, name, lead);
        }
        else
        {
            _SwitchInfos(0, 1, sprite, name, lead);
        }
    }

    void _FadeInOnly(Sprite sprite, string name, string lead)
    {
        AreaInfos[CurrentIndex].FadeIn(1.0f);
        AreaInfos[CurrentIndex].UpdateInfo(sprite, name, lead);
        First = false;
    }

    void _SwitchInfos(int index,int invisible , Sprite sprite, string name, string lead)
    {
        CurrentIndex = index;

        if (First)
        {
            _FadeInOnly(sprite,name,lead);
            return;
        }
        AreaInfos[CurrentIndex].FadeIn(1.0f);
        AreaInfos[invisible].FadeOut(1.0f);
        AreaInfos[CurrentIndex].UpdateInfo(sprite,name,lead);
        // "@@" splits into three empty strings, blanking all three lead lines.
        AreaInfos[invisible].UpdateInfo(string.Empty, "@@");
    }
}
