/*
 * Handles the parts view panel's buttons and resets the parts screen whenever its SlideInOut's
 * Enable flag is cleared. The back, complete and both scale handlers do nothing during a tutorial,
 * while cancel always runs. The exits share _OffPartsViewPanel, and scaling goes through the
 * DoubleTapPartsScaling component on the CreateManager object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartsViewPanel : MonoBehaviour
{
	public GameObject ActionPartsPanel;
	
	// パーツ一覧に戻るボタン
	public Button BackButton;
	
	// キャンセルボタン
	public Button CancelButton;
	
	public Button[] ScaleButtons;
	
	public Button CompleteButton;

	/// <summary>
	/// CreateManagerのオブジェクトに接続されているDoubleTapPartsScalingスクリプト
	/// </summary>
	DoubleTapPartsScaling m_Scaler;

	SlideInOut m_Slider;

	/// <summary>
	/// 戻るボタン用
	/// </summary>
	public void OnBackToPartsListReturn()
	{
		if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) return;

		// 初期化処理
		_OffPartsViewPanel();
	}

	/// <summary>
	/// 取り消しボタン用
	/// </summary>
	public void OnCancelToPartListReturn()
	{
		// 初期化処理
		_OffPartsViewPanel();
	}
	
	/// <summary>
	/// 決定ボタン用
	/// </summary>
	public void OnCompleteToPartsListReturn()
	{
		if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) return;

		// 初期化処理
		_OffPartsViewPanel();
	}
	
	/// <summary>
	/// 大きくするボタンを押したとき
	/// </summary>
	public void OnPartsToScaleUp()
	{
		if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) return;

		_OnScaleUp();
	}
	
	/// <summary>
	/// 小さくするボタンを押したとき
	/// </summary>
	public void OnPartsToScaleDown()
	{
		if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) return;

		_OnScaleDown();
	}

	void Start()
	{
		// Needs CreateManager's GameObject to carry DoubleTapPartsScaling and this GameObject to
		// carry SlideInOut.
		m_Scaler = SingletonMonoBehaviour<CreateManager>.Instance.GetComponent<DoubleTapPartsScaling>();

		m_Slider = GetComponent<SlideInOut>();
	}

	void Update()
	{
		// Runs the reset below once each time the flag is false, then sets it back to true; the
		// scale text is reset to 100 along with it.
		if (m_Slider.Enable) return;

		// パーツリスト表示
		SingletonMonoBehaviour<CameraManager>.Instance.SwitchOnOrOffPartsPanel( true );
		// サブカメラのオフ
		SingletonMonoBehaviour<CameraManager>.Instance.SwitchOnOrOffSubCamera( false );
		// 選択中のパーツのマテリアルを変更する処理
		SingletonMonoBehaviour<CreateManager>.Instance.OnDestroySelectParts();

		// スケール表示初期化
		SingletonMonoBehaviour<CreateManager>.Instance.CrePartsScaleText.text = "100";
		
		m_Slider.Enable = true;
	}

	void _OffPartsViewPanel()
	{
		SingletonMonoBehaviour<CreateManager>.Instance.SelectJointReset();
		SingletonMonoBehaviour<CameraManager>.Instance.ShowPartsViewPanel( false );
	}

	void _OnScaleUp()
	{
		// Scale requests are ignored while the scaler reports IsPunchMoving, and the ratio comes
		// from GetRaitoUpOrDown with +1 for up and -1 for down.
		if (m_Scaler.IsPunchMoving) return;
		m_Scaler.OnScaling(m_Scaler.GetRaitoUpOrDown(1), m_Scaler.GetSelectObj());
	}
	
	void _OnScaleDown()
	{
		if (m_Scaler.IsPunchMoving) return;
		m_Scaler.OnScaling(m_Scaler.GetRaitoUpOrDown(-1), m_Scaler.GetSelectObj());
	}
}
