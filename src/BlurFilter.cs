/*
 * Drives a standard-assets Blur image effect from its own fields. Start copies the Blur's
 * iterations and spread into Repeat and Spread. While Active is set, every Update writes those
 * fields back to the Blur; when Active is clear, Update disables the Blur instead. FadeIn and
 * FadeOut tween Spread between 0 and 1, and the effect animates through that per-frame copy;
 * FadeOut clears Active when its tween ends.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;

public class BlurFilter : MonoBehaviour
{
    public bool Active;
    public int Repeat;
    public float Spread;

    Blur m_Blur;

    public void FadeIn(float time)
    {
        Enable();
        DOTween
            .To(() => Spread, v => Spread = v, 1f, time)
            .SetEase(Ease.Linear)
            .OnStart(() => { Spread = 0f; });
    }

    public void FadeOut(float time)
    {
        DOTween
            .To(() => Spread, v => Spread = v, 0f, time)
            .SetEase(Ease.Linear)
            .OnStart(() => { Spread = 1f; })
            .OnComplete(() => { Disable(); });
    }

    public void Enable()
    {
        Active = true;
    }

    public void Disable()
    {
        Active = false;
    }

    void Start()
    {
        m_Blur = GetComponent<Blur>();
        Repeat = m_Blur.iterations;
        Spread = m_Blur.blurSpread;
    }

    void Update()
    {
        _BlurUpdate();
    }

    /// <summary>
    /// This runs every frame, so changes to Repeat or Spread reach the Blur on the next Update, but
    /// only while Active is true.
    /// </summary>
    private void _BlurUpdate()
    {
        if (Active)
        {
            m_Blur.enabled = true;
            m_Blur.iterations = Repeat;
            m_Blur.blurSpread = Spread;
        }
        else
        {
            m_Blur.enabled = false;
        }
    }

    private void _ChangeRepeat(int value)
    {
        Repeat = value;
    }

    private void _ChangeSpread(float value)
    {
        Spread = value;
    }

}
