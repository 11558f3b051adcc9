/*
 * Caches its own RectTransform and CanvasGroup for NamePanel and InputMarkAnimator to tween, and
 * offers linear fades that snap alpha to the start value first.
 */
using UnityEngine;
using DG.Tweening;

public class NamePanelItem : MonoBehaviour {

	public	RectTransform		RectTrans;
	public	CanvasGroup			CanvasGroup;

	void	Awake()
	{
		RectTrans	= GetComponent<RectTransform>();
		CanvasGroup	= GetComponent<CanvasGroup>();
	}


	public	void	FadeIn( float time )
	{
		CanvasGroup.alpha		= 0;
		CanvasGroup.DOFade( 1, time ).SetEase( Ease.Linear );
	}

	public	void	FadeOut( float time )
	{
		CanvasGroup.alpha		= 1.0f;
		CanvasGroup.DOFade( 0, time ).SetEase( Ease.Linear );
	}

	public	void	FadeIn( float time, float delayTime )
	{
		// Alpha jumps to 0 at call time, not after the delay, so the item stays hidden while it
		// waits.
		CanvasGroup.alpha		= 0;
		CanvasGroup.DOFade( 1, time ).SetDelay( delayTime ).SetEase( Ease.Linear );
	}

	public	void	FadeOut( float time, float delayTime )
	{
		CanvasGroup.alpha		= 1.0f;
		CanvasGroup.DOFade( 0, time ).SetDelay( delayTime ).SetEase( Ease.Linear );
	}
}
