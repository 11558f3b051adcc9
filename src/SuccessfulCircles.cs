/*
 * Spins three circles each frame and, on Start, staggers their blink-in and growth; HideCircles
 * runs the reverse sequence, outer circle first.
 */
using UnityEngine;
using DG.Tweening;

public class SuccessfulCircles : MonoBehaviour 
{
	public GameObject[] CircleObjs;
	public float[] CircleSpeed;

	/// <summary>
	/// Sized for three; Start fills it from CircleObjs, which must have at least three entries, as
	/// must CircleSpeed.
	/// </summary>
	private CircleItem[] m_Circles = new CircleItem[3];


	void Start ()
	{
		m_Circles[0] = CircleObjs[0].GetComponent<CircleItem>();
		m_Circles[1] = CircleObjs[1].GetComponent<CircleItem>();
		m_Circles[2] = CircleObjs[2].GetComponent<CircleItem>();

		ShowCircles();
	}
	void Update ()
	{
		_RotateCircles();
	}

	public void ShowCircles()
	{
		float fTimer = 2.5f;

		m_Circles[0].BlinkTwiceToFadeIn(0.1f, 0f, fTimer);
		// Each circle starts scaling 0.5 s after its blink begins, and each circle starts 0.25 s
		// after the previous one.
		m_Circles[0].RectTrans.DOScaleX(1.0f, fTimer).SetDelay(0.50f);
		m_Circles[0].RectTrans.DOScaleY(1.0f, fTimer).SetDelay(0.50f);

		m_Circles[1].BlinkTwiceToFadeIn(0.1f, 0.25f, fTimer);
		m_Circles[1].RectTrans.DOScaleX(1.0f, fTimer).SetDelay(0.75f);
		m_Circles[1].RectTrans.DOScaleY(1.0f, fTimer).SetDelay(0.75f);

		m_Circles[2].BlinkTwiceToFadeIn(0.1f, 0.50f, fTimer);
		m_Circles[2].RectTrans.DOScaleX(1.0f, fTimer).SetDelay(1.00f);
		m_Circles[2].RectTrans.DOScaleY(1.0f, fTimer).SetDelay(1.00f);
	}
	public void HideCircles()
	{
		float fTimer = 2.5f;

		// Hides in reverse order, index 2 first, each circle growing to 1.2 while fading over 2.5
		// s, 0.25 s apart.
		m_Circles[2].RectTrans.DOScaleX(1.2f, fTimer).SetDelay(0.50f);
		m_Circles[2].RectTrans.DOScaleY(1.2f, fTimer).SetDelay(0.50f);
		m_Circles[2].FadeOut(fTimer, 0.50f);

		m_Circles[1].RectTrans.DOScaleX(1.2f, fTimer).SetDelay(0.75f);
		m_Circles[1].RectTrans.DOScaleY(1.2f, fTimer).SetDelay(0.75f);
		m_Circles[1].FadeOut(fTimer, 0.75f);

		m_Circles[0].RectTrans.DOScaleX(1.2f, fTimer).SetDelay(1.00f);
		m_Circles[0].RectTrans.DOScaleY(1.2f, fTimer).SetDelay(1.00f);
		m_Circles[0].FadeOut(fTimer, 1.00f);
	}
	void _RotateCircles()
	{
		// Rotation is per frame, not per second: a speed of 0.5 turns 5 degrees each frame, which
		// is 300 degrees per second at 60 fps; indices 0 and 2 spin opposite to index 1.
		CircleObjs[0].transform.Rotate(new Vector3(0f, 0f, (-CircleSpeed[0] * 10f)));
		CircleObjs[1].transform.Rotate(new Vector3(0f, 0f, ( CircleSpeed[1] * 10f)));
		CircleObjs[2].transform.Rotate(new Vector3(0f, 0f, (-CircleSpeed[2] * 10f)));
	}
}
