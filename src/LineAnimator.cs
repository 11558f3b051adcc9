/*
 * Sweeps a RawImage's U offset over and over: a coroutine starts a one-second tween every three
 * seconds, the tween writes m_vUV, and Update applies m_vUV while Active is set.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LineAnimator : MonoBehaviour
{
	public bool Active;
	public Vector2 StartUV;
	/// <summary>
	/// Used as a range, not a point: x is the sweep's start value and y its end value.
	/// </summary>
	public Vector2 MoveUV;

	private UnityEngine.UI.RawImage m_RawImage;
	private Vector2 m_vUV = Vector2.zero;
	private Coroutine m_FlowGlossCoroutine;

    public void Begin( float delay )
	{
		Active = true;
		m_FlowGlossCoroutine = StartCoroutine(_FlowGloss(delay));
    }
	public void End()
	{
		Active = false;
		StopCoroutine(m_FlowGlossCoroutine);
		m_RawImage.SetAlpha( 0f );
	}

    void Start()
	{
		Active = false;
		m_RawImage = GetComponent<UnityEngine.UI.RawImage>();
		m_RawImage.SetUV( StartUV );
		m_vUV = StartUV;
	}

	void Update ()
	{
		if(Active == true)
		{
			m_RawImage.SetUV( m_vUV );
		}
	}
	IEnumerator _FlowGloss(float delay)
	{
		yield return new WaitForSeconds(delay);

		while(true)
		{
            _Gloss( 1f );
            // The tween is not awaited, so each cycle is a 1 s sweep followed by about 2 s of
            // rest.
            yield return new WaitForSeconds( 3f );
		}
	}

	void _Gloss(float time)
	{
		float fGlow = MoveUV.x;

		DOTween.To( ()=>fGlow, i=>fGlow=i, MoveUV.y, time).SetEase(Ease.OutCubic)
			.OnUpdate
			(
				()=>
				{
					_ChangeUV( fGlow );
				}
			);
	}
	void _ChangeUV( float uv )
	{
		m_vUV.x = uv;
	}
}
