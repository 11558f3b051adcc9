/*
 * Starts the tutorial by playing the HelloWorldPanel intro. Once that panel reports IsComplete, it
 * asks the TutorialManager to start reading text, once per playthrough.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class TutorialAnimator : MonoBehaviour 
{
	public GameObject Circles;
	public GameObject HelloWorldPanel;
	public GameObject TalkPanel;

	public float FrameTime;

	HelloWorldPanel m_HelloWorldPanel;
    bool m_bStart;

    bool m_bIsAnimation;


	void OnEnable()
	{
		// m_bStart skips the first OnEnable, which runs before Start has fetched the panel; later
		// re-enables replay the intro.
		if(m_bStart == true)
		{
			_ShowHelloWorld();
		}
	}

	void OnDisable()
    {
		// Resetting on disable clears the panel's IsComplete, so a replay waits for the new
		// reveal.
		m_HelloWorldPanel.Reset();
    }

	void Start()
    {
		_Init();
		m_bStart = true;
    }

    void Update()
    {
        SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;
        _ShowTalkPanel();
    }
    
    void _Init()
	{
		m_HelloWorldPanel = HelloWorldPanel.GetComponent<HelloWorldPanel>();
		_ShowHelloWorld();
	}

	void _ShowHelloWorld()
    {
		// Clearing the flag lets _ShowTalkPanel fire again after a replay.
		m_bIsAnimation = false;
		m_HelloWorldPanel.ShowHelloWorld(FrameTime);
	}

	void _ShowTalkPanel()
    {
		if(m_HelloWorldPanel.IsComplete)
		{
			if(m_bIsAnimation) { return; }
			m_bIsAnimation = true;
			_ShowTalkFrame();
		} 
	}

	void _ShowTalkFrame()
    {
        SingletonMonoBehaviour<TutorialManager>.Instance.StartReadText(); 
    }
}
