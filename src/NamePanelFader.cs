/*
 * Fades the CanvasGroup on the same object linearly, first snapping alpha to the start value so
 * that each fade covers its full range.
 */
using UnityEngine;
using DG.Tweening;

public class NamePanelFader : MonoBehaviour 
{
	CanvasGroup			_CanvasGroup;

	void	Awake( )
	{
		_CanvasGroup	= GetComponent<CanvasGroup>();
	}

	public	void	FadeIn( float time )
	{
		_CanvasGroup.alpha		= 0;
		_CanvasGroup.DOFade( 1, time ).SetEase( Ease.Linear );
	}

	public	void	FadeOut( float time )
	{
		_CanvasGroup.alpha		= 1.0f;
		_CanvasGroup.DOFade( 0, time ).SetEase( Ease.Linear );
	}
}
