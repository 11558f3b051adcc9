/*
 * Turns left-button mouse drags into rotations of model parts, modules, the placed object or the
 * modeling camera pivot, and applies rotation values sent from the slider UI. Each frame, Update
 * picks a path by scene type. In create and action scenes it clears the selection on release,
 * records the press position, registers the transform to rotate once per press, then rotates it by
 * the cursor movement since the previous frame. In the action-parts-set scene and world action
 * setting it only spins the selected object. The mousePos field holds the previous-frame cursor
 * position that every rotate step subtracts from and then refreshes.
 */
using UnityEngine;
using DG.Tweening;


public class RotationController : SingletonMonoBehaviour<RotationController> {
	//回転量のオフセット
	public float OffsetSpeedX;
	/// <summary>
	/// Same as OffsetSpeedX, but for vertical drag.
	/// </summary>
	public float OffsetSpeedY;

	/// <summary>
	/// SE間隔用のタイマー
	/// </summary>
	private float SEtimer = 0;

	/// <summary>
	/// マウスポジション保管用
	/// </summary>
	private Vector3 mousePos = new Vector3();

	//ドラッグした距離
	private float swipeDistX;
	private float swipeDistY;
    /// <summary>
    /// Sign multiplier for vertical drag on tilted parts; _DirectControl resets it to -1 and may
    /// flip it, so this initial value only holds until the first registration.
    /// </summary>
    private float m_fXangle = 1;
    /// <summary>
    /// Sign multiplier for horizontal drag on tilted parts; _DirectControl resets it to 1 before
    /// applying any flips.
    /// </summary>
    private float m_fZangle = -1;
	//スワイプの動作確認
	private float SignValueX;
	private float SignValueY;
	//最小スワイプ距離
	private float minSwipeDistX;
	/// <summary>
	/// Both thresholds are set to 3 in OnEnable; a drag must move more than 3 pixels on an axis
	/// within one frame before anything rotates.
	/// </summary>
	private float minSwipeDistY;
	//タッチを判定するかどうか
	public bool TouchObject = false;

	//スワイプの始点座標と終点座標
	private Vector3 startPos = new Vector3();
	private Vector3 endPos = new Vector3();

	/// <summary>
	/// Set from outside this class; a mouse release in the create or action path clears it to null.
	/// </summary>
	public Transform selectObject;
	
	/// <summary>
	/// Transform whose local euler angles a drag edits; while it is non-null, registration is
	/// skipped, so the target chosen at the start of a press stays until release.
	/// </summary>
	[SerializeField]
	private Transform m_partsObject;
	/// <summary>
	/// Tilt target whose x or z angle is reported back to the slider after a drag or a slider
	/// change.
	/// </summary>
	public Transform m_slidePartsObject;
	/// <summary>
	/// Object used to find the Parts component and joint that decide the drag direction, and whose
	/// leap flag is cleared in the action scene.
	/// </summary>
	private Transform m_poleDecisionObject;
	
	private float m_fClickStartPos;
	
	/// <summary>
	/// When true, horizontal drag edits the x angle and vertical drag the z angle; when false,
	/// horizontal edits z and vertical edits x.
	/// </summary>
	private bool m_bPoleShift;
	/// <summary>
	/// Latched dominant drag axis (true for horizontal); if both axes moved equally, it keeps the
	/// previous frame's value.
	/// </summary>
	private bool m_bMouseDirect;

	/// <summary>
	/// Seeds mousePos with the current cursor so the first delta is not measured from the origin.
	/// </summary>
	private void OnEnable ()
	{
		mousePos = Input.mousePosition;
		minSwipeDistX=3;
		minSwipeDistY=3;
	}
	
	private void Update ()
	{
		//Scene内で使用するのはここから
		
		/*
		 * 作成画面のみ
		 */
		if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION){

			//モデルが存在する時
			if(SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent != null){

				//ジョイント接続時に操作を止める
				if(SingletonMonoBehaviour<CreateManager>.Instance.JointLine.enabled){
					// Returning here skips all selection and rotation work for the frame,
					// including the world and parts-set paths below.
					return;
				}
				
				//部品をクリックした時の処理
				jointRotationContorllInMouse();
			}
			
			
			//選択されているオブジェクトがあれば
			if(selectObject != null){
				//選択されているオブジェクトがカメラ中心以外なら
				if(selectObject != SingletonMonoBehaviour<CameraManager>.Instance.ModelingCameraCenter && selectObject != null && m_poleDecisionObject != null){
					//スライダーに値を反映
					ParameterUpdate();
				}

				//モデルを操作していないなら初期化
				if(selectObject.gameObject == SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent){
					// Selecting the model parent itself counts as "not operating a part", so the
					// pole object is cleared and the slider panel is reset and hidden.
					m_poleDecisionObject = null;
					SingletonMonoBehaviour<SliderMaster>.Instance.resetPanel();
					SingletonMonoBehaviour<SliderMaster>.Instance.SliderActive(false);
					SingletonMonoBehaviour<SliderMaster>.Instance.SliderValueReset();
				}
			}
		}

		/*
		 * セット画面のみ
		 */
		if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSSET)
		{
			// Press-down runs before rotating, so on the frame of the click mousePos equals the
			// current cursor and the delta is zero.
			_OnPressDown();
			_RotateControlSetAct();
		}

		/*
		 * ワールド内のみ
		 */
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD && SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld) 
		{
			//マウス操作回転
			_OnPressDown();
			// Same order as above: the click frame yields a zero delta.
			_RotateControlSetAct();
		}
	}

	//マウス操作
	private void jointRotationContorllInMouse(){
		// マウス押してなかったら
		_OnPressUp();
		// マウス押しているなら
		_OnPressDown();
		//マウスが押しているなら
		_RotateObjectSelection();
	}
	
	#region マウス関連
	//マウスを押し上げた時
	private void _OnPressUp(){
		// Clearing m_partsObject lets _RotateObjectRegistration choose a fresh target on the next
		// press.
		if (Input.GetMouseButtonUp (0)) {
			TouchObject = false;
			selectObject = null;
			m_partsObject = null;
		}
	}

	//マウスを押し込んだ時
	private void _OnPressDown(){
		// Only fires on the single frame the button goes down.
		if(Input.GetMouseButtonDown(0)){
			
			m_fClickStartPos = Input.mousePosition.x;
			// Resetting here keeps the first drag frame from jumping by the distance moved since
			// the last press.
			mousePos = Input.mousePosition;
		}
	}

	//どの部品が操作されているか
	private void _RotateObjectSelection(){
		// With no selection nothing runs and mousePos is not refreshed; the next press-down resets
		// it.
		if(selectObject != null){

			// Registration must run first because _PartSlopeControl needs m_partsObject.
			// _ReflectionRotateAmountSlideBar also refreshes mousePos, but it skips the camera
			// pivot and CreObj, which are the only targets _RotateControl handles, so each frame
			// only one of them uses the delta.
			_RotateObjectRegistration();		//登録処理
			_PartSlopeControl();				//部品の傾き調整
			_RotateControl();					//回転を直接変更

			// Refreshing last keeps the delta per frame rather than cumulative since the press.
			mousePos = Input.mousePosition;
		}
	}
	
	//回転させる部品の登録
	private void _RotateObjectRegistration(){
		// Registration runs only while the pointer is not over UI and nothing is registered yet,
		// so it happens once per press.
		if(!SingletonMonoBehaviour<UIManager>.Instance.m_bUIPoint && m_partsObject == null){
			// A child named "Center" marks an ordinary part.
			if(selectObject.FindChild("Center")){
				_RegisterParts();
			}
			// The placed object rotates itself, with no pole object.
			if(SingletonMonoBehaviour<CreateManager>.Instance.CreObj != null && selectObject == SingletonMonoBehaviour<CreateManager>.Instance.CreObj.transform){
				_RegisterGrantParts();
			}
			// Module-tagged selections register as modules unless they are the placed object,
			// which was already handled above.
			if(selectObject.tag == "Module"){
				if(SingletonMonoBehaviour<CreateManager>.Instance.CreObj == null){
					_RegisterModule();
				}else{
					if(selectObject != SingletonMonoBehaviour<CreateManager>.Instance.CreObj.transform){
						_RegisterModule();
					}
				}
			}
			// The camera pivot registers itself so m_partsObject is non-null and registration does
			// not repeat every frame.
			if(selectObject == SingletonMonoBehaviour<CameraManager>.Instance.ModelingCameraCenter){
				m_partsObject = selectObject;
			}
		}
	}

	//通常(0,0,0)部品
	private void _RegisterParts(){
		// The rotation target is the first child under Center, and the pole object is the
		// selection's own first child.
		m_partsObject = selectObject.FindChild("Center").GetChild(0);
		m_poleDecisionObject = selectObject.GetChild(0);
	}
	
	private void _RegisterGrantParts(){
		m_partsObject = selectObject;
	}

	//モジュール部品
	private void _RegisterModule(){
		// Only in the default create type; otherwise m_partsObject is left unchanged and
		// _DirectControl below returns early while it is null.
		if(SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == default(eCreateType)){
			Module temp = selectObject.GetComponentInParent<Module>();

			// The module rotates through the grandparent of its module object.
			m_partsObject = temp.m_ModuleObj.transform.parent.parent;

			// When the module is the placed object, it is its own pole object; otherwise its
			// grandparent is.
			if(temp.gameObject == SingletonMonoBehaviour<CreateManager>.Instance.CreObj){
				m_poleDecisionObject = temp.transform;
			}else{
				m_poleDecisionObject = temp.transform.parent.parent;
			}
		}
        // Computes drag signs and axes as soon as the module is registered.
        _DirectControl();
	}

	//角度調整
	private void _PartSlopeControl(){

		// Part tilting is disabled during the tutorial.
		if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) 
		{
			return;
		}
		
		// The camera pivot and the placed object are excluded here; _RotateControl handles them.
		if (selectObject != null && m_partsObject != null && selectObject != SingletonMonoBehaviour<CameraManager>.Instance.ModelingCameraCenter  && selectObject.gameObject != SingletonMonoBehaviour<CreateManager>.Instance.CreObj) {
			
			//複数タッチをしていたら行わない
			if(Input.touchCount > 1)
            {
				// Multi-touch gestures do not tilt parts.
				return ;
			}
			
			if (Input.GetMouseButton (0) && !SingletonMonoBehaviour<UIManager>.Instance.m_bUIClick) {
				_ReflectionRotateAmountSlideBar();
			}

		}
	}

	//回転量の変更
	private void _ReflectionRotateAmountSlideBar(){
	
		// Recomputed on every drag frame, so the signs follow the joint's current orientation as
		// the part moves.
		_DirectControl();

		//タッチを判定
		TouchObject = true;
		// Previous minus current position, so dragging right gives a negative x; for example, from
		// (100,200) to (110,200) gives (-10,0).
		Vector3 local = mousePos - Input.mousePosition;

		// Joint-tagged selections are never tilted, but mousePos is still refreshed below.
		if (selectObject.gameObject.tag != "Joint") {

            //マウスの移動値から最小移動でなかったら回転(一定回転量)
            if (Mathf.Abs(local.x) > minSwipeDistX || Mathf.Abs(local.y) > minSwipeDistY)
            {
				// The axis must both dominate the other and pass its threshold to change the
				// latched direction.
				if(Mathf.Abs(local.x) > Mathf.Abs(local.y) && Mathf.Abs(local.x) > minSwipeDistX){
					m_bMouseDirect = true;
				}else if(Mathf.Abs(local.y) > Mathf.Abs(local.x) && Mathf.Abs(local.y) > minSwipeDistY){
					m_bMouseDirect = false;
				}
				
				//部品のリープ位置を初期化(アクション場面のみ)
				if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION){
					// In the action scene, any tilt clears the pole object's leap-fixed flag.
					m_poleDecisionObject.GetComponent<Parts>().m_bLeapFixed = false;
				}

				//移動のSEを追加
				if(SEtimer>0)
                {
					// SEtimer counts drag frames. It starts at 0, so the sound plays on the first
					// frame and the timer is set to 6; it then counts 5, 4, 3, 2, 1, 0 and plays
					// again, giving one sound every 6 qualifying frames.
					SEtimer--;
				}
				if(SEtimer <= 0){
					SEtimer=6;
					AudioManager.Instance.PlaySE(eAUDIOSE.MODELING);
				}
				
				if(m_bMouseDirect){
					m_slidePartsObject = m_partsObject;
					
					//傾き変更
					if(m_bPoleShift)
                    {
                        // For example, with m_fZangle 1, local.x -10 and OffsetSpeedX 0.5, the x
                        // angle drops by 5 degrees.
                        m_partsObject.localRotation = Quaternion.Euler(m_partsObject.localEulerAngles.x + m_fZangle * local.x * OffsetSpeedX, m_partsObject.localEulerAngles.y, m_partsObject.localEulerAngles.z);
                        // Unity reports angles in [0,360). Values in (60,180] snap to 60 and
                        // values in (180,300) snap to 300, which keeps the tilt within ±60
                        // degrees; for example, 70 becomes 60 and 250 becomes 300.
                        if (m_partsObject.localEulerAngles.x > 60){
                            if(m_partsObject.localEulerAngles.x <= 180){
								m_partsObject.localEulerAngles = new Vector3(60,m_partsObject.localEulerAngles.y,m_partsObject.localEulerAngles.z);
							}
						}
                        if (m_partsObject.localEulerAngles.x < 300)
                        {
                            if (m_partsObject.localEulerAngles.x > 180)
                            {
								m_partsObject.localEulerAngles = new Vector3(300,m_partsObject.localEulerAngles.y,m_partsObject.localEulerAngles.z);
							}
						}
						if(m_slidePartsObject != null){
							// Slider index 0 receives the x angle and index 2 the z angle.
							SingletonMonoBehaviour<SliderMaster>.Instance.reflectionVal(0, m_slidePartsObject.localEulerAngles.x);
						}
												
					}else{
                        m_partsObject.localRotation = Quaternion.Euler(m_partsObject.localEulerAngles.x, m_partsObject.localEulerAngles.y, m_partsObject.localEulerAngles.z + m_fZangle * local.x * OffsetSpeedX);
						if(m_partsObject.localEulerAngles.z > 60){
							if(m_partsObject.localEulerAngles.z <= 180){
								m_partsObject.localEulerAngles = new Vector3(m_partsObject.localEulerAngles.x,m_partsObject.localEulerAngles.y,60);
							}
						}
						if(m_partsObject.localEulerAngles.z < 300){
							if(m_partsObject.localEulerAngles.z > 180){
								m_partsObject.localEulerAngles = new Vector3(m_partsObject.localEulerAngles.x,m_partsObject.localEulerAngles.y,300);
							}
						}
						if(m_slidePartsObject != null){
							SingletonMonoBehaviour<SliderMaster>.Instance.reflectionVal(2, m_slidePartsObject.localEulerAngles.z);
						}
					}

					if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE){
						// In the create scene the new rotation is saved through CreateManager
						// coroutines; the module data call uses the first child of the target's
						// grandparent.
						StartCoroutine(SingletonMonoBehaviour<CreateManager>.Instance.EditPartsRotationData(m_partsObject));
						StartCoroutine(SingletonMonoBehaviour<CreateManager>.Instance.EditModuleRotationData(m_partsObject,m_partsObject.parent.parent.GetChild(0).gameObject));
					}
					if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION){
						// In the action scene the rotation is recorded as action data instead.
						SingletonMonoBehaviour<CreateManager>.Instance.EditModuleActionData(m_partsObject);
					}
				
				}else{

					//回転変更
                    if (m_bPoleShift)
                    {
                        // Mirror of the horizontal case: vertical drag, using m_fXangle and
                        // OffsetSpeedY, with the same ±60 degree clamp.
                        m_partsObject.localRotation = Quaternion.Euler(m_partsObject.localEulerAngles.x, m_partsObject.localEulerAngles.y, m_partsObject.localEulerAngles.z + m_fXangle * local.y * OffsetSpeedY);
						if (m_partsObject.localEulerAngles.z > 60){
							if(m_partsObject.localEulerAngles.z <= 180){
								m_partsObject.localEulerAngles = new Vector3(m_partsObject.localEulerAngles.x,m_partsObject.localEulerAngles.y,60);
							}
						}
						if(m_partsObject.localEulerAngles.z < 300){
							if(m_partsObject.localEulerAngles.z > 180){
								m_partsObject.localEulerAngles = new Vector3(m_partsObject.localEulerAngles.x,m_partsObject.localEulerAngles.y,300);
							}
						}
						if(m_slidePartsObject != null){
							SingletonMonoBehaviour<SliderMaster>.Instance.reflectionVal(2, m_slidePartsObject.localEulerAngles.z);
						}
                    }else{
                        m_partsObject.localRotation = Quaternion.Euler(m_partsObject.localEulerAngles.x + m_fXangle * local.y * OffsetSpeedY, m_partsObject.localEulerAngles.y, m_partsObject.localEulerAngles.z);
						if(m_partsObject.localEulerAngles.x > 60){
							if(m_partsObject.localEulerAngles.x <= 180){
								m_partsObject.localEulerAngles = new Vector3(60,m_partsObject.localEulerAngles.y,m_partsObject.localEulerAngles.z);
							}
						}
						if(m_partsObject.localEulerAngles.x < 300){
							if(m_partsObject.localEulerAngles.x > 180){
								m_partsObject.localEulerAngles = new Vector3(300,m_partsObject.localEulerAngles.y,m_partsObject.localEulerAngles.z);
							}
						}
						if(m_slidePartsObject != null){
							SingletonMonoBehaviour<SliderMaster>.Instance.reflectionVal(0, m_slidePartsObject.localEulerAngles.x);
						}
					}

					if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE){
						StartCoroutine(SingletonMonoBehaviour<CreateManager>.Instance.EditPartsRotationData(m_partsObject));
						StartCoroutine(SingletonMonoBehaviour<CreateManager>.Instance.EditModuleRotationData(m_partsObject,m_partsObject.parent.parent.GetChild(0).gameObject));
					}
					if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION){
						SingletonMonoBehaviour<CreateManager>.Instance.EditModuleActionData(m_partsObject);
					}
				}
			}
		}

		// Refreshed even when the move fell below the threshold, so slow drags of 3 pixels or
		// fewer per frame are dropped, not accumulated.
		mousePos = Input.mousePosition;
	}
	
	//部品の回転の向きを変更
	private void _RotateControl(){

		if(Input.GetMouseButton(0) && !SingletonMonoBehaviour<UIManager>.Instance.m_bUIClick){
			
			// Only the camera pivot and the placed object are spun here; parts go through
			// _PartSlopeControl.
			if(selectObject == SingletonMonoBehaviour<CameraManager>.Instance.ModelingCameraCenter || selectObject.gameObject == SingletonMonoBehaviour<CreateManager>.Instance.CreObj)
			{
                //複数タッチをしていたら行わない
                if (Input.touchCount > 1)
                {
					return ;
				}
				
				// mousePos is refreshed by the caller after this call returns.
				_MouseDirectXY(selectObject);
				
			}
		}
	}

	//回転の向きを変更(ワールド、アクション部品セット用)
	private void _RotateControlSetAct(){

		// UI clicks block rotation only in the parts-set scene, not in the world.
		if(Input.GetMouseButton(0)){

            //アクション部品セットならUIクリック時スルー
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSSET && SingletonMonoBehaviour<UIManager>.Instance.m_bUIClick)
            {
				return ;
			}
            //複数タッチをしていたら行わない
            if (Input.touchCount > 1)
            {
				return ;
			}
			
			// Rotates whatever selectObject holds.
			_MouseDirectXYOfActionset(selectObject);
			// Refreshed every held frame, so each rotation uses only that frame's movement.
			mousePos = Input.mousePosition;
		}
	}
    #endregion

    //タッチ操作
    private void jointRotationContorllInTouch(){
		//タッチされているかどうか
		if(Input.touchCount > 0){
			
			//最初に検知したタッチ情報を入れる
			Touch tc = Input.touches[0];
			
			switch(tc.phase){
				//タッチした瞬間
				case TouchPhase.Began:
					m_fClickStartPos = tc.position.x;
				
					if(!SingletonMonoBehaviour<UIManager>.Instance.m_bUIPoint)
                    {
						if(selectObject != null){
							if(selectObject.tag == "Parts"){
								m_partsObject = selectObject;
							}else{
								foreach(Transform child in selectObject){
									if(child.tag == "Parts"){
										m_partsObject = selectObject.parent;
									}
								}
							}
							
							if(m_partsObject != null && m_partsObject.GetComponentInChildren<Parts>() != null){
								_DirectControl();
							}
						}
					}
					Debug.Log("touchSuccses");
					break;			
				//フリックの判別
				case TouchPhase.Ended:
					//終点座標
					endPos = new Vector2(tc.position.x, tc.position.y);
					
					swipeDistX = (new Vector3(endPos.x, 0,0) - new Vector3(startPos.x,0,0)).magnitude;
					swipeDistY = (new Vector3(0,endPos.y,0) - new Vector3(0,startPos.y,0)).magnitude;
					
					//Xベクトルが最小スワイプ距離を超えて移動していた状態でYベクトルとの長さを比べている			
					if(swipeDistX > swipeDistY && swipeDistX > minSwipeDistX){
						//スワイプの方向を取得
						SignValueX = Mathf.Sign (endPos.x - startPos.x);
					}else if(swipeDistY > minSwipeDistY){ 
						//スワイプの方向を取得
						SignValueY = Mathf.Sign (endPos.y - startPos.y);
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// 部品の情報から向きを調整する
	/// </summary>
	private void _DirectControl(){
        // Defaults are set before the flips below, so each call starts from Z=1 and X=-1 rather
        // than from the previous result.
        m_fZangle = 1;
        m_fXangle = -1;
        // Without a registered part the defaults stay and m_bPoleShift keeps its old value.
        if (m_partsObject == null)
        {
            return;
        }
		
		Transform moveObjectDirect = null;
		if(m_partsObject.name == "ModuleLeap"){
			// A "ModuleLeap" target takes its direction from the action parent joint of the
			// module's joint child part.
			moveObjectDirect = m_partsObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Module>().JointChildParts.GetComponent<Parts>().actionPartsParentJoint.transform;

		}else{
			moveObjectDirect = m_poleDecisionObject.GetComponentInChildren<Parts>().parentJoint;
		}
		
		// The joint's up axis is expressed in this object's local space; a y between -0.5 and 0.5
		// means the axis lies roughly sideways rather than up or down.
		if(-0.5f < transform.InverseTransformDirection(moveObjectDirect.up).y && transform.InverseTransformDirection(moveObjectDirect.up).y < 0.5f){
			//回転方向を正しく操作するための処理
			if(transform.InverseTransformDirection(moveObjectDirect.forward).z < 0){
				//軸の向いている方向で判定を変える
				if(transform.InverseTransformDirection(moveObjectDirect.forward).y > 0)
                {
                    m_fZangle = -1 * m_fZangle;
				}else{
                    m_fXangle = -1 * m_fXangle;
				}
				m_bPoleShift = false;
				Debug.Log("poulshift:  y1");
			}
			if(transform.InverseTransformDirection(moveObjectDirect.up).x < 0){
                m_fZangle = -1 * m_fZangle;
                m_fXangle = -1 * m_fXangle;
				Debug.Log("poulshift:  y2");
				m_bPoleShift = true;
			}
			if(transform.InverseTransformDirection(moveObjectDirect.forward).z > 0){
				Debug.Log("poulshift:  y3");
				m_bPoleShift = true;
			}
            // In this branch Z is always flipped once more at the end, after the conditional
            // flips.
            m_fZangle = -1 * m_fZangle;

		}else{
			//軸の向かってくる方向
			if(SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.transform.InverseTransformDirection(moveObjectDirect.forward).z < 0){
                m_fZangle = -1 * m_fZangle;
                m_fXangle = -1 * m_fXangle;
				Debug.Log("poulshift:  0");
			}
			if(transform.InverseTransformDirection(moveObjectDirect.up).y < 0){
                m_fZangle = -1 * m_fZangle;
                m_fXangle = -1 * m_fXangle;
				Debug.Log("poulshift:  01");
			}
			// Up or down axes always use the unshifted mapping: horizontal drag edits z.
			m_bPoleShift = false;
		}
		Debug.Log("ポールシフト:   "+m_bPoleShift +"   parentJoint.up   "+ moveObjectDirect.up+"   parentJoint.forward   "+ moveObjectDirect.forward);
	}

	//マウスの移動値かた各軸を動かす
	private void _MouseDirectXY (Transform moveObj){
		//チュートリアルならこのプロセス通さない
		if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) 
        {
			return ;
		}
		
		//ワールドで動作設定中ならreturn
		if (SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld) 
        {
			return ;
		}
		
		
		//マウスPositionの移動値を求める
		Vector3 local = mousePos - Input.mousePosition;
		
		if (moveObj == SingletonMonoBehaviour<CameraManager>.Instance.ModelingCameraCenter) {
			// Horizontal movement is mirrored for the camera pivot only.
			local = new Vector3(-local.x,local.y,local.z);
		}
		
		//マウスの移動値から最小移動でなかったら回転(一定回転量)
		if(Mathf.Abs(local.x) > Mathf.Abs(local.y) && Mathf.Abs(local.x) > minSwipeDistX) {
			if(moveObj == SingletonMonoBehaviour<CameraManager>.Instance.ModelingCameraCenter){
				// The pivot rotates about its own local axes (Rotate defaults to self space),
				// while the placed object rotates about world axes.
				moveObj.Rotate(new Vector3(0,local.x * OffsetSpeedX,0));
			}
			if(moveObj.gameObject == SingletonMonoBehaviour<CreateManager>.Instance.CreObj){
				moveObj.Rotate(Vector3.up * local.x * OffsetSpeedX,Space.World);
			}
			
		}else if(Mathf.Abs(local.y) > Mathf.Abs(local.x) && Mathf.Abs(local.y) > minSwipeDistY){
			if(moveObj == SingletonMonoBehaviour<CameraManager>.Instance.ModelingCameraCenter){
				moveObj.Rotate(new Vector3(local.y * OffsetSpeedY,0,0));
			}
			if(moveObj.gameObject == SingletonMonoBehaviour<CreateManager>.Instance.CreObj){
				moveObj.Rotate(Vector3.left * local.y * OffsetSpeedY,Space.World);
			}
		}
	}

	//マウスの移動値かた各軸を動かす(アクション部品セット用)
	private void _MouseDirectXYOfActionset(Transform moveObj){

		// Unlike _MouseDirectXY, both checks are combined; in the world-setting path this means no
		// rotation while the world is in action setting.
		if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial || SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld)
        {
			return ;
		}

		//マウスPositionの移動値を求める
		Vector3 local = mousePos - Input.mousePosition;
				
		//マウスの移動値から最小移動でなかったら回転(一定回転量)
		if(Mathf.Abs(local.x) > Mathf.Abs(local.y) && Mathf.Abs(local.x) > minSwipeDistX) {
			// Horizontal drag spins about world up and vertical drag about world left, whatever
			// the object's own orientation.
			moveObj.Rotate(Vector3.up * local.x * OffsetSpeedX,Space.World);			
		}else if(Mathf.Abs(local.y) > Mathf.Abs(local.x) && Mathf.Abs(local.y) > minSwipeDistY){
			moveObj.Rotate(Vector3.left * local.y * OffsetSpeedY,Space.World);
		}
	}

	//スライドバーに値が変更された時
	public void jointRotationContorllInSlider(int pole,float movef){
		if(SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts != null)
        {
			// The camera pivot is not adjusted by sliders.
			if(selectObject == SingletonMonoBehaviour<CameraManager>.Instance.ModelingCameraCenter.transform){
				return ;
			}
			
			Transform slideobj;
			
			// A module in the default create type tilts through its module's grandparent and yaws
			// through its parent; other parts tilt through Center's first child and yaw through
			// that child's first child.
			if(SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.tag == "Module" && SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == default(eCreateType))
            {
				m_slidePartsObject = SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.GetComponentInParent<Module>().transform.parent.parent;
				slideobj = SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.GetComponentInParent<Module>().transform.parent;
			}
			else
            {
				m_slidePartsObject = SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.transform.parent.FindChild("Center").GetChild(0);
				slideobj = SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.transform.parent.FindChild("Center").GetChild(0).GetChild(0);
			}
			
			// pole selects the axis: 0 is x tilt, 1 is yaw, 2 is z tilt; movef is the slider value
			// in degrees.
			switch (pole)
            {
                case 0:
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION)
                    {
						m_poleDecisionObject.GetComponent<Parts>().m_bLeapFixed = false;
					}
					
					// Setting x also forces the tilt target's y to 0.
					m_slidePartsObject.localEulerAngles = new Vector3(movef,0,m_slidePartsObject.localEulerAngles.z);
                    break;
                case 1:
                    Debug.Log("mover"+movef);				
					if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE)
                    {
						slideobj.localEulerAngles = new Vector3(0,movef,0);
					}				
					if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION){
						// In the action scene yaw is an offset from the part's startRotate; for
						// example, startRotate 90 with movef 15 gives 105.
						slideobj.localEulerAngles = new Vector3(0,SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.GetComponent<Parts>().startRotate + movef,0);
					}
                    break;
                case 2:
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION)
                    {
						m_poleDecisionObject.GetComponent<Parts>().m_bLeapFixed = false;
					}
					
					// Setting z also forces y to 0 while keeping the current x.
					m_slidePartsObject.localEulerAngles = new Vector3(m_slidePartsObject.localEulerAngles.x,0,movef);
                    break;
            }

			if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE){
				StartCoroutine(SingletonMonoBehaviour<CreateManager>.Instance.EditPartsRotationData(m_slidePartsObject));
				StartCoroutine(SingletonMonoBehaviour<CreateManager>.Instance.EditModuleRotationData(m_slidePartsObject,m_slidePartsObject.parent.parent.GetChild(0).gameObject));
			}
			if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION){
				SingletonMonoBehaviour<CreateManager>.Instance.EditModuleActionData(m_slidePartsObject);
			}	
			// SEtimer is not counted down on this path, so the sound plays only if the timer is
			// already at or below zero.
			if(SEtimer <= 0){
				SEtimer=6;
				AudioManager.Instance.PlaySE(eAUDIOSE.MODELING);
			}
		}
	}
	
	//回転度のリセット
	public void positionReset(){	
		// Clears the whole tilt target rotation, then zeroes only the yaw child's y angle, keeping
		// its x and z.
		SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.transform.parent.FindChild("Center").GetChild(0).localEulerAngles = Vector3.zero;
		Transform slideobj = SingletonMonoBehaviour<CreateManager>.Instance.m_SelectParts.transform.parent.FindChild("Center").GetChild(0).GetChild(0);
		
		slideobj.localEulerAngles = new Vector3(slideobj.localEulerAngles.x,0,slideobj.localEulerAngles.z);		
	}

	//スライドバーに値を登録
	public void ParameterUpdate(){
		// Update calls this every frame while a non-pivot selection and a pole object exist, so
		// the sliders track the current angles.
		if(m_poleDecisionObject != null)
        {
			Transform temp = null;
			// Modules in the default create type read yaw from the module's first child; other
			// parts read it under Center.
			if(m_poleDecisionObject.tag == "Module" && SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == default(eCreateType))
            {
				temp = m_poleDecisionObject;
				SingletonMonoBehaviour<SliderMaster>.Instance.reflectionVal(1, temp.GetChild(0).localEulerAngles.y);
			}
			else
            {
				temp = m_poleDecisionObject.parent.FindChild("Center").GetChild(0);
				if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE)
                {
					SingletonMonoBehaviour<SliderMaster>.Instance.reflectionVal(1, temp.GetChild(0).localEulerAngles.y);
				}
				if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION)
                {
					// The action scene reports the part's addRotateParameter instead of a
					// transform angle.
					SingletonMonoBehaviour<SliderMaster>.Instance.reflectionVal(1, m_poleDecisionObject.GetComponentInChildren<Parts>().addRotateParameter);
				}
			}
			
			// Tilt sliders 0 and 2 always mirror the tilt target's x and z angles.
			SingletonMonoBehaviour<SliderMaster>.Instance.reflectionVal(0, temp.localEulerAngles.x);
			SingletonMonoBehaviour<SliderMaster>.Instance.reflectionVal(2, temp.localEulerAngles.z);
			
			//モジュール部品の時
			if(SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MODULE)
            {
				// In module creation the pole object's energy value is also pushed to the
				// parameter display.
				SingletonMonoBehaviour<SliderMaster>.Instance.ReflectionValueParameter(ePartsParameter.Enagy, m_poleDecisionObject.GetComponent<Parts>().EnagyValue);
			}
		}
	}
}
