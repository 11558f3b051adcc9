/*
 * Runs linear CanvasGroup fades, optionally delayed, that SystemInputAnimator uses to stage its
 * panels.
 */
using UnityEngine;
using DG.Tweening;

public class InputPanelItem : MonoBehaviour 
{
	public RectTransform	RectTrans = null;
	public CanvasGroup		CanvasGroup = null;

    public void FadeIn(float time)
    {
        // Forcing the start alpha makes each fade cover the full range, whatever the current
        // alpha.
        CanvasGroup.alpha = 0f;
        CanvasGroup.DOFade(1f, time).SetEase(Ease.Linear);
    }
    public void FadeOut(float time)
    {
        CanvasGroup.alpha = 1f;
        CanvasGroup.DOFade(0f, time).SetEase(Ease.Linear);
    }

    public void FadeIn(float time, float delayTime)
    {
        // The start alpha applies at once, so the item stays hidden during the delay.
        CanvasGroup.alpha = 0f;
        CanvasGroup.DOFade(1f, time).SetDelay(delayTime).SetEase(Ease.Linear);
    }
    public void FadeOut(float time, float delayTime)
    {
        CanvasGroup.alpha = 1f;
        CanvasGroup.DOFade(0f, time).SetDelay(delayTime).SetEase(Ease.Linear);
    }
}
