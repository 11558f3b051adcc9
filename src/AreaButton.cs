/*
 * Drives a selectable area's two visuals. A frame Image's enabled flag marks selection, and a
 * CanvasGroup overlay marks the decided state. Selecting fades the frame out and the overlay in
 * over half a second. Reset kills those tweens and restores an opaque frame and a hidden overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AreaButton : MonoBehaviour 
{
	public Image Frame;
	public CanvasGroup Decided;

	Tween[] m_CrossFadeTween = new Tween[2];


	/// <summary>
	/// Selection is read from whether the frame is disabled, so it follows ActiveFrame calls, not
	/// the fade started by SelectDecided.
	/// </summary>
	public bool IsSelected()
    {
		return !Frame.enabled;
	}
	
	public void SelectDecided()
    {
		_Play();
	}

	public void Reset()
    {
		// Killing the tweens first stops a running fade from overwriting the color and alpha set
		// just below.
		DOTween.Kill(Frame);
		DOTween.Kill(Decided);

		Frame.color = new Color(1f,1f,1f,1f);
		ActiveDecided(false);
	}

	public void ActiveFrame(bool active)
    {
		Frame.enabled = active;
	}

    public void ActiveDecided(bool active)
    {
		if(active) { Decided.alpha = 1f; }
		else { Decided.alpha = 0f; }
	}

	void _Play()
    {
		float time = 0.5f;
		Frame.DOFade(0f, time).SetEase(Ease.OutCirc);
		Decided.DOFade(1f, time).SetEase(Ease.OutCirc);
	}

	void _PlayAndBlink()
    {
		float time = 0.5f;
		float blinkTime = 0.0625f;
		Frame.DOFade(0f, time).SetEase(Ease.OutCirc).OnComplete(()=>
			{Frame.DOFade(1f, blinkTime).SetEase(Ease.OutCubic).SetLoops(2, LoopType.Restart).OnComplete(()=>
				{Frame.DOFade(0f, blinkTime).SetEase(Ease.OutCubic);});});

		Decided.DOFade(1f, time).SetEase(Ease.OutCirc).OnComplete(()=>
			{Decided.DOFade(0f, blinkTime).SetEase(Ease.OutCubic).SetLoops(2, LoopType.Restart).OnComplete(()=>
				{Decided.DOFade(1f, blinkTime).SetEase(Ease.OutCubic);});});
	}
}
