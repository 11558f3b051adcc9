/*
 * Backs the module-editing screen, and most of its button handlers forward to the CameraManager
 * and CreateManager singletons. ShowResetPanel slides the reset panel with a DOTween tween and
 * switches its two buttons' raycasts to match. The config show and hide handlers pair the config
 * panel with the camera's positioning mode and the Sliders bar button. The position and status
 * panels are toggled so that one is active at a time.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class ModulePartsConectContents
{
	//!< 内容初期化用ボタン
	public Button CameraResetButton;
	//!< パーツ削除用ボタン
	public Button PartsDeleteButton;
	//!< 内容初期化用パネル
	public CanvasGroup ResetPanel;
	//!< 内容初期化用パネル自体のRectTransform
	public RectTransform ResetPanelRectTrans;
	//!< モジュールの位置合わせようのパネル
	public GameObject PosisionPanel;
	//!< モジュールの肌情報用パネル
	public GameObject StatusPanel;
}

public class ModulePartsConect : MonoBehaviour 
{
	//!< 内容物
	public ModulePartsConectContents Contents;

	/// <summary>
	/// Reset uses elements 0 and 1, so at least two entries are needed.
	/// </summary>
	public GameObject[] Sequences;
	
	public PartsViewPanel PartsViewPanel;

	public PartsPanelSliders Sliders;

	public ModelingConfigPanel ConfigPanel;

	public void Reset()
	{
		Sequences[0].SetActive(true);
		Sequences[1].SetActive(false);
	}
	
	//!< 内容初期化ボタンを消すか、出すか
	public void ShowResetPanel(bool active)
	{
		// The panel is shown at y = 0 and hidden at y = -125, each reached over 0.5 seconds with
		// an OutExpo ease.
		float offsetY = -125f;
		float dTime = 0.5f;
		
		// With raycasts off, the hidden panel's buttons get no pointer events, even while they are
		// still sliding out.
		if( active )
		{
			Contents.CameraResetButton.GetComponent<Image>().raycastTarget = true;
			Contents.PartsDeleteButton.GetComponent<Image>().raycastTarget = true;
			Contents.ResetPanelRectTrans.DOAnchorPosY( 0f, dTime ).SetEase(Ease.OutExpo);
		}
		else
		{
			Contents.CameraResetButton.GetComponent<Image>().raycastTarget = false;
			Contents.PartsDeleteButton.GetComponent<Image>().raycastTarget = false;
			Contents.ResetPanelRectTrans.DOAnchorPosY( offsetY, dTime ).SetEase(Ease.OutExpo);
		}
	}

	/// パーツ選択時、カメラサブカメラ切り替え
	public void OnPartsListShow()
	{
		SingletonMonoBehaviour<CameraManager>.Instance.CreateSubCamera(true);
	}

	/// 戻るボタン用
	public void OnBackToCoreSelect()
	{
		SingletonMonoBehaviour<CreateManager>.Instance.OnBackCoreSelect();
	}

	/// リストを消して、カメラサブカメラ切り替え
	public void OnPartsListHide()
	{
		SingletonMonoBehaviour<CameraManager>.Instance.CreateSubCamera(false);
	}
	
	/// パーツ決定ボタン、カメラサブカメラ切り替え
	public void OnPartsListComplete()
	{
		SingletonMonoBehaviour<CameraManager>.Instance.CreateSubCamera(false);
	}

	/// 全ての造形完了ボタン
	public void OnCompleteModeling()
	{
		SingletonMonoBehaviour<CameraManager>.Instance.CreateSubCamera(false);
		SingletonMonoBehaviour<CameraManager>.Instance.ResetSubCamera();

		SingletonMonoBehaviour<CreateManager>.Instance.OnModelingEnd();
	}

	// カメラのリセットボタン
	public void OnResetCamera()
	{
		SingletonMonoBehaviour<CameraManager>.Instance.InitCameraModeling();
	}

	/// パーツ削除ボタン
	public void OnPartsDelete()
	{
		// Deletes the part CreateManager holds as selected, then runs its check coroutine on this
		// component, so deactivating this object stops the check.
		SingletonMonoBehaviour<CreateManager>.Instance.OnSelectDelete(SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts);
		
		StartCoroutine(SingletonMonoBehaviour<CreateManager>.Instance.CheckMobilmoOfParts());
	}

	/// 設定パネル出す
	public void OnConfigPanelShow()
	{
		ConfigPanel.OnShow();
		SingletonMonoBehaviour<CameraManager>.Instance.PosisioningPanelCamera( true );
		// Opening the config clears the part selection, and OnConfigPanelHide does not restore it.
		SingletonMonoBehaviour<CreateManager>.Instance.OnDestroySelectParts();
		Sliders.OnCofigPanelFromShowControlPartsBarButon(false);
	}

	/// 設定パネル消す
	public void OnConfigPanelHide()
	{
		ConfigPanel.OnHide();
		SingletonMonoBehaviour<CameraManager>.Instance.PosisioningPanelCamera( false );
		Sliders.OnCofigPanelFromShowControlPartsBarButon(true);
	}

	/// モジュールの位置合わせを有効化
	public void OnEnableToPosisionPanel()
	{
		// The position and status panels are always set opposite each other.
		Contents.PosisionPanel.SetActive(true);
		Contents.StatusPanel.SetActive(false);
	}

	/// モジュールの肌情報を有効化
	public void OnEnableToStatusPanel()
	{
		Contents.StatusPanel.SetActive(true);
		Contents.PosisionPanel.SetActive(false);
	}
}
