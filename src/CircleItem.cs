/*
 * Animates a circle Image's alpha with chained DOTween tweens and reports completion through two
 * public flags that Start clears. FadeOut fades to transparent after a delay and sets its flag at
 * the end. The blink methods nest each tween in the previous one's OnComplete, so the steps run
 * strictly in sequence. Each blink sequence ends with a fade to fully opaque over fadeTime, then
 * sets IsCompleteToFadeIn.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CircleItem : MonoBehaviour
{
    public Image Image;
    public RectTransform RectTrans;
    /// <summary>
    /// Both flags are set only at the end of their sequences and are never cleared after Start, so
    /// they stay true once the first sequence finishes.
    /// </summary>
    public bool IsCompleteToFadeIn;
    public bool IsCompleteToFadeOut;

    void Start()
    {
        IsCompleteToFadeIn = false;
        IsCompleteToFadeOut = false;
    }

    public void FadeOut(float time, float delayTime)
    {
        DOTween
            .ToAlpha(() => Image.color, alpha => Image.color = alpha, 0f, time)
            .SetDelay(delayTime)
            .SetEase(Ease.Linear)
            .OnComplete(() => { IsCompleteToFadeOut = true; });
    }

    /// <summary>
    /// Steps are: delay, fade to 1 over time, fade to 0 over time, then fade to 1 over fadeTime.
    /// With delayTime 1, time 0.2 and fadeTime 0.5, the flag is set after 1.9 seconds.
    /// </summary>
    public void BlinkOnceToFadeIn(float time, float delayTime, float fadeTime)
    {
        DOTween
            .ToAlpha(() => Image.color, alpha => Image.color = alpha, 1f, time)
            .SetDelay(delayTime)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                DOTween
                    .ToAlpha(() => Image.color, alpha => Image.color = alpha, 0f, time)
                    .SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        DOTween
                            .ToAlpha(() => Image.color, alpha => Image.color = alpha, 1f, fadeTime)
                            .SetEase(Ease.Linear)
                            .OnComplete(() => { IsCompleteToFadeIn = true; });
                    });
            });
    }

    /// <summary>
    /// This is the single blink with one more off-on pair of time-long steps. With delayTime 1,
    /// time 0.2 and fadeTime 0.5, the flag is set after 2.3 seconds (1 + 4 × 0.2 + 0.5).
    /// </summary>
    public void BlinkTwiceToFadeIn(float time, float delayTime, float fadeTime)
    {
        DOTween
            .ToAlpha(() => Image.color, alpha => Image.color = alpha, 1f, time)
            .SetDelay(delayTime)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                DOTween
                    .ToAlpha(() => Image.color, alpha => Image.color = alpha, 0f, time)
                    .SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        DOTween
                            .ToAlpha(() => Image.color, alpha => Image.color = alpha, 1f, time)
                            .SetEase(Ease.Linear)
                            .OnComplete(() =>
                            {
                                DOTween
                                    .ToAlpha(() => Image.color, alpha => Image.color = alpha, 0f, time)
                                    .SetEase(Ease.Linear)
                                    .OnComplete(() =>
                                    {
                                        DOTween
                                            .ToAlpha(() => Image.color, alpha => Image.color = alpha, 1f, fadeTime)
                                            .SetEase(Ease.Linear)
                                            .OnComplete(() => { IsCompleteToFadeIn = true; });
                                    });
                            });
                    });
            });
    }
}
