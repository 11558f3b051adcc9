/*
 * Fades a UI Image's alpha linearly with DOTween: FadeIn runs it from 0 to 1 and FadeOut from 1 to
 * 0. Only FadeOut raises IsComplete, once its tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BackgroundFader : MonoBehaviour
{
    /// <summary>
    /// Start clears this flag and only FadeOut's completion sets it; FadeIn leaves it untouched.
    /// </summary>
    public bool IsComplete;

    Image m_Image;

    void Awake()
    {
        m_Image = GetComponent<Image>();
    }

    void Start()
    {
        IsComplete = false;
    }

    public void FadeIn(float time)
    {
        m_Image.SetAlpha(0f);
        DOTween
            .ToAlpha(() => m_Image.color, color => m_Image.color = color, 1f, time)
            .SetEase(Ease.Linear);
    }

    public void FadeOut(float time)
    {
        m_Image.SetAlpha(1f);
        DOTween
            .ToAlpha(() => m_Image.color, color => m_Image.color = color, 0f, time)
            .SetEase(Ease.Linear)
            .OnComplete(() => { IsComplete = true; });
    }

}
