/*
 * Fades an assigned CanvasGroup in or out with OutQuint easing after a delay, starting from
 * whatever alpha it currently has.
 */
using UnityEngine;
using DG.Tweening;

public class SuccessPanelFader : MonoBehaviour 
{

	public	RectTransform		RectTrans;
	public	CanvasGroup			CanvasGroup;

	public	void	FadeIn( float time, float delayTime )
	{
		CanvasGroup.DOFade( 1, time ).SetDelay( delayTime ).SetEase( Ease.OutQuint );
	}

	public	void	FadeOut( float time, float delayTime )
	{
		CanvasGroup.DOFade( 0, time ).SetDelay( delayTime ).SetEase( Ease.OutQuint );
	}

}
