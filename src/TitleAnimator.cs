/*
 * Runs the title intro as a chain: the shared mini planet moves and scales into place, the logo
 * scales and fades in, then the sub panel and line animation appear. _Complete then enables the
 * start button and the planet's rotation. A click, or Enable being false, skips to that end state
 * by killing tweens and writing final values. m_bSkip makes every step return early once the intro
 * has completed or been skipped. CompleteTitleAnimation is the later exit animation, which zooms
 * the planet and logo slightly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;


public class TitleAnimator : MonoBehaviour 
{
	public bool Enable;
	public GameObject TitleLogo;
	public TitlePanelItem[] Items;
	public LineAnimator LineAnimator;

	public EventTrigger StartButtonEvent;
	public EventTrigger TermsOfLinkEvent;

	public float PlanetsTime;
	public float TitleLogoTime;
	public float SubPanelTime;

	public bool IsComplete;

	RectTransform m_TitleLogoRectTrans;
    Image m_TitleLogo;

    bool m_bSkip;


    void Start ()
	{
		_Init();
	}
	
	void Update () 
	{
		// Every left click calls _Skip, even after completion; the m_bSkip check there turns later
		// clicks into no-ops.
		if(Input.GetMouseButtonDown(0))
		{
			_Skip();
		}
	}

	public void CompleteTitleAnimation()
	{
		SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.transform.DOScaleX(1.125f, 1f).SetEase(Ease.OutSine);
		SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.transform.DOScaleY(1.125f, 1f).SetEase(Ease.OutSine);
		SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.transform.DOScaleZ(1.125f, 1f).SetEase(Ease.OutSine);

		m_TitleLogoRectTrans.DOScaleX(1.125f, 1f).SetEase(Ease.OutSine);
		m_TitleLogoRectTrans.DOScaleY(1.125f, 1f).SetEase(Ease.OutSine);

		Items[0].FadeOutAndScaleTo(1f);
		Items[2].FadeOut(1f);
	}

	void _Skip()
    {
		if(m_bSkip == true) { return; }
		
		// KillAll stops every DOTween tween, not only this intro's, before the final transforms
		// are written.
		DOTween.KillAll();

		SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.transform.localPosition = Vector3.zero;
		SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.transform.localScale = Vector3.one;

		TitleLogo.SetActive(true);
        TitleLogo.transform.localScale = new Vector3(1f, 1f, 1f);
        TitleLogo.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

		Items[1].Show();
		LineAnimator.Begin(0f);

		_Complete();
    } 

	void _Init()
	{
		m_bSkip = false;
		IsComplete = false;
		m_TitleLogoRectTrans = TitleLogo.GetComponent<RectTransform>();
        m_TitleLogo = TitleLogo.GetComponent<Image>();

		// When Enable is false, the skip is scheduled by name 0.1 seconds later, so the intro
		// starts briefly and then jumps to its end.
		if(Enable == false) { Invoke("_Skip", 0.1f); }

		_MovePlanet();
	}

	void _MovePlanet()
    {
		if(m_bSkip == true) { return; }
		SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.transform.DOLocalMoveZ(0f, PlanetsTime).SetEase(Ease.OutExpo);
		SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.transform.DOScaleX(1f, PlanetsTime).SetEase(Ease.OutCubic);
		SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.transform.DOScaleY(1f, PlanetsTime).SetEase(Ease.OutCubic);
		SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.transform.DOScaleZ(1f, PlanetsTime).SetEase(Ease.OutCubic);

		_ShowLogo();
	}

    void _ShowLogo()
    {
		if(m_bSkip == true) { return; }
		float offsetTime = 5f;
		// The logo begins offsetTime seconds before the planet tween ends; for example, a
		// PlanetsTime of 8 gives a delay of 3 seconds.
		m_TitleLogoRectTrans.DOScaleX(1f, TitleLogoTime).SetDelay(PlanetsTime - offsetTime);
		m_TitleLogoRectTrans.DOScaleY(1f, TitleLogoTime).SetDelay(PlanetsTime - offsetTime);
		DOTween.ToAlpha(()=>m_TitleLogo.color, color=>m_TitleLogo.color=color, 1f, TitleLogoTime)
		.SetDelay(PlanetsTime - offsetTime).SetEase(Ease.Linear).OnComplete(()=>{_ShowUI();});
    }

	void _ShowUI()
    {
		if(m_bSkip == true) { return; }

		Items[1].FadeIn(SubPanelTime);
		LineAnimator.Begin(SubPanelTime);
		
        // Completion is marked as soon as the sub panel fade starts, so the start button is
        // enabled while the fade is still running.
        _Complete();
    }

    void _Complete()
    {
		m_bSkip = true;
		IsComplete = true;
        StartButtonEvent.enabled = true;
        // The mini planet's child at index 1 must carry a MiniPlanetRotator; it starts spinning
        // only after the intro is done.
        SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.GetChild(1).GetComponent<MiniPlanetRotator>().Active = true;
    }
}
