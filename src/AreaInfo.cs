/*
 * Shows one area's icon, name and up to three lead lines on a canvas group, animating text changes
 * with DOTween scrambled-text reveals. It also fades the group and the name's outline glow in or
 * out: UpdateInfo sets content, FadeIn and FadeOut drive visibility, and Alpha snaps the panel
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AreaInfo : MonoBehaviour
{

    public CanvasGroup Infos;
    public Image Icon;
    public Text AreaName;
    public Text[] AreaLeads;
    public Shadow AreaNameOutline;

    public void Alpha(float a)
    {
        Infos.alpha = a;
        // Keeps the outline cyan but at zero alpha, so FadeIn's ToAlpha tweens, which change only
        // alpha, start from invisible.
        AreaNameOutline.effectColor = new Color(0,1,1,0);
    }

    public void UpdateInfo(Sprite sprite, string name, string lead)
    {
        SwitchIcon(sprite);

        AreaName.text = string.Empty;
        SetAreaName(name);

        // Clearing first makes each reveal start from empty; this overload assumes at least three
        // lead Text entries.
        AreaLeads[0].text = string.Empty;
        AreaLeads[1].text = string.Empty;
        AreaLeads[2].text = string.Empty;
        SetAreaLead(lead);
    }

    public void UpdateInfo(string name, string lead)
    {
        SetAreaName(name);
        SetAreaLead(lead);
    }

    public void SwitchIcon(Sprite sprite)
    {
        this.Icon.sprite = sprite;
    }
    public void SetAreaName(string name)
    {
        AreaName.DOText(name, 1.0f, true, ScrambleMode.Custom, "QWERTYUIOPASDFGHJKLZXCVBNM<>_@+-=*[]%$#?/").SetEase(Ease.InOutExpo);
    }

    public void SetAreaLead(string lead)
    {
        var leads = lead.Split(new string[] { "@" }, System.StringSplitOptions.None);
        for (int i =0; i < leads.Length; i++)
        {
            AreaLeads[i].DOText(leads[i], 1.0f, true, ScrambleMode.Custom, "qwertyuiopasdfghjklzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM<>_@+-=*[]%$#?/").SetEase(Ease.InOutExpo);
        }
    }

    public void FadeIn(float time)
    {
        var o = new DOGetter<Color>(() => { return AreaNameOutline.effectColor; });
        var s = new DOSetter<Color>((Color color) => { AreaNameOutline.effectColor = color; });

        float AreaNameOutlineMin = 8f / 255f;
        float AreaNameOutlineMax = 32f / 255f;
        // With time 1, the outline rises to 32/255 alpha by 1 s alongside the group fade, then
        // this completion tween settles it to 8/255 by 1.125 s.
        Infos.DOFade(1.0f, time).SetEase(Ease.OutSine).OnComplete (() =>
        {
            DOTween.ToAlpha (o, s, AreaNameOutlineMin, time*(1.0f/8)) ;
        });;

        DOTween.ToAlpha(o, s, AreaNameOutlineMax, time).SetEase(Ease.InExpo);


    }

    public void FadeOut(float time)
    {
        var o = new DOGetter<Color>(() => { return AreaNameOutline.effectColor; });
        var s = new DOSetter<Color>((Color color) => { AreaNameOutline.effectColor = color; });

        Infos.DOFade(0.0f, time).SetEase(Ease.OutSine);
        DOTween.ToAlpha(o, s, 0, time).SetEase(Ease.InExpo);
    }
}
