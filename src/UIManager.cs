/*
 * Switches which UIPanels are active for each scene type, tracks each frame whether the pointer is
 * over UI, and routes the back key (Escape on Android, Space on any platform) to a per-scene back
 * action. Start first collects every panel under this object and under UImodules, then sets the
 * scene type to the default entry of m_UIList. UIChange and UIAdditive only touch panels in that
 * collected list, so GetPanel must run before them. UpdateSceneUI applies the panel switch, the
 * camera and per-scene setup such as BGM and control UI. Loading overlay, dialogs and prize
 * display are also driven from here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

using UnityEngine.EventSystems;


public class UIManager : SingletonMonoBehaviour< UIManager>
{
	private int	m_sUINum = 0;

	private int test = 30;

	//　UIのHierarchyでの親オブジェクト
	public List<Transform>	UImodules = new List<Transform>();
	//　表示するＵＩリスト
	public List<UIObject>	m_UIList = new List<UIObject>();
	//　操作UI
	public GameObject ControlUI;
	/// <summary>
	/// SetControlUI reads an ActionLever from ActionButton and a RectTransform from Rollstick, so
	/// both objects must carry those components.
	/// </summary>
	public GameObject ActionButton;
	public GameObject Rollstick;

	//　ローディングオブジェクト
	public GameObject LoadingUI;
	/// <summary>
	/// Stays null until the first SetLoading call and then holds the last requested state. Repeated
	/// requests made before the deferred SetActive runs are therefore not queued twice.
	/// </summary>
	private bool? m_bLoadingRequested = null;


	[SerializeField]	private WorldMapPanel				m_WorldMapUI;
	[SerializeField]	private ActionPartsPanelController	ActionPartsPanelCntr;
	[SerializeField]	private CreateModeSelect			m_CreateModeSelect;
	//-------------------------------------------
	//	Create画面全体の操作系
	//-------------------------------------------
	[SerializeField]	private GameObject					m_CoreSelectUIGO;			//!<	createコアを選択しているときはNonActiveに
	[SerializeField]	private GameObject					m_CoreSelectModuleUIGO;		//!<	strictモジュールを選択

	//!<	mobilmoパーツの操作
	[SerializeField]	private MobilimoPartsConect			m_MobilmoPartsConect;
	[SerializeField]	private ModulePartsConect			m_ModulePartsConect;

	/// <summary>
	/// OnBackKey reads the active state of these three buttons to work out which MOBILMO create
	/// step is on screen. The three Module fields below play the same role in MODULE mode.
	/// </summary>
	[SerializeField]	private GameObject					m_gBackCoreSelectButton;	//!<	戻るボタン
	[SerializeField]	private GameObject					m_gBackSelectButton;		//!<	戻るボタン
	[SerializeField]	private GameObject					m_gCompleteButton;			//!<	完了ボタン

	[SerializeField]	private GameObject					m_gBackCoreSelectModuleButton;		//!<	戻るボタン
	[SerializeField]	private GameObject					m_gBackSelectModuleButton;			//!<	戻るボタン
	[SerializeField]	private GameObject					m_gCompleteModuleButton;			//!<	完了ボタン

	//!<	動作Setの操作
	[SerializeField]	private MoveSet						m_MoveSet;
	[SerializeField]	private ActionSet					m_ActionSet;
	[SerializeField]	private SlideInOut					m_ActionSlidePanel;
	[SerializeField]	private GameObject					m_ActionNamePanel;
	[SerializeField]	private GameObject					m_ActionTitle;
	[SerializeField]	private GameObject					m_PoseTitle;

	//!<	mobilityDNAの操作
	[SerializeField]	private RaderController				m_RaderCtrl;
	[SerializeField]	private DemoWorldContents			m_DemoWorldCOntents;
	[SerializeField]	private MyPageContents				m_MyPageContents;

	//	UIの操作状態確認
	public bool m_bUIPoint = false;				//	UIに照準を合わせているかどうか
	/// <summary>
	/// Latches true only when a press starts over UI. It stays true until the button is released
	/// anywhere, even if the pointer leaves the UI in between.
	/// </summary>
	public bool m_bUIClick = false;				//	UIに照準を合わせクリックしているかどうか

	//　ダイアログPrefab
	public Dialog dialog;	//DialogのPrefab
	public Prized prized;
	//　パーツUIの背景スクロールバーの値(いちいち初期化するのはイヤなので記憶
	[HideInInspector] public Vector2 BackgroundScrollValue = Vector2.zero;
	//　世界地図UIの背景スクロールバーの値(いちいち初期化するのはイヤなので記憶
	[HideInInspector] public Vector2 WorldMapBackgroundScrollValue = Vector2.zero;

	//　Circleの記憶
	[HideInInspector] public Quaternion[]	RotCircles;
	//　Circleの初期位置を保持しているかどうか
	[HideInInspector] public bool IsCirclesSave = false;

	//　全パネルをとってくる
	public List< UIPanel> panels = new List< UIPanel>();
	
	// Use this for initialization
	void Start ()
	{
		// Panels must be gathered before any scene switch can show or hide them.
		GetPanel();
		// The scene type starts as whichever m_UIList entry is flagged isDefault.
		SceneManager.Instance.m_SceneType = GetDefaultPage();
	}

	void Update()
	{
		// Pointer-over-UI state is refreshed before back handling in the same frame.
		UpdateInputEvent();
		NotifyBackEvent();
		//////////////デバッグ用////////////////////
		if (Input.GetKeyDown(KeyCode.Space))
		{
			// Unlike the Android Escape path, this fires on every platform and skips the tutorial
			// check.
			OnBackKey();
		}
	}

	public void GetPanel()
	{
		// Rebuilt from scratch so that repeated calls do not pile up entries.
		panels = new List<UIPanel>();
		//UIPanelに入っているPanelをリストに入れる
		panels.AddRange(this.GetComponentsInChildren<UIPanel>(true));
		//UIModuleをリストに入れる
		foreach (var item in UImodules)
		{
			// Null entries in UImodules are skipped. Inactive children are included, so hidden
			// panels can still be switched on later.
			if (item != null && item.GetComponentsInChildren<UIPanel>(true) != null)
			{
				panels.AddRange(item.GetComponentsInChildren<UIPanel>(true));
			}
		}
		// Removes panels that were found twice, for example a module reached both from this
		// object's children and from UImodules.
		panels = panels.Distinct().ToList();
	}

	public void UpdateInputEvent()
	{
		// Runs a full EventSystem raycast every frame.
		m_bUIPoint = IsGUIHitAll(Input.mousePosition);
		if (Input.GetMouseButtonDown(0) && m_bUIPoint)
		{
			m_bUIClick = true;
		}
		if( Input.GetMouseButtonUp( 0))
		{
			m_bUIClick = false;
		}
	}

	/// <summary>   Android端末のBackキー <summary>
	public void NotifyBackEvent()
	{
		// Android端末のみ
		if (Application.platform == RuntimePlatform.Android)
		{
			// Escape押下時
			if (Input.GetKeyDown(KeyCode.Escape) && !TutorialManager.Instance.m_bIsTutorial)
			{
				OnBackKey();
			}
		}
	}

	/// <summary>現在のタッチ座標にゲームオブジェクトがあるかどうか</summary>
	public bool IsGUIHitAll(Vector3 pos)
	{
		// True if any raycaster reports any hit at pos, whether or not the hit object is
		// interactive. Requires EventSystem.current to be set.
		var ped = new PointerEventData(EventSystem.current);
		ped.position = pos;

		var raycastResults = new List<RaycastResult>();

		EventSystem.current.RaycastAll(ped, raycastResults);

		return raycastResults.Count > 0;
	}

	public bool IsGUIHitSelectable()
	{
		// With nothing selected the answer is false. Otherwise it is whether the selected object
		// has a Selectable.
		if (EventSystem.current.currentSelectedGameObject == null)
		{
			return false;
		}

		return EventSystem.current.currentSelectedGameObject.HasComponent<Selectable>();
	}

	// GUIにタッチしてるか
	public bool IsGUIHit()
	{
		// Looks only at the first touch, so it is always false when no touch is present, for
		// example with mouse input.
		return Input.touchCount > 0 &&  EventSystem.current.IsPointerOverGameObject( Input.GetTouch( 0).fingerId);
	}

	private void UIChange(eSCENETYPE uiType)
	{
		// Panels in objs are switched on. Other panels are switched off unless they are in
		// objs_ignore, which keeps their current state. Example: objs {A}, objs_ignore {B}, panels
		// {A,B,C} gives A on, B unchanged, C off. A panel listed in both ends up on, since objs is
		// checked first. With no entry for uiType nothing changes.
		UIObject uiObject = m_UIList.Find(uiob => uiob.SceneType == uiType);
		if (uiObject != null)
		{
			foreach (var item in panels)
			{
				if (uiObject.objs.Contains(item))
				{
					item.gameObject.SetActive(true);
				}
				else if (!uiObject.objs_ignore.Contains(item))
				{
					item.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 各画面でのバックボタンのイベント
	/// </summary>
	private void OnBackKey()
	{
		// Each scene type maps to its own back action. Types not listed fall through to default
		// and do nothing.
		switch (SceneManager.Instance.m_SceneType)
		{
			case eSCENETYPE.TITLE:
				Application.Quit();
				break;

			case eSCENETYPE.MINIGAME_Info:
				MiniGameManager.Instance.EndMiniGame();
				break;

			case eSCENETYPE.MINIGAME_PLAY:
				// Back is ignored while the minigame is not in its play state.
				if (!MiniGameManager.Instance.m_bIsGamePlay)
				{
					break;
				}
				if (MiniGameManager.Instance.IsGameFinish)
				{ // ゲームが終了していたら
					MiniGameManager.Instance.EndMiniGame();
				}
				else
				{ // ゲーム中だったら
					// Mid-game, back asks for confirmation through a dialog instead of ending the
					// game at once.
					var message = LocalizeManager.Instance.GetLocalizeTextContents( Localization.LocalizeKey.W080_Giveup).Content;//"ゲームを中断してタイトルに戻りますか？"
					MiniGameManager.Instance.MiniGameOverDialog(message);
				}
				break;

			case eSCENETYPE.WORLD:
				if (AIMode.Instance.OnAIMode)
				{
					AIMode.Instance.AImodeOff();
				}
				break;

			case eSCENETYPE.WORLDMAP:
				m_WorldMapUI.OnWorldMapEnd();
				// Leaving the world map re-enables the player's mobilmo object.
				PlayerMobilmoManager.Instance.m_MobilmoObj.SetActive(true);
				break;

			case eSCENETYPE.DEMOWORLD:
				m_DemoWorldCOntents.OnBackToActionSet();
				break;

			case eSCENETYPE.MOBILITY_DELEETE:
				SceneManager.Instance.SceneChange(SceneManager.Instance.PreviousTo());
				break;

			//	アクション編集ドット画面
			case eSCENETYPE.ACTIONPARTSPANEL:
				ActionPartsPanelCntr.OnEndToMyPageReturn();
				break;

			case eSCENETYPE.CREATEMODESELECT:
				m_CreateModeSelect.OnBackToMyPage();
				break;

			//	モデルパーツ選択
			case eSCENETYPE.CREATE:
				if( CreateManager.Instance.m_eCreateType == eCreateType.MOBILMO)
				{
					// Back is swallowed while the dialog is visible, so the dialog cannot be
					// skipped past.
					if( dialog.gameObject.activeInHierarchy) return;		//!<ダイアログが表示されている場合はreturn

					// The first active marker wins, so the order of these checks sets the priority
					// between create steps.
					if( m_CoreSelectUIGO.activeInHierarchy)
					{
						MyPageManager.Instance.pressCreateBackButton(2);
					}
					else if( m_gBackCoreSelectButton.activeInHierarchy)		//	 ボディパーツを選んでいるとき
					{
						// When the complete button is showing, back returns to core selection;
						// otherwise it only closes the config panel.
						if( m_gCompleteButton.activeInHierarchy)
						{
							m_MobilmoPartsConect.OnBackToCoreSelect();
						}
						else
						{
							m_MobilmoPartsConect.OnConfigPanelHide();
						}
					}
					else if( m_gBackSelectButton.activeInHierarchy)
					{
						m_MobilmoPartsConect.OnPartsListHide();
					}
					else
					{
						// Used when no step marker is active: it clears the joint selection and
						// hides the parts view panel.
						CreateManager.Instance.SelectJointReset();
						CameraManager.Instance.ShowPartsViewPanel( false);
					}
				}
				else if( CreateManager.Instance.m_eCreateType == eCreateType.MODULE)
				{
					if( dialog.gameObject.activeInHierarchy) return;		//!<ダイアログが表示されている場合はreturn

					// Same cascade as MOBILMO mode, using the Module counterparts of each marker
					// object and parts connector.
					if( m_CoreSelectModuleUIGO.activeInHierarchy)
					{
						MyPageManager.Instance.pressCreateBackButton(2);
					}
					else if( m_gBackCoreSelectModuleButton.activeInHierarchy)		//	 ボディパーツを選んでいるとき
					{
						if( m_gCompleteModuleButton.activeInHierarchy)
						{
							m_ModulePartsConect.OnBackToCoreSelect();
						}
						else
						{
							m_ModulePartsConect.OnConfigPanelHide();
						}
					}
					else if( m_gBackSelectModuleButton.activeInHierarchy)
					{
						m_ModulePartsConect.OnPartsListHide();
					}
					else
					{
						CreateManager.Instance.SelectJointReset();
						CameraManager.Instance.ShowPartsViewPanel( false);
					}
				}
				break;

			//	動作Set
			case eSCENETYPE.ACTIONPARTSSET:
				m_MoveSet.OnBackTo();
				break;

			// アクション編集画面
			case eSCENETYPE.ACTION:
				// Checked in order: an open name panel is closed and the title restored, then an
				// open slide panel closes the config, and otherwise back goes to modeling.
				if (m_ActionNamePanel.activeInHierarchy)
				{
					m_ActionNamePanel.SetActive(false);
					m_ActionSet.ActionButtons.DestroyAllActionNameButtons();
					m_PoseTitle.SetActive(false);
					m_ActionTitle.SetActive(true);
				}
				else if (m_ActionSlidePanel.Enable)
				{
					m_ActionSet.OnConfigCompleteHide();
				}
				else
				{
					m_ActionSet.OnMoveToModeling();
				}
				break;

			case eSCENETYPE.MOBILITY_DNA:
				// Which DNA UI gets closed depends on whether the planet map is currently active.
				if (WorldManager.Instance.PlanetMap.activeInHierarchy)
				{
					RecordingManager.Instance.gameObject.GetComponent<RecordMobility>().CloseMobilmoDnaUI();
					m_RaderCtrl.DisplayRaderUI();
				}
				else
				{
					m_MyPageContents.CloseMyPageDnaPanel();
				}
				break;

			//　MyPage（左下のなんか
			case eSCENETYPE.MYPAGE:
				MyPageManager.Instance.closeUserNamePanel();
				break;

			//　他ユーザーページ
			case eSCENETYPE.OTHER:
				SceneManager.Instance.SceneChange( eSCENETYPE.MYPAGE);
				break;

			case eSCENETYPE.PRIVACY://　プライバシーポリシー
				SceneManager.Instance.SceneChange(SceneManager.Instance.PreviousTo());
				break;

			case eSCENETYPE.LICENCES:
				SceneManager.Instance.SceneChange(SceneManager.Instance.PreviousTo());
				break;

			case eSCENETYPE.REGISTION:
				SceneManager.Instance.SceneChange(SceneManager.Instance.PreviousTo());
				break;

			case eSCENETYPE.CONTACT:
				SceneManager.Instance.SceneChange(SceneManager.Instance.PreviousTo());
				break;

			//お知らせ詳細ページ
			case eSCENETYPE.NEWSDETAIL:
				// News detail goes to NONE rather than to the previous scene as the neighbouring
				// cases do.
				SceneManager.Instance.SceneChange(eSCENETYPE.NONE);
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Only switches panels on and never off, so the panels of another scene type are layered over
	/// what is already shown.
	/// </summary>
	public void UIAdditive(eSCENETYPE type)
	{
		UIObject uiObject = m_UIList.Find(uiob => uiob.SceneType == type);
		if (uiObject != null)
		{
			foreach (var item in panels)
			{
				if (uiObject.objs.Contains(item))
				{
					item.gameObject.SetActive(true);
				}
			}
		}
	}

	public eSCENETYPE GetDefaultPage()
	{
		// Find returns the first isDefault entry. If no entry is flagged, Find yields null and
		// reading SceneType throws.
		return	m_UIList.Find( x => x.isDefault).SceneType;
	}

	public void UIHide( bool on)
	{
		{
			// Toggles only the Canvas on the first UImodules entry, so that entry must exist and
			// hold a Canvas. on=true hides it.
			UImodules[0].GetComponent<Canvas>().enabled = !on;
		}
	}
	
	public List< UIPanel> GetUIObject(eSCENETYPE uiType)
	{
		foreach( UIObject uiob in m_UIList)
		{
			if (uiob.SceneType == uiType)
			{
				// Returns the entry's own list, so changes made by the caller alter m_UIList.
				// Returns null when no entry matches.
				return uiob.objs;
			}
		}

		return null;
	}
	
	public void SetLoading(bool on)
	{
		Debug.Log("Loading:" + (on ? "START" : "END"));

		// Compares against the pending request, or against LoadingUI's own state when none exists.
		// Example: LoadingUI inactive, SetLoading(true) gives null ?? false, which differs from
		// true, so it runs. A second SetLoading(true) gives true == true and is skipped.
		// SetLoading(false) then runs.
		if ((m_bLoadingRequested ?? LoadingUI.activeSelf) != on)
		{
			m_bLoadingRequested = on;
			// The module canvas is toggled at once, while the overlay itself changes at the end of
			// the frame.
			UIHide(on);
			StartCoroutine(waitCloseLoadingUI( on));
		}
	}

	private IEnumerator waitCloseLoadingUI( bool on)
	{
		// Defers SetActive until the current frame has finished rendering. The coroutine runs on
		// this MonoBehaviour and stops if this object is disabled first.
		yield return new WaitForEndOfFrame();

		LoadingUI.SetActive(on);
	}
	
	/// <summary> シーンタイプごとにUI表示を切り替える </summary>
	public void UpdateSceneUI()
	{
		// The caller must set SceneManager's m_SceneType before calling. Panels switch first, then
		// the camera, then the per-scene setup below.
		UIChange(SceneManager.Instance.m_SceneType);

		//　画面ごとのカメラ設定
		CameraManager.Instance.InitSceneCamera( SceneManager.Instance.m_SceneType);

		switch (SceneManager.Instance.m_SceneType)
		{
			//　タイトル画面
			case eSCENETYPE.TITLE:
				// BGM reloads run as coroutines on this object. TITLE and LOGIN load the same
				// track.
				StartCoroutine( LoadAssetBundle.Instance.ReLoadAssetBundleAsBgm( "start_1", "bgm.start_1", eAUDIOBGM.START));
				break;
				
			case eSCENETYPE.LOGIN:
				StartCoroutine( LoadAssetBundle.Instance.ReLoadAssetBundleAsBgm( "start_1", "bgm.start_1", eAUDIOBGM.START));
				break;
				//　制作画面(部位選択画面
			case eSCENETYPE.CREATE:
				// Builds the create list before the BGM starts and the control UI is hidden.
				CreateManager.Instance.SelectCreateMode();			//	フォルダから作成リストを生成
				StartCoroutine( LoadAssetBundle.Instance.ReLoadAssetBundleAsBgm( "create_1", "bgm.create_1", eAUDIOBGM.CREATE));
				SetControlUI( false);
				break;

			//　原型師画面
			case eSCENETYPE.ACTION:
				StartCoroutine( LoadAssetBundle.Instance.ReLoadAssetBundleAsBgm( "create_1", "bgm.create_1", eAUDIOBGM.CREATE));
				// Joints are reset before ActionManager starts its setup.
				CreateManager.Instance.MobilmoJointReset();
				ActionManager.Instance.SettingStart();
				SetControlUI( false);
				break;

			//　原型師画面
			case eSCENETYPE.ACTIONPARTSSET:
				SetControlUI( false);
				break;

			//	原型師チュートリアル
			case eSCENETYPE.DEMOWORLD:
				SetControlUI( true);
				break;

			case eSCENETYPE.NAME_NEW:
				SetControlUI( false);
				StartCoroutine( LoadAssetBundle.Instance.ReLoadAssetBundleAsBgm( "create_1", "bgm.create_1", eAUDIOBGM.CREATE));
				break;
				
			//　ワールド画面
			case eSCENETYPE.WORLD:
				WorldManager.Instance.WorldInit();
				AIMode.Instance.AImodeOff();
				SetControlUI( true);
				break;
			//　レックモビリティ
			case eSCENETYPE.RECMOBILITY:
				AIMode.Instance.AImodeOff();
				break;
			//　ミニゲーム前画面
			case eSCENETYPE.MINIGAME_Info:
				// The world position is saved before leaving the world for the minigame.
				PlayerMobilmoManager.Instance.SaveWorldPosition();
				AIMode.Instance.AImodeOff();
				SetControlUI( false);
				break;

			//　ミニゲーム画面
			case eSCENETYPE.MINIGAME_PLAY:
				SetControlUI( true);
				break;

			//　世界地図画面
			case eSCENETYPE.WORLDMAP:
				SetControlUI( false);
				break;
				
			case eSCENETYPE.REGIS:
				break;
				
			//　チュートリアル
			case eSCENETYPE.TUTORIAL:
				break;
				
			//　マイページ
			case eSCENETYPE.MYPAGE:
				StartCoroutine( LoadAssetBundle.Instance.ReLoadAssetBundleAsBgm( "mypage_1", "bgm.mypage_1", eAUDIOBGM.MYPAGE));

				RecordingManager.Instance.recMobDestroy();
				SetControlUI(false);
				// Re-enables the world button event when arriving on MyPage.
				MyPageManager.Instance.Contents.WorldButtonEvent.enabled = true;
				break;

			//　パーツ編集者(アクション編集画面)
			case eSCENETYPE.ACTIONPARTSPANEL:
				break;
				
			//　他プレイヤー画面
			case eSCENETYPE.OTHER:
				break;
				
			case eSCENETYPE.MOBILITY_COMPONENT:
				// These three scene types apply the same blur strength of 0.6. This method never
				// turns blur off for other scenes.
				CameraManager.Instance.SetBlur(true,0.6f);
				break;
				
			case eSCENETYPE.MOBILITY_DELEETE:
				CameraManager.Instance.SetBlur(true, 0.6f);
				break;
				
			case eSCENETYPE.NAMEEDIT:
				CameraManager.Instance.SetBlur(true, 0.6f);
				break;

			case eSCENETYPE.LOADING:
				break;
			case eSCENETYPE.ASSETBUNDLE_LOADING:
				break;
			default:
				break;
		}
	}

	/// <summary> ダイアログ表示(キャンセルボタンあり </summary>
	public void ShowDialog(
		Localization.LocalizeKey titleKey,
		Localization.LocalizeKey infoKey,
		Action ok,
		Action cancel,
		DIALOG_BACKGROUND_COLOR bg = DIALOG_BACKGROUND_COLOR.WHITE,
		bool backButton = true,
		bool isFade = false)
	{
		// Both overloads resolve the localized title and body, then delegate to SetDialog. They
		// differ only in whether a cancel callback is passed.
		var pTitle = LocalizeManager.Instance.GetLocalizeTextContents( titleKey).Content;
		var pInfo = LocalizeManager.Instance.GetLocalizeTextContents( infoKey).Content;

		SetDialog( pTitle, pInfo, ok, cancel, bg, backButton, isFade);
	}

	/// <summary> ダイアログ表示(キャンセルボタンなし </summary>
	public void ShowDialog(
		Localization.LocalizeKey titleKey,
		Localization.LocalizeKey infoKey,
		Action ok,
		DIALOG_BACKGROUND_COLOR bg = DIALOG_BACKGROUND_COLOR.WHITE,
		bool backButton = true,
		bool isFade = false)
	{
		var pTitle = LocalizeManager.Instance.GetLocalizeTextContents( titleKey).Content;
		var pInfo = LocalizeManager.Instance.GetLocalizeTextContents( infoKey).Content;
		// Called with only three arguments, overload resolution picks this no-cancel version,
		// because the other one has no default for cancel.
		SetDialog( pTitle, pInfo, ok, bg, backButton, isFade);
	}

	/// <summary> ダイアログ表示(キャンセルボタンあり </summary>
	public void SetDialog(string pTitle, string pInfo, Action okAc, Action ngAC, DIALOG_BACKGROUND_COLOR background = DIALOG_BACKGROUND_COLOR.WHITE, bool backShow = true, bool isFade = false)
	{
		// Forwards everything to the Dialog instance, which must be assigned.
		dialog.SetDialog(pTitle, pInfo, okAc,ngAC, background, backShow, isFade);
	}

	/// <summary> ダイアログ表示(キャンセルボタンなし </summary>
	public void SetDialog(string pTitle, string pInfo, Action okAc, DIALOG_BACKGROUND_COLOR background = DIALOG_BACKGROUND_COLOR.WHITE, bool backShow = true, bool isFade = false)
	{
		dialog.SetDialog(pTitle, pInfo, okAc, background, backShow, isFade);
	}

	/// <summary>	ダイアログを一度閉じる /// </summary>
	public void CloseDiaLog()
	{
		// Hides the shared Dialog through its _Hide method.
		dialog._Hide(true);
	}

	/// <summary> 操作UI表示 </summary>
	public void SetControlUI(bool on)
	{
		// Resets every lever under ActionLever.Levers whether the control UI is being shown or
		// hidden, so no stale input carries over. Each child must have a Lever, or GetComponent
		// returns null and ResetValue throws.
		Transform levers = ActionButton.GetComponent<ActionLever>().Levers;
			
		foreach (Transform child in levers)
		{
			child.gameObject.GetComponent<Lever>().ResetValue();
		}
		// The Vector3 converts implicitly to the Vector2 anchoredPosition, so the stick is
		// recentred at (0, -5) and z is dropped.
		Rollstick.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -5f, 0);

		ControlUI.SetActive(on);
	}

	public void SetPrized(int pPrizedId)
	{
		// Forwards the prize id to the Prized component.
		prized.SetPrizedSprite(pPrizedId);
	}
}
