/*
 * Drives the main camera and its helper cameras according to the current scene type. Start caches
 * the main camera, takes its parent as the pivot that every mode moves, collects the helper
 * components on this object and applies title-scene settings. Each frame Update reads the scene
 * from SceneManager. Editing scenes pin the pivot to the create area. World-type scenes follow the
 * player's vehicle or the AI goal flag, pull the camera in front of planet geometry, and apply
 * roll, zoom and touch tilt. The public methods toggle sub cameras, blur and panel offsets, and
 * tie the pivot to the camera rig with a hinge.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Options;

/**
 * ゲーム中のカメラを制御するクラス
 * 単一シーンでのみ存在する
 */
public class CameraManager : SingletonMonoBehaviour<CameraManager>
{
	// メインカメラ
	[HideInInspector]
	public Camera MainCamera;

	//サブカメラ
	public Camera SubCamera;

	// モデリングカメラ
	public Camera ModelingCamera;

	// フロントサブカメラ
	public Camera FrontSubCamera;

	// モビリティカメラ
	public Camera MobilityCamera;

	// ポーズキャプチャカメラ
	public Camera PoseCaptureCamera;

	// スタートシーンカメラ
	public Camera StartCamera;

	// MiniMapCamera
	public Camera MiniMapCamera;

	// WorldMapCamera
	public Camera WorldMapCamera;

	// MiniverWorldCamera
	public Camera MiniWorldCamera;

	// Center Position
	public Transform ModelingCameraCenter;

	// カメラの回転中心軸
	[HideInInspector]
	public Transform MobilmoCenter;

	// カメラ親位置
	public Transform CameraParent;

	// ブラー
	[HideInInspector]
	public BlurFilter BlurFileter;

	// パーツリスト
	[HideInInspector]
	public List<Transform> ModuleTrans;

	// サブカメラ
	[HideInInspector]
	public bool m_bSubCamera = false;

	// モビリティカメラ
	bool m_bMobilityCamera = false;

	// カメラ上下オフセット
	float m_fUpDownValue = 0;

	// interaction with scripts of std assets
	Blur m_blur;

	/// <summary>
	/// Each of these helpers is fetched with GetComponent from this same GameObject in Start, so
	/// they must sit beside this component and stay null until Start has run.
	/// </summary>
	[HideInInspector]
	public CameraFollow CameraFollow;
	[HideInInspector]
	public CameraZoom CameraZoom;
	[HideInInspector]
	public CameraRotater CameraRotater;
	[HideInInspector]
	public CameraEffect CameraEffect;
	[HideInInspector]
	public SubCameraHandler SubCameraHandler;
	[HideInInspector]
	public CameraSettings CameraSettings;
	[HideInInspector]
	public CameraAreaMonitor CameraAreaMonitor;

	// タイトルシーン時、カメラ親P位置
	public Vector3 TitleParentPos = new Vector3();

	// 編集画面時、カメラ親P位置
	public Vector3 EditParentPos = new Vector3();

	// マイページ時、カメラ親P位置
	public Vector3 MypageParentPos = new Vector3();

	// AnalyticsがSendされたかどうかのフラグ変数
	private bool isCanLogEvevt = true;

	// 初期化
	void Start()
	{
		// Camera.main returns the enabled camera tagged MainCamera. Its parent becomes
		// MobilmoCenter, the pivot that Update and CameraJointing move, so that camera must start
		// with a parent.
		MainCamera = Camera.main;
		MobilmoCenter = MainCamera.transform.parent;
		MobilmoCenter.position = TitleParentPos;

		// This Blur on the main camera is the one SetBlur toggles; the BlurFilter below is taken
		// from StartCamera instead.
		m_blur = MainCamera.GetComponent<Blur>();

		CameraFollow = GetComponent<CameraFollow>();
		CameraZoom = GetComponent<CameraZoom>();
		CameraRotater = GetComponent<CameraRotater>();
		CameraEffect = GetComponent<CameraEffect>();
		SubCameraHandler = GetComponent<SubCameraHandler>();
		CameraSettings = GetComponent<CameraSettings>();
		CameraAreaMonitor = GetComponent<CameraAreaMonitor>();

		BlurFileter = StartCamera.GetComponent<BlurFilter>();

		// Effects are initialised before InitSceneCamera, which calls into CameraEffect again for
		// the title scene.
		CameraEffect.Init();

		// MiniMapCameraの場合は奥行きをマイナス位置にしないと全体が写らないため
		MiniWorldCamera.transform.SetLocalPosZ(-1.5f);

		// タイトルシーンのカメラ設定
		InitSceneCamera(eSCENETYPE.TITLE);
	}

	// --------------------------------------------- private functions -----------------------------------------------
	// フレーム更新
	void Update()
	{
		// The scene type is re-read every frame, so a scene change switches camera behaviour on
		// the next Update without any extra call.
		switch (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType)
		{
			//Modeling中のカメラ位置更新（移動、回転、ズーム等）
			case eSCENETYPE.CREATE://CAMERA
				{
					// 位置更新
					MobilmoCenter.position = SingletonMonoBehaviour<CreateManager>.Instance.m_CreateArea.position;
					// In create and action scenes the pivot is pinned to the create area every
					// frame, and only the zoom helper reacts to input.
					CameraZoom.ZoomInOutToCreate();
				}
				break;

			case eSCENETYPE.ACTION://CAMERA
				{
					// 位置更新
					MobilmoCenter.position = SingletonMonoBehaviour<CreateManager>.Instance.m_CreateArea.position;
					CameraZoom.ZoomInOutToAction();
				}
				break;

			//Demo画面中のカメラ位置更新（移動、回転、ズーム等）
			case eSCENETYPE.WORLD:
			// All four world-like scenes share one block; they differ only through the flags
			// checked inside and the DEMOWORLD orientation at the end.
			case eSCENETYPE.MINIGAME_PLAY:
			case eSCENETYPE.DEMOWORLD:
			case eSCENETYPE.WORLDMAP:
				{
					// ワールド画面内でのActionSettung中はカメラ呼ばない
					if (SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld)
					{
						// Returning leaves Update for this frame, so tracking, roll, zoom, tilt
						// and orientation all freeze while action settings are edited in the
						// world.
						return;
					}

					// 目的地設定時
					if (SingletonMonoBehaviour<AIMode>.Instance.AIFlagMode)
					{
						// モビリティカメラ移動させて、Centerの位置と、目的地位置返却させる
						Transform GoalTrans = _MoveCameraAtFlag();

						// The pivot ends this step on the flag itself, and the collision test
						// below casts from the flag toward the camera's rest point.
						MobilmoCenter.position = GoalTrans.position;

						// カメラから視点を結んだ線分上に、障害物があったらカメラを寄せる
						bool CollusionFlag = CameraCollusion(GoalTrans);
						if (!CollusionFlag)
						{
							// With a clear line of sight the camera eases back toward
							// CameraParent's first child, its rest point, covering 2 × deltaTime
							// of the gap per frame; that is about 3.3% at 60 fps.
							MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, CameraParent.GetChild(0).position, 2f * Time.deltaTime);
						}
					}
					else
					{
						// ReferenceNullException対策
						if (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj != null)
						{
							// Mobilmoの位置を、カメラ回転中心軸に合わせる※アクション中も、UIでうかがっている
							MobilmoCenter.position = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position;

							// カメラから視点を結んだ線分上に、障害物があったらカメラを寄せる
							bool CollusionFlag = CameraCollusion(SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform);
							if (!CollusionFlag)
							{
								MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, CameraParent.GetChild(0).position, 2f * Time.deltaTime);
							}

							// カメラ回転
							CameraRotater.Rotate(CameraParent.parent);
						}
					}
					// カメラ左右回転
					bool IsRoll = CameraRoll(CameraParent.parent);

					// Mobilmoに近づく

					//ActionGameLever上では、ズームインができないみたいです。（Ingame 時の　ActionSettingPanel状態でのみ有効）
					if (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj != null && !SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_bActionLever && !IsRoll)
					{
						// Zoom needs a vehicle, no held action lever and no roll input this frame,
						// so rolling and zooming never happen in the same frame.
						CameraZoom.ZoomInOutToWorld();
					}

					// 目的地全般AIのときは上下カメラは利かない
					if (!SingletonMonoBehaviour<AIMode>.Instance.AIFlagMode)
					{
						// 上下カメラ回転

						// シングルタッチ時のみ有効
						if (Input.touchCount == 1)
						{
							// Tilt input is read only with exactly one touch. CameraLookUpDown
							// resets the offset whenever mouse button 0 is up, so releasing
							// returns the view to level.
							CameraLookUpDown();
						}
					}

					// LateUpdateでやると、GoalFlag取得時に、若干遅れが生じ、カッコ悪く小刻みに反応するので、Updateで代替
					//上下カメラ
					MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, Quaternion.LookRotation((MobilmoCenter.position + -MobilmoCenter.forward * m_fUpDownValue) - MainCamera.transform.position, -MobilmoCenter.forward), 0.2f);

					// 惑星の中心位置を計算
					Vector3 PlanetCenter = SingletonMonoBehaviour<WorldManager>.Instance.m_Planet.transform.position;
					// Demo world fixes the pivot's forward to world down. Other world scenes turn
					// the pivot toward the planet's centre, keeping its current up as the hint.
					if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD)
					{
						MobilmoCenter.forward = -Vector3.up;
					}
					else
					{
						// モビリモ方向を中心に向かせる
						MobilmoCenter.LookAt(PlanetCenter, MobilmoCenter.up);
					}
				}
				break;

			// My page runs nothing per frame; its fixed pose comes from MypageCameraRoteto.
			case eSCENETYPE.MYPAGE:
				{
				}

				break;

			// モビリティ生成画面内での、モビリティカメラ遷移用。
			case eSCENETYPE.RECMOBILITY:
				{
					// The mobility camera's enabled state mirrors the flag set by
					// CreateMobilityCamera, but only while this scene is active.
					if (m_bMobilityCamera)
					{
						MobilityCamera.enabled = true;
					}
					else
					{
						MobilityCamera.enabled = false;
					}
				}
				break;
		}
	}

	void LateUpdate()
	{
	}

	//-------------------------------------------------------------------------------------------------

	/*!
	 * @brief	目的地の方を向く
	 * @return	目的地位置返却
	 */
	Transform _MoveCameraAtFlag()
	{
		// Moves the pivot 60% of the way to the flag, then backs it off 1.5 units along its own
		// forward. E.g. with the pivot at 0 and the flag at 10 on one line, it lands at 6, then at
		// 4.5 if forward points toward the flag. The flag's transform is returned for the caller.
		Transform SetTrans = SingletonMonoBehaviour<AIMode>.Instance.GoalFlag.transform;
		MobilmoCenter.position = Vector3.Lerp(MobilmoCenter.position, SetTrans.position, 0.6f);
		MobilmoCenter.position -= MobilmoCenter.forward * 1.5f;
		return SetTrans;
	}


	//-------------------------------------------------------------------------------------------------

	/*!
	 * @brief	カメラ左右回転
	 */
	bool CameraRoll(Transform trans)
	{
		// value holds the raw roll axis and coe scales it, so a full input of 1 turns the vehicle
		// 2 degrees about the pivot per frame.
		float value = 0;
		float coe = 2f;


		// The roll axis must be registered with CrossPlatformInputManager. Without it, value stays
		// 0, nothing rolls and the method returns false.
		if (CrossPlatformInputManager.AxisExists("RollHorizontal"))
		{ // PC
			value = CrossPlatformInputManager.GetAxisRaw("RollHorizontal") * 1;
		}

		// 左右回転
		if (value != 0 && trans != null)
		{
			// The swipe event is logged once per continuous roll. The first frame with input sends
			// it and clears isCanLogEvevt, and only a frame with zero input or a null target
			// re-arms it.
			CameraRotater.AddRotateAround(trans, value * coe);

			//値を変更したときにAnalyticsのSendイベントを呼び出し
			if (isCanLogEvevt == true)
			{
				//Analytics
				SingletonMonoBehaviour<AnalyticsManager>.Instance.SwipeEventAnalyticsLog(ConstantManager.RollControlEvent);
				//Sendしたら動かないようにする
				isCanLogEvevt = false;
			}
		}
		else
		{
			//フラグ解放
			isCanLogEvevt = true;
		}

		// ReferenceNullException対策
		if (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj != null)
		{
			// 左右チャイルドもろとも回転
			SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.RotateAround(MobilmoCenter.position, -MobilmoCenter.forward, value * coe);
		}

		// The vehicle has also been turned about the pivot's -forward axis by value × coe. The
		// result tells Update whether any roll input arrived this frame.
		return value == 0 ? false : true;
	}

	//-------------------------------------------------------------------------------------------------------

	/*!
	 * @brief	上下カメラ
	 */
	void CameraLookUpDown()
	{
		float CameraUpMax = 5f;

		// A swipe y of 40 adds 2 to the tilt offset, which is then clamped to ±5. Update uses the
		// offset to shift the look target along the pivot's -forward axis.
		if (Mathf.Abs(m_fUpDownValue) <= CameraUpMax) m_fUpDownValue += SingletonMonoBehaviour<InputManager>.Instance.Swipe().y / 20;
		if (m_fUpDownValue > CameraUpMax) m_fUpDownValue = CameraUpMax;
		if (m_fUpDownValue < -CameraUpMax) m_fUpDownValue = -CameraUpMax;

		// When mouse button 0 is not held, the offset drops straight to 0 rather than easing back.
		if (!Input.GetMouseButton(0)) m_fUpDownValue = 0f;
	}


	//----------------------------------------------------------------------------------------------

	/*!
	 * @brief	カメラショットレイキャスト
	 * @param	始まり画素位置
	 * @return	障害物にあったらtrue
	 */
	bool CameraCollusion(Transform RayPos)
	{
		// 始まり位置
		Vector3 originPos = RayPos.position;
		// リーク方向
		Vector3 StartCamPos = (CameraParent.GetChild(0).position - originPos).normalized;

		// 長さ
		float StartLen = Vector3.Distance(originPos, CameraParent.GetChild(0).position);


		// 打つ
		RaycastHit hit;
		// Casts from the target toward the camera's rest point, only as far as that point and only
		// against the Planet layer, so objects on other layers never pull the camera in.
		if (Physics.Raycast(originPos, StartCamPos, out hit, StartLen, 1 << LayerMask.NameToLayer("Planet")))
		{
			// On a hit the camera moves 20% toward the hit point, then 0.1 back toward the target,
			// which keeps it on the target's side of the surface. Returning true makes Update skip
			// its rest-point easing.
			MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, hit.point, 0.2f) - StartCamPos * 0.1f;
			return true;
		}
		return false;
	}

	//---------------------------------------------------------------------------------------------

	/*!
	 * @brief	ゲーム画面の遷移、使用の際にカメラのエフェフェクトや設定を変更、調整
	 * @param	scene - InitSceneCameraを読み込みの場合、選択したSCENEタイプ変数
	 */
	public void InitSceneCamera(eSCENETYPE scene)
	{
		// Effect enabling, effect configuration and per-scene settings are applied in this order
		// for the given scene; Start calls this with TITLE.
		CameraEffect.EnableFSEffectSceneLimited(scene);
		CameraEffect.InitEffectConfig(scene);
		CameraSettings.InitEachScene(scene);
	}

	//-------------------------------------------------------------------------------------------------

	/*!
	 * @brief	サブカメラ表示／非表示生成/削除
	 * @param	on - 表示／非表示
	 */
	public void CreateSubCamera(bool on)
	{
		if (on)
		{
			m_bSubCamera = true;
		}
		else
		{
			m_bSubCamera = false;
		}
		SubCameraHandler.UpdateDispOrHide();
	}

	//-------------------------------------------------------------------------------------------------

	/*!
	 * @brief	サブカメラ＆別ライト表示／非表示
	 * @param	on - true : 有効化 / false : 無効化
	 */
	public void SwitchOnOrOffSubCamera(bool enable)
	{
		SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.enabled = enable;
		SingletonMonoBehaviour<CameraManager>.Instance.FrontSubCamera.enabled = enable;
		SubCameraHandler.UpdateDispOrHide();
	}

	//-------------------------------------------------------------------------------------------------

	/*!
	 * @brief	サブカメラパーツパネル切り替え
	 * @param	on - true : 有効化 / false : 無効化
	 */
	public void SwitchOnOrOffPartsPanel(bool enable)
	{
		SubCameraHandler.SwitchPartsPanel(enable);
	}
	//-------------------------------------------------------------------------------------------------
	
	/*!
	 * @brief	ビューパネル表示中の生成ボタン表示設定
	 * @param	on - true : 有効化 / false : 無効化
	 */
	public void ShowPartsViewPanel(bool isShow)
	{
		SubCameraHandler.ShowPartsViewPanel(isShow);
	}
	//-------------------------------------------------------------------------------------------------

	/*!
	 * @brief	サブカメラをリセット
	 */
	public void ResetSubCamera()
	{
		SubCameraHandler.Reset();
	}
	//-------------------------------------------------------------------------------------------------

	/*!
	 * @brief	モビリティカメラ有効化/無効化
	 * @param	on - true : 表示 / false : 非表示
	 */
	public void CreateMobilityCamera(bool on)
	{
		if (on)
		{
			m_bMobilityCamera = true;
		}
		else
		{
			m_bMobilityCamera = false;
		}
	}

	/*!
	 * @brief	サブカメラのレイキャスト準備確認
	 * @return	準備完了ならtrue
	 */
	public bool SubCameraRayReady()
	{
		bool ready = false;
		// Ready when the sub camera's viewport rect begins left of x = 1, the screen's right edge.
		// A rect slid to x ≥ 1 counts as not ready.
		if (SubCamera.rect.x < 1f)
		{
			ready = true;
		}
		return ready;
	}
	//------------------------------------------
	/*!  
	 * @brief	パネル表示の際にカメラの位置を調整
	 * @param	on - 表示/非表示
	 */
	public void PosisioningPanelCamera(bool on)
	{
		// Opening a panel slides the view to a local x of 2.5 and closing returns it to 0, tweened
		// linearly over 0.2 s from the modelling camera's current local x.
		float toX = 0f;

		if (on)
		{
			toX = 2.5f;
		}

		float fTime = 0.2f;

		// モデリングカメラ
		float fCamX = ModelingCamera.transform.localPosition.x;

		SingletonMonoBehaviour<SliderMaster>.Instance.panelSet(on);
		DOTween.To(
			() => fCamX,			// 始
			(float v) => fCamX = v,	// 変数
			toX,					// 終
			fTime)						// 時間
			.SetEase(Ease.Linear)
			.OnUpdate(() =>
			{
				// fCamX is a local captured by both tween lambdas, so the tween changes only that
				// number. Each update hands the value to
				// SubCameraHandler.ChangeLocalPosMainCamera.
				this.SubCameraHandler.ChangeLocalPosMainCamera(fCamX);
			});
	}
	//--------------------------------------------------

	/*!
	 * @brief	マイページカメラ回転処理
	 */
	public void MypageCameraRoteto()
	{
		// Local angles and positions are set outright, placing the camera at zero offset from the
		// pivot.
		MobilmoCenter.localEulerAngles = new Vector3(180.0f, -90.0f, -90.0f);
		MobilmoCenter.transform.localPosition = new Vector3(-110.0f, 0.5f, 0.7f);

		MainCamera.transform.localEulerAngles = new Vector3(-90.0f, 0.0f, 0.0f);
		MainCamera.transform.localPosition = Vector3.zero;
	}

	//------------------------------------------------------------------

	/*!
	 * @brief	ブラー有効化/無効化
	 * @param	on - true : 有効化 / false : 無効化
	 * @param	spread - ぼかしの広がり
	 */
	public void SetBlur(bool on, float spread = 0.6f)
	{
		// Only the main camera's Blur is affected. spread defaults to 0.6 and is written even when
		// blur is being switched off.
		m_blur.enabled = on;
		m_blur.blurSpread = spread;
	}

	/*!
	 * @brief	サブカメラフラグ確認
	 * @return	サブカメラフラグ
	 */
	public bool IsSubCamera()
	{
		return m_bSubCamera;
	}

	//------------------------------------------------------------------

	/*!
	 * @brief	カメラジョイント
	 * @param	on - true : 有効化 / false : 無効化
	 */
	public void CameraJointing(bool on)
	{
		// On
		if (on)
		{
			// An existing joint means the rig is already tied, so repeated calls with true do
			// nothing. Likewise, false does nothing when no joint exists.
			if (MobilmoCenter.GetComponent<HingeJoint>() == null)
			{
				if (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj)
				{
					MobilmoCenter.position = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position;
				}

				// The rig's parent is moved onto the pivot and turned so its up matches the
				// pivot's -forward before the joint links them.
				CameraParent.parent.position = MobilmoCenter.transform.position;
				CameraParent.parent.up = -MobilmoCenter.transform.forward;

				// Hinge中は、親(MainCamera)をPlanet直下にする
				MainCamera.transform.parent = SingletonMonoBehaviour<WorldManager>.Instance.m_Planet;//Planetの下に
				// Under the planet, pivot movement no longer carries the camera. The camera is
				// placed at the rest point and aimed one unit past the pivot along -forward.
				MainCamera.transform.position = CameraParent.GetChild(0).position;//カメラの位置
				MainCamera.transform.rotation = Quaternion.LookRotation((MobilmoCenter.position + -MobilmoCenter.forward) - MainCamera.transform.position, -MobilmoCenter.forward);//カメラの向き

				// CameraParent's parent must already hold a Rigidbody; its gravity is switched off
				// before the joint connects to it.
				Rigidbody FromObj = CameraParent.parent.gameObject.GetComponent<Rigidbody>();
				FromObj.useGravity = false;

				// The pivot gets a kinematic, gravity-free Rigidbody. The hinge sits at the
				// pivot's origin, turns about its local z axis and connects to the rig's body.
				Rigidbody ToSetObj = MobilmoCenter.gameObject.AddComponent<Rigidbody>();//付けるオブジェクトをセット
				ToSetObj.useGravity = false;
				ToSetObj.isKinematic = true;
				HingeJoint hingejoint = MobilmoCenter.gameObject.AddComponent<HingeJoint>();//コンポーネントを付ける(Joint)

				hingejoint.connectedBody = FromObj;
				hingejoint.anchor = Vector3.zero;
				hingejoint.axis = new Vector3(0f, 0f, 1).normalized;//Setする

			}
		}
		// Off
		else
		{
			if (MobilmoCenter.GetComponent<HingeJoint>() != null)
			{
				// The joint is removed before the Rigidbody because HingeJoint requires a
				// Rigidbody on the same object; afterwards the camera returns under the pivot.
				MobilmoCenter.gameObject.RemoveComponentImmediate<HingeJoint>();
				MobilmoCenter.gameObject.RemoveComponentImmediate<Rigidbody>();

				// Hingeから放したら戻す
				MainCamera.transform.parent = MobilmoCenter;
			}
		}
	}
	//-------------------------------------------------------------------------

	/*!
	 * @brief	 モデリング中の、カメラ初期位置セットアップ
	 */
	public void InitCameraModeling()
	{
		// ModelingCameraのズームを初期化
		DOTween.To(() => SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.orthographicSize,
			   value => SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.orthographicSize = value,
			   3f, 1f);

		// ModelingCameraの回転を初期化
		ModelingCameraCenter.DOLocalRotate(Vector3.zero, 1f);
	}

	//------------------------------------------------------------------------

	/*!
	 * @brief	 モデリング中の、カメラのズーム値をセット
	 */
	public void ZoomInit(float value)
	{
		// Sets the size at once, with no tween. A tween from InitCameraModeling that is still
		// running keeps overwriting this value until it completes.
		SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.orthographicSize = value;
	}
}
