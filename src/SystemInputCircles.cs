/*
 * Spins four circles every frame and stages their blink-in and growth while shrinking
 * WorldManager's TitleMiniPlanet; HideCircles reverses this. SystemInputAnimator polls
 * FadeInFinish and FadeOutFinish to pace its own steps and calls HideCircles. Start must run
 * before either query, because it fills m_Circles.
 */
using UnityEngine;
using DG.Tweening;

public class SystemInputCircles : MonoBehaviour 
{
    public GameObject[] CircleObjs = null;
    public float[] CircleSpeed;

    //________________________________
    private bool m_bRotate = false;
    private bool m_bFadeInFinish = false;

    /// <summary>
    /// Filled in Start from CircleObjs, which needs at least four entries, as does CircleSpeed.
    /// </summary>
    private CircleItem[] m_Circles = new CircleItem[4];

    //________________________________
    public bool FadeInFinish()
    {
        return m_bFadeInFinish;
    }
    public bool FadeOutFinish()
    {
		// Circle 0 gets the last and longest fade-out delay in HideCircles (1.25 s), so its
		// completion flag stands for the whole group.
		return m_Circles[0].IsCompleteToFadeOut;
    }

    public void ShowCircles()
    {
        float fTimer = 3f;

        // The planet shrinks to 0.75 while the circles appear; HideCircles restores it to 1 after
        // a 3 s delay.
        SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.DOScaleX(0.75f, fTimer).SetEase(Ease.OutExpo);
        SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.DOScaleY(0.75f, fTimer).SetEase(Ease.OutExpo);
        SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.DOScaleZ(0.75f, fTimer).SetEase(Ease.OutExpo);

        // Blinks start at 0, 0.25, 0.5 and 0.7 s, and each scale tween trails its blink by 0.05 s;
        // all of them run over 3 s.
        m_Circles[0].BlinkOnceToFadeIn(0.025f, 0f, fTimer);
        m_Circles[0].RectTrans.DOScaleX(1.0f, fTimer).SetDelay(0.05f).SetEase(Ease.OutExpo);
        m_Circles[0].RectTrans.DOScaleY(1.0f, fTimer).SetDelay(0.05f).SetEase(Ease.OutExpo);

        m_Circles[1].BlinkOnceToFadeIn(0.025f, 0.25f, fTimer);
        m_Circles[1].RectTrans.DOScaleX(1.0f, fTimer).SetDelay(0.30f).SetEase(Ease.OutExpo);
        m_Circles[1].RectTrans.DOScaleY(1.0f, fTimer).SetDelay(0.30f).SetEase(Ease.OutExpo);

        m_Circles[2].BlinkOnceToFadeIn(0.025f, 0.50f, fTimer);
        m_Circles[2].RectTrans.DOScaleX(1.0f, fTimer).SetDelay(0.55f).SetEase(Ease.OutExpo);
        m_Circles[2].RectTrans.DOScaleY(1.0f, fTimer).SetDelay(0.55f).SetEase(Ease.OutExpo);

        m_Circles[3].BlinkOnceToFadeIn(0.025f, 0.70f, fTimer);
        m_Circles[3].RectTrans.DOScaleX(1.0f, fTimer).SetDelay(0.75f).SetEase(Ease.OutExpo);
        m_Circles[3].RectTrans.DOScaleY(1.0f, fTimer).SetDelay(0.75f).SetEase(Ease.OutExpo);

        // A fixed 2 s timer, not a tween callback, sets the flag, so the next stage can begin
        // while the 3 s tweens are still easing out.
        DOVirtual.DelayedCall(2f, () =>
        {
            m_bFadeInFinish = true;
        });
    }
    public void HideCircles()
    {
        float fTimer = 2.50f;

        // Outer index 3 goes first; scale delays run from 1.0 to 1.75 s and fade delays from 0.5
        // to 1.25 s, both stepping 0.25 s per circle, so each circle starts fading 0.5 s before it
        // grows.
        m_Circles[3].RectTrans.DOScaleX(1.2f, fTimer).SetDelay(1.00f).SetEase(Ease.OutExpo);
        m_Circles[3].RectTrans.DOScaleY(1.2f, fTimer).SetDelay(1.00f).SetEase(Ease.OutExpo);
        m_Circles[3].FadeOut(fTimer, 0.50f);

        m_Circles[2].RectTrans.DOScaleX(1.2f, fTimer).SetDelay(1.25f).SetEase(Ease.OutExpo);
        m_Circles[2].RectTrans.DOScaleY(1.2f, fTimer).SetDelay(1.25f).SetEase(Ease.OutExpo);
        m_Circles[2].FadeOut(fTimer, 0.75f);

        m_Circles[1].RectTrans.DOScaleX(1.2f, fTimer).SetDelay(1.50f).SetEase(Ease.OutExpo);
        m_Circles[1].RectTrans.DOScaleY(1.2f, fTimer).SetDelay(1.50f).SetEase(Ease.OutExpo);
        m_Circles[1].FadeOut(fTimer, 1.00f);

        m_Circles[0].RectTrans.DOScaleX(1.2f, fTimer).SetDelay(1.75f).SetEase(Ease.OutExpo);
        m_Circles[0].RectTrans.DOScaleY(1.2f, fTimer).SetDelay(1.75f).SetEase(Ease.OutExpo);
        m_Circles[0].FadeOut(fTimer, 1.25f);

        // The planet's 3 s delay plus its 2.5 s tween means it ends 5.5 s after the call.
        SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.DOScaleX(1f, fTimer).SetDelay(3f).SetEase(Ease.OutExpo);
        SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.DOScaleY(1f, fTimer).SetDelay(3f).SetEase(Ease.OutExpo);
        SingletonMonoBehaviour<WorldManager>.Instance.TitleMiniPlanet.DOScaleZ(1f, fTimer).SetDelay(3f).SetEase(Ease.OutExpo);
    }

    void Start ()
	{
        m_Circles[0] = CircleObjs[0].GetComponent<CircleItem>();
        m_Circles[1] = CircleObjs[1].GetComponent<CircleItem>();
        m_Circles[2] = CircleObjs[2].GetComponent<CircleItem>();
		m_Circles[3] = CircleObjs[3].GetComponent<CircleItem>();

		m_bFadeInFinish = false;

        ShowCircles();
    }
	void Update ()
	{
        _RotateCircles();
	}

	void _RotateCircles()
	{
        // Each frame turns a circle by its speed times 10 degrees, with the direction alternating
        // by index; a speed of 0.2 gives 2 degrees per frame.
        CircleObjs[0].transform.Rotate(new Vector3(0f, 0f, (-CircleSpeed[0] * 10f)));
        CircleObjs[1].transform.Rotate(new Vector3(0f, 0f, (CircleSpeed[1] * 10f)));
        CircleObjs[2].transform.Rotate(new Vector3(0f, 0f, (-CircleSpeed[2] * 10f)));
		CircleObjs[3].transform.Rotate(new Vector3(0f, 0f, (CircleSpeed[3] * 10f)));
	}
}
