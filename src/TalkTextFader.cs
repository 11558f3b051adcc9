/*
 * Fades a Text's alpha in or out linearly, playing a voice clip on fade-in. m_bIsFade is cleared
 * when a fade-in finishes, and IsComplete is set when a fade-out finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class TalkTextFader : MonoBehaviour 
{
	public bool IsComplete;

	public bool m_bIsFade = true;
	Text m_Text;


	void Start()
    {
		m_Text = GetComponent<Text>();
		IsComplete = false;
	}

	public void FadeIn(float time, int voiceNum)
    {
		m_bIsFade = true;
		IsComplete = false;
		// The Text is fetched again here so that FadeIn also works if it is called before Start
		// has run.
		m_Text = GetComponent<Text>();

		SingletonMonoBehaviour<AudioManager>.Instance.PlayAxelVoice(voiceNum);
		
		DOTween.ToAlpha(()=>m_Text.color, color=>m_Text.color=color, 1f, time)
			.SetEase(Ease.Linear).OnStart(()=>{m_Text.color = new Color(1f,1f,1f,0f);})
			.OnComplete(()=>{m_bIsFade = false;});
    }

	public void FadeOut(float time)
    {
		m_Text = GetComponent<Text>();
		m_bIsFade = true;

		DOTween.ToAlpha(()=>m_Text.color, color=>m_Text.color=color, 0f, time)
			.SetEase(Ease.Linear).OnStart(()=>{m_Text.color = new Color(1f,1f,1f,1f);})
			.OnComplete(()=>{IsComplete = true;});
	}
}
