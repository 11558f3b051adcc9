/*
 * Handles the parts-connection stage of modeling. It shows and hides the parts list, which first
 * rebuilds the module list in a coroutine and then turns on the sub camera. It also slides the
 * reset panel, switches between the position and status panels, and opens or closes the config
 * panel with its matching camera. It also completes modeling and deletes the selected part. During
 * the tutorial, Tutorialnext gates the handlers: list hiding and part deletion are always blocked,
 * while completing the list or the model is allowed only once Tutorialnext is true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;

[Serializable]
public class MobilmoPartsConectContents{
	/// <summary>
	/// Groups the reset panel and the position/status panel references for the Inspector.
	/// </summary>
	public Button CameraResetButton;
	public Button PartsDeleteButton;
	public CanvasGroup ResetPanel;
	public RectTransform ResetPanelRectTrans;
	public GameObject PosisionPanel;
	public GameObject StatusPanel;
}

public class MobilimoPartsConect : MonoBehaviour {
	public MobilmoPartsConectContents Contents;
	public GameObject[] Sequences;
	public PartsViewPanel PartsViewPanel;
	public PartsBarSwitch PartsBar;
	public PartsPanelSliders Sliders;
	public ModelingConfigPanel ConfigPanel;
	public bool Tutorialnext = false;

	/// <summary>
	/// Returns to the first sequence; Sequences must hold at least two entries.
	/// </summary>
	public void Reset(){
		Sequences[0].SetActive( true );
		Sequences[1].SetActive( false );
	}

	public void ShowResetPanel( bool active ){
		float fPosShow = -125f;
		float fPosHide = 0f;
		float duration = 0.5f;

		// 表示
		if(  active ){
			// With active true the buttons catch touches and the panel slides to y 0. With false
			// it slides to y -125 over 0.5 s and the buttons stop catching touches.
			this.Contents.CameraResetButton.gameObject.GetComponent<Image>().raycastTarget = true;
			this.Contents.PartsDeleteButton.gameObject.GetComponent<Image>().raycastTarget = true;

			this.Contents.ResetPanelRectTrans.DOAnchorPosY( fPosHide, duration, false ).SetEase(Ease.OutExpo);

		} else {
			// 隠す
			this.Contents.CameraResetButton.gameObject.GetComponent<Image>().raycastTarget = false;
			this.Contents.PartsDeleteButton.gameObject.GetComponent<Image>().raycastTarget = false;

			this.Contents.ResetPanelRectTrans.DOAnchorPosY( fPosShow, duration, false ).SetEase(Ease.OutExpo);
		}
	}

	public void OnPartsListShow(){
		// In the tutorial the list cannot be opened once Tutorialnext is set.
		if ( TutorialManager.Instance.m_bIsTutorial && Tutorialnext ) return;

		// A populated action-parts panel means the list is already open, so nothing is rebuilt.
		if ( ModuleManager.Instance.selectActionPartsPanel.transform.childCount != 0 )
				return;

		StartCoroutine( waitOpenPartsList() );
	}

	public IEnumerator waitOpenPartsList(){
		// The sub camera switches on only after the module list has been rebuilt.
		yield return StartCoroutine( ModuleManager.Instance.reCreateMyModuleInCreatePanel() );
		CameraManager.Instance.CreateSubCamera(true);
		AnalyticsManager.Instance.TapEventAnalyticsLog( ConstantManager.SelectPrimitivePartsEvent );
	}

	public void OnBackToCoreSelect(){
		CreateManager.Instance.OnBackCoreSelect ( );

		// The action parts panel is shown again for the core-select screen.
		PartsViewPanel.ActionPartsPanel.SetActive ( true );

		// モジュールの条件リストをクリアする
		ApiModuleManager.Instance.newModuleChildPartsDic.Clear();
	}

	public void OnPartsListHide(){
		if ( TutorialManager.Instance.m_bIsTutorial ) return;

		CameraManager.Instance.CreateSubCamera(false);
		ModuleManager.Instance.DeleteAllActionPartsInCreatePanel();
	}
	public void OnPartsListComplete(){
		// In the tutorial the list closes only after Tutorialnext is set; OnPartsListHide never
		// closes it there.
		if ( TutorialManager.Instance.m_bIsTutorial && Tutorialnext == false ) return;

		CameraManager.Instance.CreateSubCamera(false);
		ModuleManager.Instance.DeleteAllActionPartsInCreatePanel();

	}


	/**
	 * @brief モジュールと達の部品が一緒になったモビリモを完成させる
	 */
	public void OnCompleteModeling() {
		if ( TutorialManager.Instance.m_bIsTutorial && Tutorialnext == false ) return;

		// The tutorial gate is cleared so later steps start blocked again.
		Tutorialnext = false;

		CameraManager.Instance.CreateSubCamera(false);
		// The sub camera is turned off and reset before CreateManager ends modeling.
		CameraManager.Instance.ResetSubCamera();
		CreateManager.Instance.OnModelingEnd();

		if( TutorialManager.Instance.m_bIsTutorial ) {
			TutorialManager.Instance.TalkPanelHide( false, false );
		}
	}

	public void OnResetCamera(){
		//ModelingCameraをむき出しのに変える
		CameraManager.Instance.InitCameraModeling();
		//アナリティクス：リセットボタンを押したログを送信
		AnalyticsManager.Instance.TapEventAnalyticsLog( ConstantManager.ResetCameraEvent );
	}
	public void OnPartsDelete(){
		if ( TutorialManager.Instance.m_bIsTutorial ) return;

		CreateManager.Instance.OnSelectDelete (CreateManager.Instance.m_SelectParts);

		AnalyticsManager.Instance.TapEventAnalyticsLog( ConstantManager.PartsDeleteEvent );
		// After the deletion, CheckMobilmoOfParts runs as a coroutine and is not awaited.
		StartCoroutine( CreateManager.Instance.CheckMobilmoOfParts() );
	}

	public void OnConfigPanelShow() {
		if ( TutorialManager.Instance.m_bIsTutorial ) return;

		// コンフィグパネルを表示する
		this.ConfigPanel.OnShow();
		//カメラもポジション調整のカメラに変える
		CameraManager.Instance.PosisioningPanelCamera( true );
		// 操作部品を消す
		CreateManager.Instance.OnDestroySelectParts();

		// コンフィグパネルを表示所為ボタンを非表示にしておく
		this.Sliders.OnCofigPanelFromShowControlPartsBarButon( false );
	}

	public void OnConfigPanelHide(){
		this.ConfigPanel.OnHide();
		//カメラの元に戻す
		CameraManager.Instance.PosisioningPanelCamera( false );


		// コンフィグパネルを非表示所為ボタンを表示にしておく
		this.Sliders.OnCofigPanelFromShowControlPartsBarButon( true );
	}

	/// <summary>
	/// The position and status panels are mutually exclusive; each method shows one and hides the
	/// other.
	/// </summary>
	public void OnEnableToPosisionPanel() {
		this.Contents.PosisionPanel.SetActive(true);
		this.Contents.StatusPanel.SetActive(false);
	}

	public void OnEnableToStatusPanel() {
		this.Contents.StatusPanel.SetActive(true);
		this.Contents.PosisionPanel.SetActive(false);
	}

}
