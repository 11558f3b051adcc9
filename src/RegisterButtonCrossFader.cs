/*
 * Swaps the register button between an inactive image and an active image with 2-second linear
 * alpha cross-fades. The EventTrigger is enabled only in the active state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class RegisterButtonCrossFader : MonoBehaviour 
{
	public	EventTrigger		RegiterButtonEvent;
	public	Image				NonActive;
	public	Image				Register;
	
	/// <summary>
	/// Set by CrossFade and cleared by Reset, so a repeated call in the same state returns early
	/// instead of restarting the fades on every input change.
	/// </summary>
	bool	m_bCrossFade;
	
	float	CrossFadeTime	= 2.0f;


	public	void	CrossFade()
	{
		if( m_bCrossFade ) return;

		NonActive.SetAlpha( 1 );
		Register.SetAlpha( 0 );
		DOTween.ToAlpha( ()=> NonActive.color, color => NonActive.color = color, 0, CrossFadeTime ).SetEase( Ease.Linear );
		DOTween.ToAlpha( ()=> Register.color,  color => Register.color	 = color, 1, CrossFadeTime ).SetEase( Ease.Linear );
		// Taps are accepted immediately, before the 2 s fade has finished.
		RegiterButtonEvent.enabled	= true;

		m_bCrossFade			= true;
	}
	public	void	Reset()
	{
		if( !m_bCrossFade ) return;

		NonActive.SetAlpha( 0 );
		Register.SetAlpha( 1 );
		DOTween.ToAlpha( ()=> NonActive.color, color => NonActive.color = color, 1, CrossFadeTime ).SetEase( Ease.Linear );
		DOTween.ToAlpha( ()=> Register.color, color => Register.color = color, 0, CrossFadeTime ).SetEase( Ease.Linear );
		RegiterButtonEvent.enabled	= false;

		m_bCrossFade			= false;
	}


	void	Start()
	{
		m_bCrossFade				= false;
		RegiterButtonEvent.enabled	= false;
	}
}
