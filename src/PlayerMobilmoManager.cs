/*
 * Tracks the player's current Mobilmo (its component, root object and core object) and drives it
 * each frame in world, minigame, demo and world-map scenes. LeverChangeValue stores the four lever
 * inputs. PlaySetAnim turns them into a PlayModeNum on the modules bound to actions A, B, X and Y.
 * Update also caps runaway speed, pushes the body outward when the world ray check fails, and
 * handles double-taps on the player's parts. A double-tap rebuilds a broken Mobilmo or lifts it
 * upright. SetMobilmo or SetPlayerMobilmo must run before the per-frame logic does anything, and
 * Reset destroys the object and hands recovery to the scene-specific path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// プレイヤーのMobilmoを管理するクラス
/// </summary>
public class PlayerMobilmoManager : SingletonMonoBehaviour<PlayerMobilmoManager>{
	
	/// <summary>
	/// Set by SetMobilmo or SetPlayerMobilmo and cleared by Init; PlaySetAnim returns false while
	/// it is null.
	/// </summary>
	[HideInInspector] public Mobilmo playerMobilmo;
    
	//このPlayerが選択したMobilmoのインスタンス
    [HideInInspector] public GameObject m_MobilmoObj;

    public GameObject m_CoreObj;  //このMobilmoのコアのインスタンス

	/// <summary>
	/// Position restored by RespornSavePosition; seeded in Start from the ground height and
	/// refreshed by SaveWorldPosition inside Reset.
	/// </summary>
	[HideInInspector] public Vector3 m_vSavePos;
	/// <summary>
	/// Seconds left before another double-tap position reset is allowed; _PosReset sets it to 5 and
	/// Update counts it down in every scene.
	/// </summary>
	private float ResetPosCoolTime;
	/// <summary>
	/// Set by BreakParts or BreakModule; while true, a double-tap on the player's parts rebuilds
	/// instead of lifting, and BreakedTextObj is shown.
	/// </summary>
	[HideInInspector] public bool m_bIsMobilityBreak;
	
	private GameObject m_RecordingCreObj;
	private GameObject m_MyPageCreObj;
	
	private Transform[] corePastsChildTra;
	private float childDrillerPositionX;
	private float childDrillerPositionY;
	private float childDrillerPositionZ;
	private float childCenterRotationX;
	private float childCenterRotationY;
	private float childCenterRotationZ;
	private float childPartsPositionX;
	private float childPartsPositionY;
	private float childPartsPositionZ;
    private float childPartsRotationX;
    private float childPartsRotationY;
    private float childPartsRotationZ;
	private float childPartsScaleX;
	private float childPartsScaleY;
	private float childPartsScaleZ;
	private int parentPartsJointNo;
	private int childPartsJointNo;

	/// <summary>
	/// One value per lever, indices 0 to 3 standing for actions A, B, X and Y; written by
	/// LeverChangeValue and read by PlaySetAnim and PlayerAnimPlay.
	/// </summary>
	[HideInInspector] public float[] m_fLeverValue = new float[4];
	/// <summary>
	/// Cleared at the start of each PlaySetAnim call and set there when a lever beyond the
	/// threshold is handled.
	/// </summary>
	[HideInInspector] public bool m_bActionLever;

	public GameObject mobilityObject;

    public GameObject selectingcopyObj;

    private bool m_bPlayAnim;

    public UnityEngine.UI.Image[] ActionUI;

    public bool m_bTutorialLever;
    
	#region --フィールド(SerializeField)--
    [SerializeField]
    private GameObject recreatedModuleObj;
    #endregion
	[SerializeField]
	private UnityEngine.UI.Text MobilityNameText;
	[SerializeField]
	private UnityEngine.UI.Text MobilityReactionText;

	
    /// <summary>
    /// Objects destroyed, hidden or shown together by the three Nearmob methods below.
    /// </summary>
    List<GameObject> nearmobObjList  = new List<GameObject>();
	
    /// <summary>
    /// Dead-zone threshold: a lever whose magnitude is below 0.3 counts as neutral.
    /// </summary>
    private float m_fLeverPermission = 0.3f;

	public DemoWorld demoWold;

	public GameObject BreakedTextObj;

	// Use this for initialization
	void Start () {
        // Init does not touch m_vSavePos, so this seed survives the reset of every other
        // reference.
        m_vSavePos = TeleportManager.Instance.GroundHeightOf(0);
        Init();
    }
	
	// Update is called once per frame
	void Update () {
		// The per-frame Mobilmo logic runs only in these five scene types, while the cooldown
		// countdown below runs everywhere.
		if (SceneManager.Instance.m_SceneType == eSCENETYPE.WORLD
            ||SceneManager.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY
            || SceneManager.Instance.m_SceneType == eSCENETYPE.MINIGAME_Info
            || SceneManager.Instance.m_SceneType == eSCENETYPE.DEMOWORLD
			|| SceneManager.Instance.m_SceneType == eSCENETYPE.WORLDMAP)
		{
            if (m_MobilmoObj != null)
            {
                // Speed cap: above 100 units per second, 40% of the velocity is removed each
                // frame, e.g. 150 drops to 90 and then stops being damped.
                if (Vector3.Distance(Vector3.zero, m_MobilmoObj.GetComponent<Rigidbody>().velocity) > 100)
                {
                    m_MobilmoObj.GetComponent<Rigidbody>().velocity -= m_MobilmoObj.GetComponent<Rigidbody>().velocity * 0.4f;
                }
                
                    // Caches whether lever input drove an action this frame; IsPlayAction returns
                    // this value.
                    m_bPlayAnim = PlaySetAnim();
                // Outside the demo world, a failed world ray check pushes the Mobilmo 8 units
                // outward along the planet-centre direction, repeating each frame until the check
                // passes.
                if (!RayManager.Instance.IsMobilmoToWorldRay(m_MobilmoObj.transform.position) && SceneManager.Instance.m_SceneType != eSCENETYPE.DEMOWORLD)
                {
                    m_MobilmoObj.transform.position += (m_MobilmoObj.transform.position - WorldManager.Instance.m_Planet.position).normalized * 8;
                }

                //基地帰還
                if (SceneManager.Instance.m_SceneType == eSCENETYPE.DEMOWORLD && Vector3.Distance(Vector3.zero, m_MobilmoObj.transform.position) > 120f)
                {
                    Reset();
					m_bIsMobilityBreak = false;
                }

				_MobilmoTap();
            }
			// SetActive is called only when the shown state differs from the break flag.
			if (BreakedTextObj.activeSelf!= m_bIsMobilityBreak) {
				BreakedTextObj.SetActive(m_bIsMobilityBreak);
			}
		}
		
		if (ResetPosCoolTime > 0)
		{
			ResetPosCoolTime -= Time.deltaTime;
        }
    }

    #region モジュールのキャラクターへの登録、解除
    /// <summary>
    /// モジュールのキャラクターへの登録
    /// </summary>
    /// <param name="id"></param>
    public void ModuleAnimASet(int id)
    {
        // Binds the module at the same id in moduleList; Dictionary.Add throws on a duplicate key,
        // so an id can be bound once per action until it is removed.
        playerMobilmo.ActionA.Add(id, playerMobilmo.moduleList[id]);
    }
    public void ModuleAnimBSet(int id)
    {
        playerMobilmo.ActionB.Add(id, playerMobilmo.moduleList[id]);
    }
    public void ModuleAnimXSet(int id)
    {
        playerMobilmo.ActionX.Add(id, playerMobilmo.moduleList[id]);
    }
    public void ModuleAnimYSet(int id)
    {
        playerMobilmo.ActionY.Add(id, playerMobilmo.moduleList[id]);
    }

    /// <summary>
    /// モジュールのキャラクターからの解除
    /// </summary>
    /// <param name="id"></param>
    public void ModuleAnimARemove(int id)
    {
        // Unbinding an id that is not bound does nothing.
        if (playerMobilmo.ActionA.ContainsKey(id))
        {
            playerMobilmo.ActionA.Remove(id);
        }
    }
    public void ModuleAnimBRemove(int id)
    {
        if (playerMobilmo.ActionB.ContainsKey(id))
        {
            playerMobilmo.ActionB.Remove(id);
        }
    }
    public void ModuleAnimXRemove(int id)
    {
        if (playerMobilmo.ActionX.ContainsKey(id))
        {
            playerMobilmo.ActionX.Remove(id);
        }
    }
    public void ModuleAnimYRemove(int id)
    {
        if (playerMobilmo.ActionY.ContainsKey(id))
        {
            playerMobilmo.ActionY.Remove(id);
        }
    }
    #endregion

    #region MobilmoのPartsタップまわり
    //２回タップするとおきる処理
    void _MobilmoTap(){
        // The hit must pass four gates in order: a ray hit, the Parts layer, a double tap, and
        // ownership by the player's own Mobilmo. Then a broken Mobilmo is rebuilt; otherwise the
        // position reset runs only once the 5-second cooldown has expired.
        if (RayManager.Instance.GetRayTrans(CameraManager.Instance.MainCamera) != null)
        {
            Transform wantFindPalts = RayManager.Instance.GetRayTrans(CameraManager.Instance.MainCamera);
            if (wantFindPalts.gameObject.layer == LayerMask.NameToLayer("Parts"))
            {
                if (InputManager.Instance.DoubleTap())
                {
                    if (wantFindPalts.transform.GetComponentInParent<Mobilmo>() != null)
                    {
                        if (wantFindPalts.transform.GetComponentInParent<Mobilmo>() == PlayerMobilmoManager.Instance.playerMobilmo)
                        {
                            if (m_bIsMobilityBreak == true)
                            {
								ReCreating();
                            }
                            else
                            {
                                if (ResetPosCoolTime <= 0)
                                {
                                    _PosReset();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
	/// <summary>
	/// Acts only while broken: it switches AI mode off, then Reset destroys the Mobilmo and runs
	/// the scene's recovery path.
	/// </summary>
	public void ReCreating() {
		if (m_bIsMobilityBreak) {
			AIMode.Instance.AImodeOff();
			Reset();
			m_bIsMobilityBreak = false;
		}
	}

	/// <summary>
	/// Lifts the Mobilmo 5 units and aligns its up axis, using world up in the demo world and
	/// otherwise the planet-centre-to-core direction, which needs m_CoreObj to be set.
	/// </summary>
	void _PosReset()
    {
		Debug.Log(" その場復帰");
        Vector3 upVec = Vector3.up;
        ResetPosCoolTime = 5f;
        if (SceneManager.Instance.m_SceneType != eSCENETYPE.DEMOWORLD)
        {
            upVec = ((m_CoreObj.transform.position - WorldManager.Instance.m_Planet.transform.position).normalized);
        }
        m_MobilmoObj.transform.position += upVec * 5;
        m_MobilmoObj.transform.up = upVec;
    }
    #endregion

    #region Mobilmoの登録
    /// <summary>
    /// Clearing the references makes Update skip the Mobilmo logic until a Mobilmo is set; the new
    /// array zeroes all four levers, but the cooldown and save position are kept.
    /// </summary>
    public void Init()
    {
        m_MobilmoObj = null;
        m_CoreObj = null;
        playerMobilmo = null;
        m_bPlayAnim = false;
        m_fLeverValue = new float[4];
		m_bIsMobilityBreak = false;
    }
    /// <summary>
    /// Takes the core from mob.m_CoreObj, whereas SetPlayerMobilmo uses the first Parts component
    /// found in the children.
    /// </summary>
    public void SetMobilmo(Mobilmo mob)
    {
        playerMobilmo = mob;
        m_MobilmoObj = mob.gameObject;
        m_CoreObj = mob.m_CoreObj;
    }
    #endregion
   
    #region 操作コマンドをアニメーション信号へ変換
    /// <summary>
    /// Walks the levers in order A, B, X, Y. A lever in the dead zone sets its modules to 0. The
    /// first lever at or beyond +0.3 sets PlayModeNum to 1 on all its modules, or to -1 at or
    /// beyond -0.3, and returns true at once, so later levers keep last frame's mode. Example:
    /// levers {0, 0.5, -0.8, 0} set A modules to 0 and B modules to 1, then return; X and Y are
    /// left untouched.
    /// </summary>
    public bool PlaySetAnim()
    {
        if (playerMobilmo == null)
        {
            return false;
        }

        if(playerMobilmo.moduleList.Count == 0)
        {
            return false;
        }


        int i;
        int j;

		m_bActionLever = false;
        for (i = 0; i < m_fLeverValue.Length ; i++)
        {
            Dictionary<int, Module> ActionType = new Dictionary<int, Module>();
           if (i == 0) ActionType = playerMobilmo.ActionA;
            if (i == 1) ActionType = playerMobilmo.ActionB;
            if (i == 2) ActionType = playerMobilmo.ActionX;
            if (i == 3) ActionType = playerMobilmo.ActionY;
            // One-based lever number; the recording call receives it negated for a backward lever,
            // once per bound module while recording is running and the animation is ready.
            j = i + 1;
            if (m_fLeverValue[i] >= m_fLeverPermission)
            {
                foreach (var module in ActionType.Values)
                {
					m_bActionLever = true;
                    module.PlayModeNum = 1;
                    if (RecordingManager.Instance.isRecordingStart && PlayerMobilmoManager.Instance.playerMobilmo.GetAnimReady())
                    {
                        RecordingManager.Instance.OnPressAnimationButton(j);
                    }
                }
                return true;
            }
            else if (m_fLeverValue[i] <= -m_fLeverPermission)
            {
                m_bActionLever = true;
                foreach (var module in ActionType.Values)
                {
                    module.PlayModeNum = -1;
                    if (RecordingManager.Instance.isRecordingStart && PlayerMobilmoManager.Instance.playerMobilmo.GetAnimReady())
                    {
                        RecordingManager.Instance.OnPressAnimationButton(-j);
                    }
                }
                return true;
            }
            else if (Mathf.Abs(m_fLeverValue[i]) < m_fLeverPermission)
            {
                  foreach (var module in ActionType.Values)
                    {
                        module.PlayModeNum = 0;
                    }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Plays the first lever with any non-zero value, even one inside the dead zone; the motion
    /// number is its one-based index, and only one lever plays per call.
    /// </summary>
    public void PlayerAnimPlay()
    {
        for(int i=0;i< m_fLeverValue.Length;i++)
        {
            if(m_fLeverValue[i]!=0.0f)
            {
                playerMobilmo.m_sMotionNum = (i + 1);
                playerMobilmo.PlayModuleAnim();
                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Sound and tutorial steps fire only when a lever crosses out of the dead zone (previous
    /// magnitude at most 0.3, new one above it): 0.1 to 0.6 triggers them, 0.6 to 0.9 does not.
    /// LeverNum must be 0 to 3.
    /// </summary>
    public void LeverChangeValue(int LeverNum, float value)
	{
		if(Mathf.Abs(m_fLeverValue[LeverNum]) <= m_fLeverPermission && Mathf.Abs(value) > m_fLeverPermission){

			AudioManager.Instance.PlaySE (eAUDIOSE.CONTROLTAP);
			// Only lever index 2 advances the tutorial, and only once, because m_bTutorialLever is
			// cleared; the follow-up runs after a 2-second delay.
			if (LeverNum == 2) {
				if (TutorialManager.Instance.m_bIsTutorial) {
					if (m_bTutorialLever) {
						if (SceneManager.Instance.m_SceneType == eSCENETYPE.DEMOWORLD) {
							m_bTutorialLever = false;
							DOVirtual.DelayedCall (2, () => {
								TutorialManager.Instance.TalkPanelHide (false, false);
							});
						}
						if(SceneManager.Instance.m_SceneType == eSCENETYPE.WORLD) {
							m_bTutorialLever = false;
							DOVirtual.DelayedCall (2, () => {
								TutorialManager.Instance.FingerRectTran.gameObject.SetActive (false);
								TutorialManager.Instance.CircleSet (TutorialManager.Instance.RecButton, 0, 0.5f);
							});
						}
					}
				}
			}
		}
		// Stored after the comparison so that the check above sees the previous value.
		m_fLeverValue[LeverNum] = value;
    }

    /// <summary>
    /// The core is the first Parts component found by GetComponentInChildren, which also checks the
    /// root object itself.
    /// </summary>
    public void SetPlayerMobilmo(GameObject mobilmoObj)
    {
        playerMobilmo = mobilmoObj.GetComponent<Mobilmo>();
        m_MobilmoObj = mobilmoObj;
        m_CoreObj = mobilmoObj.GetComponentInChildren<Parts>().gameObject;
    }
	//げーむ基地にて、モジュール解放機能
	public void BreakModule()
    {
   		m_bIsMobilityBreak = true;
        if (playerMobilmo.m_bCoreNone == true)
        {
            AIMode.Instance.AImodeOff();
            Reset();
            m_bIsMobilityBreak = false;
        }
	}

    //DaisyIKにて、モジュール解放機能
    public void BreakModuleInActionSetting()
    {
        AIMode.Instance.AImodeOff();
        Reset();
        m_bIsMobilityBreak = false;
    }

    //WORLDにて、パーツ消滅機能
	public void BreakParts()
    {
        m_bIsMobilityBreak = true;
	}
    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so SaveWorldPosition can still read
    /// the object's position. Outside the demo world, recording is notified only when not in the
    /// tutorial; in the demo world the demo restarts instead. playerMobilmo and m_MobilmoObj are
    /// not cleared here.
    /// </summary>
    public void Reset()
    {
        m_CoreObj = null;
        Destroy(m_MobilmoObj);
        if (SceneManager.Instance.m_SceneType != eSCENETYPE.DEMOWORLD)
        {
            SaveWorldPosition();

            if (!TutorialManager.Instance.m_bIsTutorial)
            {
                RecordingManager.Instance.recMobDestroy();
            }
            MyPageManager.Instance.ReWoldPage();
        }
        else
        {
            demoWold.DemoStart();
        }
        m_bIsMobilityBreak = false;
    }
    //番組を復帰可能であることを保証する。
    public void SaveWorldPosition()
    {
        if(m_MobilmoObj != null)
            m_vSavePos = m_MobilmoObj.transform.position;
    }
    //番組復帰地点に対処するで操作者を再生成
    public void RespornSavePosition()
    {
        Vector3 upVec = Vector3.up;
        if (SceneManager.Instance.m_SceneType != eSCENETYPE.DEMOWORLD)
        {
            upVec = (m_vSavePos - WorldManager.Instance.m_Planet.position).normalized;
        }
        playerMobilmo.StopSpeed();
        m_MobilmoObj.transform.position = m_vSavePos;
        m_MobilmoObj.transform.up = upVec;
        m_MobilmoObj.transform.position += upVec * 5;

        LightManager.Instance.TeleportLight();
    }
    #region マイページ＆ワールドのMobilmo再生成
    //回収されたMobilmoはパーツ構成を変更しない
    public void ChangeWorldMobilmo(GameObject recObj,GameObject recCore)
    {
        Module[] allModules = recObj.GetComponentsInChildren<Module>();
        foreach(Module modu in allModules)
        {
            modu.transform.parent = recObj.transform;
        }

        Module[] modules = recObj.GetComponentsInChildren<Module>();
        foreach(Module modu in modules)
        {
            modu.ChangeWorldMobilmo();
        }

        Parts[] parts = recObj.GetComponentsInChildren<Parts>();
        foreach(Parts modu in parts)
        {
            modu.GetComponent<Rigidbody>().useGravity = true;
            if (modu.tag != "Module" && recCore != modu.gameObject)
            {
                modu.parentJoint.parent.parent.gameObject.AddComponent<FixedJoint>().connectedBody = modu.GetComponent<Rigidbody>();
                modu.transform.parent.parent = recObj.transform;
            }
        }

        // Every rigidbody becomes dynamic with gravity, mass 1, no angular drag, no interpolation
        // and continuous collision detection.
        Rigidbody[] allParts = recObj.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in allParts)
        {
            rb.isKinematic = false;
            rb.useGravity = true;
            rb.mass = 1;
            rb.angularDrag = 0f;
            rb.interpolation = RigidbodyInterpolation.None;
            rb.collisionDetectionMode = CollisionDetectionMode.Continuous;
        }
    }
    
    /// <summary>
    /// Destroys each object, then replaces the list with a new empty one.
    /// </summary>
    public void DestroyNearmobObject()
    {
        foreach (GameObject modu in nearmobObjList) {
            Destroy(modu);
        }
        nearmobObjList = new List<GameObject>();
    }
    
    /// <summary>
    /// Hiding and displaying only toggle the active state and keep the objects in the list.
    /// </summary>
    public void HideNearmobObject()
    {
        foreach (GameObject modu in nearmobObjList) {
            modu.SetActive(false);
        }
    }
    
    public void DisplayNearmobObject()
    {
        foreach (GameObject modu in nearmobObjList) {
            modu.SetActive(true);
        }
    }
    #endregion
    
    /// <summary>
    /// Returns the last PlaySetAnim result cached by Update.
    /// </summary>
    public bool IsPlayAction()
    {
        return m_bPlayAnim;
    }
}
