/*
 * Plays an intro in which two line frames stretch out horizontally and two side frames slide
 * outward. LogoText is then revealed one character at a time. IsComplete turns true when the
 * reveal tween ends, so a caller that polls it knows when to move on. Reset puts the frames back
 * in their collapsed starting layout.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class HelloWorldPanel : MonoBehaviour 
{
	public Text HelloWorldText;
	public RectTransform[] Frames;
	public string LogoText;
	public float TextSpeed;
	public bool IsComplete;


	void Start()
    {
		_Init();
	}

	public void Reset()
    {
		IsComplete = false;
		HelloWorldText.text = string.Empty;
		// Frames needs at least four entries. Entries 0 and 1 are lines scaled from zero width.
		// Entries 2 and 3 start near the centre, and MoveToFrames pushes them to an x of -200 and
		// 200.
		Frames[0].transform.localScale = new Vector3(0f, 1f, 1f);
		Frames[1].transform.localScale = new Vector3(0f, 1f, 1f);
		Frames[2].transform.localPosition = new Vector3(-15f, 50f, 0f);
		Frames[3].transform.localPosition = new Vector3(15f, 50f, 0f);
	}

	public void ScaleToLines(float time)
    {
		Frames[0].DOScaleX(1f, time).SetEase(Ease.OutExpo);
		Frames[1].DOScaleX(1f, time).SetEase(Ease.OutExpo);
	}

    public void MoveToFrames(float time)
    {
		Frames[2].DOAnchorPosX(-200, time).SetEase(Ease.OutExpo);
		Frames[3].DOAnchorPosX(200, time).SetEase(Ease.OutExpo);
    }

    public void ShowHelloWorld(float time)
	{
		ScaleToLines(time);
		MoveToFrames(time);

		int sChar = 0;
		// An int tween counts sChar from 0 up to LogoText.Length over TextSpeed seconds, and each
		// update shows that many leading characters; for example, with a 10-character logo, about
		// 5 characters are shown halfway through.
		DOTween.To(()=>sChar,(int i)=>sChar=i,LogoText.Length, TextSpeed).SetDelay(time+time).SetEase(Ease.Linear).OnUpdate(()=>{_UpdateText(sChar);})
		.SetDelay(0.5f).OnComplete(()=>{IsComplete = true;});
    }

	void _UpdateText(int lineCount)
    {
		// lineCount comes from the tween and never exceeds LogoText.Length, so Substring stays in
		// range.
		HelloWorldText.text = LogoText.Substring(0, lineCount);
	}

	void _Init()
	{
		IsComplete = false;
		HelloWorldText.text = string.Empty;
	}
}
