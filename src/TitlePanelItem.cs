/*
 * Wraps a title UI element's CanvasGroup and RectTransform, giving instant show and hide plus
 * linear fades. FadeOutAndScaleTo grows the element to 1.25 scale while fading it out, then sets
 * IsComplete, which TitleLogin polls before logging in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class TitlePanelItem : MonoBehaviour 
{
	public bool IsComplete;

	CanvasGroup m_CanvasGroup;
	RectTransform m_RectTrans;


	void Awake()
    {
		// Components are cached in Awake, so these methods already work when called from other
		// objects' Start.
		m_CanvasGroup = GetComponent<CanvasGroup>();
		m_RectTrans = GetComponent<RectTransform>();
    }

	void Start()
    {
		IsComplete = false;
    }

    public void Show()
    {
        m_CanvasGroup.alpha = 1f;
    }

    public void Hide()
    {
        m_CanvasGroup.alpha = 0f;
    }

    public void FadeIn(float time)
    {
		m_CanvasGroup.alpha = 0f;
        m_CanvasGroup.DOFade(1f, time).SetEase(Ease.Linear);
    }

    public void FadeOut(float time)
    {
        m_CanvasGroup.alpha = 1f;
        m_CanvasGroup.DOFade(0f, time).SetEase(Ease.Linear);
    }

    public void FadeOutAndScaleTo(float time)
    {
		m_RectTrans.DOScaleX(1.25f, time).SetEase(Ease.OutExpo);
		m_RectTrans.DOScaleY(1.25f, time).SetEase(Ease.OutExpo);
        m_CanvasGroup.alpha = 1f;
        m_CanvasGroup.DOFade(0f, time).SetEase(Ease.Linear).
		OnComplete(()=>{IsComplete = true;});
    }
}
