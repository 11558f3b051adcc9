/*
 * Shows and hides a talk panel. The whole CanvasGroup fades in or out. The name label fades with a
 * fixed light-blue tint, while ShowNavit switches the Navit object and a loading light on or off
 * together.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TalkPanel : MonoBehaviour 
{
	public GameObject Navit;
    public GameObject TalkField;
    public Text NavitName;
    public Text TalkText;
	public CanvasGroup CanvasGroup;

	
	public void Reset()
    {
		Navit.SetActive(false);
		CanvasGroup.alpha = 0f;
		TalkText.SetAlpha(0f);
		NavitName.SetAlpha(0f);
	}

	public void ShowNavit(bool show)
    {
		SingletonMonoBehaviour<LightManager>.Instance.SimpleLight(eLIGHTTYPE.LOADING, show);
		Navit.SetActive(show);
	}

    public void FadeInToPanel(float time)
    {
		// DOKill cancels any fade still running on the group so that two fades never fight, and
		// OnStart forces the starting alpha so each fade begins fully hidden or fully shown.
		CanvasGroup.DOKill();
        CanvasGroup.DOFade(1f, time).SetEase(Ease.OutQuint).
        OnStart(()=>{CanvasGroup.alpha = 0f;});
    }

    public void FadeOutToPanel(float time)
    {
		CanvasGroup.DOKill();
        CanvasGroup.DOFade(0f, time).SetEase(Ease.OutQuint).
		OnStart(()=>{CanvasGroup.alpha = 1f;});
    }

    public void FadeInToNavit(float time)
    {
		// The tint is set with zero alpha before the tween starts, so every fade-in begins
		// invisible whatever the label showed before.
		NavitName.color = new Color(178f/255f,227f/255f,240f/255f,0f);
		DOTween.ToAlpha(()=>NavitName.color, color=>NavitName.color=color, 1f, time)
			.SetEase(Ease.Linear).OnStart(()=>{ShowNavit(true);});
	}

    public void FadeOutToNavit(float time)
    {
		NavitName.color = new Color(178f/255f,227f/255f,240f/255f,1f);
		// Navit and the light are switched off when the fade starts, not when it ends, so only the
		// name label fades visibly.
		DOTween.ToAlpha(()=>NavitName.color, color=>NavitName.color=color, 0f, time)
			.SetEase(Ease.Linear).OnStart(()=>{ShowNavit(false);});
	}
}
