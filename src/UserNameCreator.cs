/*
 * Runs the name-entry screen as a per-frame state machine keyed on m_NameAnimate. Start caches
 * references, fades in the blur and the background, and 0.25 s later lets Update drive _DispLine.
 * In that sequence, two pairs of line objects grow in turn, then the name panel, the permit text
 * and the input marker appear. Hide switches to the exit states, which collapse the line pairs in
 * reverse order while NamePanel.HideAll runs. FINISH then enables SystemInput and deactivates the
 * parent object.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class UserNameCreator : MonoBehaviour 
{
	public	GameObject				Background;
	public	GameObject[]			LineObjs;
	public	RectTransform			PanelTrans;
	public	RectTransform			CanvasTrans;
	public	InputField				InputField;
	public	Text					ExplainText;
	public	Text					PermitText;
	public	GameObject				NamePanel;
	public	GameObject				SystemInput;

	public	float					PermitTime;
	float					m_fWidth;
	float					m_fHeight;
	Vector3					m_vPanelPos;
	Vector3					m_vLocalCanvasScale;	 
	eNAMEANIMATE			m_NameAnimate;
	bool					m_bFadeIn;
	bool					m_bFadeOut;
	BackgroundFader			m_BackgroundFader;
	
	bool					m_bOnLine;

	NamePanel m_NamePanel;
	InputMarkAnimator m_InputMarkAnimator;
	Vector3[]				LinePos		= new Vector3[ 6 ];

	/// <summary>
	/// One flag per line phase (show one, show two, hide two, hide one). Because _DispLine runs
	/// every frame, these flags make sure each phase's tweens start only once.
	/// </summary>
	bool[]					m_bFlowLines = new bool[4];

	RegisterButtonCrossFader m_Buttons;

	// 名前作成を中止する
	public	void	Hide()
	{
		// Only the state is set here; the exit animation plays out over the following Update calls
		// through _DispLine.
		SingletonMonoBehaviour<GameManager>.Instance.SkipTo();
		m_NameAnimate		= eNAMEANIMATE.HIDE_NAME_CREATE;
	}

	public	void OnUserNameCheck()
	{
		// Lengths 1 to 20 enable the button. An empty field resets it without touching
		// ExplainText. Longer input also shows ExplainText; for example, 25 characters shows the
		// text and calls Reset.
		int		userNameMax	= 20;

		if( InputField.text.Length <= 0 )
		{
			m_Buttons.Reset();
		}
		else if( InputField.text.Length > userNameMax )  
		{
			ExplainText.SetAlpha( 1.0f );
			m_Buttons.Reset();
		}
		else 
		{
			m_Buttons.CrossFade();
			ExplainText.SetAlpha( 0f );
		}
	}
			
		
	void		Start()
	{		
		SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;

		// _Init must run first because it fetches m_BackgroundFader, which is used two lines
		// below.
		_Init();
		SingletonMonoBehaviour<CameraManager>.Instance.BlurFileter.FadeIn( 3.0f );
		m_BackgroundFader.FadeIn( 3.0f );
		StartCoroutine( _StartLine() );
	}

	void		Update()
	{
		if( m_bOnLine )
			_DispLine();
	}

	IEnumerator	_StartLine()
	{
		yield return new WaitForSeconds( 0.25f );
		_OnLine();
	}

	void		_OnLine()
	{
		m_bOnLine		= true;
	}


	void		_Init()
	{
		_CalcLines();
		m_BackgroundFader = Background.GetComponent<BackgroundFader>();
		m_NamePanel	= NamePanel.GetComponent<NamePanel>();
		m_InputMarkAnimator = m_NamePanel.Input.transform.GetChild(0).GetComponent<InputMarkAnimator>();
		m_Buttons	= m_NamePanel.Buttons.GetComponent<RegisterButtonCrossFader>();

		for( int n = 0; n < m_bFlowLines.Length; ++n )
		{
			m_bFlowLines[n]	= false;
		}

		ExplainText.SetAlpha( 0f );
	}

	void		_CalcLines()
	{
		m_NameAnimate	= eNAMEANIMATE.SHOW_LINE_ONE;

		m_fWidth		= PanelTrans.rect.width;
		m_fHeight		= PanelTrans.rect.height;
		m_vPanelPos		= PanelTrans.position;
		m_vLocalCanvasScale				= CanvasTrans.localScale;

		float	offset		= 100f;

		LinePos[ 0 ]	 = m_vPanelPos;
		// Rect sizes are multiplied by the canvas scale to get world offsets. For example, width
		// 800 at scale 0.5 puts points 0 and 1 200 units left and right of the centre.
		LinePos[ 0 ].x	-= m_fWidth * 0.5f * m_vLocalCanvasScale.x;

		LinePos[ 1 ]	 = m_vPanelPos;
		LinePos[ 1 ].x	+= m_fWidth * 0.5f * m_vLocalCanvasScale.x;

		LinePos[ 2 ]	 = m_vPanelPos;
		// Points 2 to 5 sit a scaled 100 units either side of centre, on the top and bottom edges.
		LinePos[ 2 ].x	-= offset * m_vLocalCanvasScale.x;
		LinePos[ 2 ].y	+= m_fHeight * 0.5f * m_vLocalCanvasScale.y;

		LinePos[ 3 ]	 = m_vPanelPos;
		LinePos[ 3 ].x	+= offset * m_vLocalCanvasScale.x;
		LinePos[ 3 ].y	+= m_fHeight * 0.5f * m_vLocalCanvasScale.y;

		LinePos[ 4 ]	 = m_vPanelPos;
		LinePos[ 4 ].x	-= offset * m_vLocalCanvasScale.x;
		LinePos[ 4 ].y	-= m_fHeight * 0.5f * m_vLocalCanvasScale.y;

		LinePos[ 5 ]	 = m_vPanelPos;
		LinePos[ 5 ].x	+= offset * m_vLocalCanvasScale.x;
		LinePos[ 5 ].y	-= m_fHeight * 0.5f * m_vLocalCanvasScale.y;
	}

			
	void		_DispLine()
	{
		switch( m_NameAnimate )
		{
			case eNAMEANIMATE.SHOW_LINE_ONE:
				RectTransform[]		transOne = {LineObjs[ 0 ].GetComponent<RectTransform>(),
												LineObjs[ 1 ].GetComponent<RectTransform>()};
				if( !m_bFlowLines[0] )
				{
					LineObjs[ 0 ].SetActive( true );
					LineObjs[ 1 ].SetActive( true );
					FlowLine( transOne );

					m_bFlowLines[0]	= true;
				}
				
				// Advances once both lines pass 14700 of their 15000 target height, so the next
				// pair starts before the slow OutQuart tail finishes.
				if( DistanceToShowNextLine( transOne, 14700f ) )
					m_NameAnimate	= eNAMEANIMATE.SHOW_LINE_TWO;

				break;

			case eNAMEANIMATE.SHOW_LINE_TWO:
				RectTransform[]		transTwo = { LineObjs[ 2 ].GetComponent<RectTransform>(),
												 LineObjs[ 3 ].GetComponent<RectTransform>() };

				if( !m_bFlowLines[1] )
				{
					LineObjs[ 2 ].SetActive( true );
					LineObjs[ 3 ].SetActive( true );
					FlowLine( transTwo );

					m_bFlowLines[1]	= true;
				}

				if( DistanceToShowNextLine( transTwo, 14700f ) )
					m_NameAnimate	= eNAMEANIMATE.SHOW_NAME_CREATE;
				break;

			case eNAMEANIMATE.SHOW_NAME_CREATE:
				if( !m_bFadeIn )
				{
					m_bFadeIn		= true;
					_ShowPermit();
					// This runs once, and the state then stays here until Hide. The marker's 2 s
					// delay outlasts the 1.75 s panel entrance.
					m_NamePanel.ShowAll();
					m_InputMarkAnimator.StartSwing( 2.0f );
				}
				break;

			case eNAMEANIMATE.HIDE_NAME_CREATE:
				if( !m_bFadeOut )
				{
					m_bFadeOut		= true;
					_HidePermit();
					// Stopping the swing before HideAll kills the marker's fades on the input
					// item's CanvasGroup, so they cannot keep running alongside HideAll's fade.
					m_InputMarkAnimator.EndSwing();
					m_NamePanel.HideAll();
				}

				RectTransform[]		transThree = {LineObjs[ 2 ].GetComponent<RectTransform>(),
												LineObjs[ 3 ].GetComponent<RectTransform>()};

				if( !m_bFlowLines[2] )
				{
					LineObjs[ 2 ].SetActive( true );
					LineObjs[ 3 ].SetActive( true );
					ReverseFlowLine( transThree );

					m_bFlowLines[2]	= true;
				}
				
				// The collapse target height is -100, so sizeDelta.y reaches 0 and this check
				// passes before the tween ends.
				if( DistanceToHideNextLine( transThree ) )
					m_NameAnimate	= eNAMEANIMATE.HIDE_LINE_ONE;
			
			break;

			case eNAMEANIMATE.HIDE_LINE_ONE:
				RectTransform[]		transFour = {LineObjs[ 0 ].GetComponent<RectTransform>(),
												LineObjs[ 1 ].GetComponent<RectTransform>()};

				if( !m_bFlowLines[3] )
				{	
					LineObjs[ 0 ].SetActive( true );
					LineObjs[ 1 ].SetActive( true );
					ReverseFlowLine( transFour );

					m_bFlowLines[3]	= true;
				}
				
				// Also waits for NamePanel.Hide, so the roughly 1.5 s panel exit completes even if
				// the lines collapse sooner.
				if( DistanceToHideNextLine( transFour ) && m_NamePanel.Hide )
					m_NameAnimate	= eNAMEANIMATE.FINISH;
			
			break;

			case eNAMEANIMATE.FINISH:
				// Deactivating the parent also deactivates this object, which stops Update and
				// with it further _DispLine calls.
				_Finish();
			break;
		}
	}

	void		_Finish()
	{	
		SystemInput.SetActive( true );
		transform.parent.gameObject.SetActive( false );
	}


	void	FlowLine( RectTransform[] lineTrans )
	{
		if( lineTrans.Length < 0 )		return;

		float		timer		= 0.75f;

		// The 15000 target height is what the 14700 threshold in _DispLine is compared against.
		lineTrans[0].DOSizeDelta( new Vector2( 100, 15000 ), timer ).SetEase( Ease.OutQuart );
		lineTrans[1].DOSizeDelta( new Vector2( 100, 15000 ), timer ).SetEase( Ease.OutQuart );
	}

	void	ReverseFlowLine( RectTransform[] lineTrans )
	{
		if( lineTrans.Length < 0 )		return;

		float		timer		= 0.75f;

		lineTrans[0].DOSizeDelta( new Vector2( 100, -100 ), timer ).SetEase( Ease.OutQuart );
		lineTrans[1].DOSizeDelta( new Vector2( 100, -100 ), timer ).SetEase( Ease.OutQuart );
	}

	/// <summary>
	/// Returns true only when every line has reached maxHeight; an empty array returns true.
	/// </summary>
	bool	DistanceToShowNextLine( RectTransform[] lineTran, float maxHeight )
	{
		bool		canNextStep = true;

		for( int n = 0; n < lineTran.Length; ++n )
		{
			if( lineTran[n].sizeDelta.y < maxHeight )
				canNextStep = false;
		}
		return canNextStep;
	}

	bool	DistanceToHideNextLine( RectTransform[] lineTran )
	{
		bool		canNextStep = true;
		
		for( int n = 0; n < lineTran.Length; ++n )
		{
			if( lineTran[n].sizeDelta.y > 0 )
				canNextStep = false;
		}
		return canNextStep;
	}


	void	_ShowPermit()
	{
		// Fades from the current alpha over PermitTime, which is set in the inspector.
		DOTween.ToAlpha( ()=> PermitText.color, color => PermitText.color = color, 1, PermitTime ).SetEase( Ease.Linear );
	}

	void	_HidePermit()
	{
		DOTween.ToAlpha( ()=> PermitText.color, color => PermitText.color = color, 0, PermitTime ).SetEase( Ease.Linear );
	}
}
