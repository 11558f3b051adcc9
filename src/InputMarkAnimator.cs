/*
 * Bobs an input marker up and down while fading the parent NamePanelItem's CanvasGroup out and
 * back in, in an endless loop. StartSwing launches the loop after a delay. EndSwing stops it,
 * kills running tweens on the marker and on that group, and snaps both to their resting state.
 * Start must have cached the references before either call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class InputMarkAnimator : MonoBehaviour
{
	NamePanelItem		m_Input;
	RawImage			m_RawImage;
	RectTransform		m_RectTrans;
	Coroutine			m_SwingCoroutine;

	/// <summary>
	/// 点滅開始
	/// </summary>
	/// <param name="delay">ディレイ</param>
	public void		StartSwing( float delay ) 
	{
		// The handle is kept so that EndSwing can stop this loop.
		m_SwingCoroutine	= StartCoroutine( _Swing(delay) );
	}

	/// <summary>
	/// 点滅終了
	/// </summary>
	public void		EndSwing()
	{
		StopCoroutine( m_SwingCoroutine );
		m_RectTrans.DOKill();
		m_Input.CanvasGroup.DOKill();

		// The resting height of 115 is the same value each swing cycle ends on.
		transform.localPosition = new Vector3( 0f, 115f, 0f );
		m_RawImage.color		= new Color( 1, 1, 1, 1 );
	}

	void		Start () 
	{
		m_Input		= transform.parent.GetComponent<NamePanelItem>();
		m_RawImage	= GetComponent<RawImage>();
		m_RectTrans	= GetComponent<RectTransform>();
	}

	IEnumerator	_Swing( float delay )
	{
		yield return new WaitForSeconds( delay );

		while( true )
		{
			m_RectTrans.DOAnchorPosY( 100, 1.25f ).SetEase( Ease.InCubic );
			m_Input.FadeOut( 1.25f );
            yield return new WaitForSeconds( 1.25f );

			m_RectTrans.DOAnchorPosY( 125, 0.1f ).SetEase( Ease.OutExpo );
            yield return new WaitForSeconds( 0.1f );

			m_RectTrans.DOAnchorPosY( 115, 0.5f ).SetEase( Ease.OutExpo );
			m_Input.FadeIn( 0.5f );
			// The wait is 1.5 s but the fade-in lasts only 0.5 s, so the marker rests for 1 s. A
			// full cycle takes 1.25 + 0.1 + 1.5 = 2.85 s.
			yield return new WaitForSeconds( 1.5f );
        }
	}
}
