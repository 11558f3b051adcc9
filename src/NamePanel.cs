/*
 * Staggers the entrance and exit of four NamePanelItems with DOTween. ShowAll grows each item to
 * full scale, slides its anchored Y to 0 and fades it in, with each item starting 0.25 s after the
 * previous one. HideAll shrinks each item to 0.875 and fades it out with staggered delays. When
 * the last item's X-scale tween completes it sets Hide, which UserNameCreator polls to know the
 * exit has finished.
 */
using UnityEngine;
using DG.Tweening;

public class NamePanel : MonoBehaviour 
{
	public	GameObject				YourName;
	public	GameObject				Input;
	public	GameObject				Form;
	public	GameObject				Buttons;
	/// <summary>
	/// ShowAll and HideAll index this directly at 0 to 3, so fewer than four entries throws
	/// IndexOutOfRangeException.
	/// </summary>
	public	NamePanelItem[]			Items;
	/// <summary>
	/// Stays false until HideAll's last scale tween completes. It is reset to false only in Start.
	/// </summary>
	public	bool					Hide;

	void		Start()
	{
		Hide	= false;
	}


	public	void		ShowAll()
	{
		float	duration		= 1.0f;
		float	delayTime		= 0f;
		// Items start at 0, 0.25, 0.5 and 0.75 s and each runs for 1 s, so the whole entrance
		// lasts 1.75 s.
		Items[0].RectTrans.DOScaleX		( 1f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[0].RectTrans.DOScaleY		( 1f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[0].RectTrans.DOAnchorPosY	( 0f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[0].FadeIn					( duration, delayTime );

		delayTime		= 0.25f;
		Items[1].RectTrans.DOScaleX		( 1f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[1].RectTrans.DOScaleY		( 1f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[1].RectTrans.DOAnchorPosY	( 0f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[1].FadeIn					( duration, delayTime );

		delayTime		= 0.5f;
		Items[2].RectTrans.DOScaleX		( 1f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[2].RectTrans.DOScaleY		( 1f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[2].RectTrans.DOAnchorPosY	( 0f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[2].FadeIn					( duration, delayTime );

		delayTime		= 0.75f;
		Items[3].RectTrans.DOScaleX		( 1f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[3].RectTrans.DOScaleY		( 1f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[3].RectTrans.DOAnchorPosY	( 0f, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[3].FadeIn					( duration, delayTime );
	}

	public	void		HideAll()
	{
		float	duration		= 1.0f;
		float	scale			= 0.875f;
		float	delayTime		= 0.2f;
		float	fadeDelayTime	= 0f;
		// Scale delays run from 0.2 to 0.5 s, while fade delays run earlier, from 0 to 0.3 s. Each
		// item therefore starts fading before it starts shrinking.
		Items[0].RectTrans.DOScaleX		( scale, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[0].RectTrans.DOScaleY		( scale, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[0].FadeOut				( duration, fadeDelayTime );

		delayTime		= 0.3f;
		fadeDelayTime	= 0.1f;
		Items[1].RectTrans.DOScaleX		( scale, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[1].RectTrans.DOScaleY		( scale, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[1].FadeOut				( duration, fadeDelayTime );

		delayTime		= 0.4f;
		fadeDelayTime	= 0.2f;
		Items[2].RectTrans.DOScaleX		( scale, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[2].RectTrans.DOScaleY		( scale, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[2].FadeOut				( duration, fadeDelayTime );

		delayTime		= 0.5f;
		fadeDelayTime	= 0.3f;
		// Item 3's scale has the latest end at 0.5 + 1 = 1.5 s, while the latest fade ends at 0.3
		// + 1 = 1.3 s. Hooking this tween therefore signals that every HideAll tween is done.
		Items[3].RectTrans.DOScaleX		( scale, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo ).OnComplete( () => _FinishHide() );
		Items[3].RectTrans.DOScaleY		( scale, duration  ).SetDelay( delayTime ).SetEase( Ease.OutExpo );
		Items[3].FadeOut				( duration, fadeDelayTime );
	}

	private	void		_FinishHide()
	{
		Hide	= true;
	}
}
