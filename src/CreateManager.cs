/*
 * Runs the editor in which a player builds a mobilmo or an action module from parts. SetCore roots
 * a model under a new parent object, ObjSelect places a picked part (CreObj) in the sub view, and
 * Update routes mouse input in the create scene through _MainClick, _SubClick and _DragConnect.
 * Those handlers choose a parent joint on the model and a child joint on the picked part. Once
 * both ends are set, Update calls _JointConnect for a plain part or _ModuleConnect for a part
 * inside a Module. Each connect builds a pivot hierarchy at the joint and records the placement in
 * the ApiMobilityManager or ApiModuleManager dictionaries, which the Edit... methods later
 * rewrite. jointLimit, OnSelectDelete and CheckMobilmoOfParts share LimitOverNum and FlashingTWDic
 * to track the part limit and the complete button, while the reset methods tear the model down and
 * OnModelingEnd moves on to the next scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Localization;
using DG.Tweening;

//************************************************
// 概要：新規モビルモ・アクション追加時の多様なソースコード
//************************************************
public class CreateManager : SingletonMonoBehaviour<CreateManager>
{
    /// <summary>
    /// Parent for the picked part. selectCopyCoreParts and both ObjSelect overloads put each new
    /// CreObj here at local position zero.
    /// </summary>
    public Transform m_PartsArea;
    /// <summary>
    /// Parent for the model root that SetCore creates and for the grid object made alongside it.
    /// </summary>
    public Transform m_CreateArea;
    public Transform m_MobilityArea;
    public GameObject GridPrefab;

    /// <summary>
    /// Sprite set on a joint while it is chosen as one end of a connection. NoSelectJoint is passed
    /// to ResetJoint to give joints their idle look again.
    /// </summary>
    public Sprite SelectJoint;
    public Sprite NoSelectJoint;

    /// <summary>
    /// Arrow drawn from a clicked joint to the cursor. _MainClick or _SubClick sets point 0 at the
    /// joint, _DragConnect moves point 1 with the cursor, and every mouse release hides the line
    /// again.
    /// </summary>
    public LineRenderer JointLine;

    /// <summary>
    /// Only element 1 is used in this class, by OnSelectDelete, to unregister a part that is being
    /// deleted.
    /// </summary>
    public PartsConfig[] PartsConfigs;

    public Text CrePartsScaleText;

    /// <summary>
    /// Filled by SetCore with the core's name split at '(', so element 0 holds the name without the
    /// "(Clone)" suffix that Instantiate adds.
    /// </summary>
    public string[] corePartsName;

    /// <summary>
    /// Assigned to the collider of each part that _JointConnect attaches to the model.
    /// </summary>
    public PhysicMaterial MobilityPhysicMaterial;

    /// <summary>
    /// Panel objects for the two create modes. Start reads MobilmoPanel and MobilimoPartsConect
    /// from Mobilmo and ModulePanel and ModulePartsConect from Module, and SelectCreateMode shows
    /// one panel while hiding the other.
    /// </summary>
    public GameObject Mobilmo;
    public GameObject Module;
    /// <summary>
    /// Warnings that jointLimit turns on when a count passes LimitPartsNum. OnSelectDelete turns
    /// them off once LimitOverNum is at zero or below, and both resets turn them off too.
    /// </summary>
    public GameObject MobilmoLimitErrorObj;
    public GameObject ModuleLimitErrorObj;

#region アクセサ達
    /// <summary>
    /// Root of the model being built, named "Mobilmo" or "Module". SetCore creates it and
    /// CreateReset, EditReset and SelectPartsReset destroy it.
    /// </summary>
    [HideInInspector]
    public GameObject m_ModelParent;
    /// <summary>
    /// Core part at the top of the model. The click handlers and MobilmoJointReset dereference it,
    /// so Update only runs the click handlers while it is set.
    /// </summary>
    [HideInInspector]
    public GameObject m_Core;
    /// <summary>
    /// Module component on the model root. It is assigned only when SetCore runs in MODULE mode,
    /// and SetActionIcon writes through it.
    /// </summary>
    [HideInInspector]
    public Module m_Module;
    /// <summary>
    /// Part picked in the sub view that is not yet attached. The connect methods set this to null,
    /// so that code which later destroys CreObj leaves the attached part in the model.
    /// </summary>
    [HideInInspector]
    public GameObject CreObj;
    [HideInInspector]
    public GameObject m_GridObj;
    /// <summary>
    /// Current selection. Color edits, rotate-speed edits and EditModuleActionData all read it.
    /// </summary>
    [SerializeField]
    public GameObject m_SelectParts;
    /// <summary>
    /// Mode switch between building a mobilmo and a module. Many branches read it, including
    /// SetCore, the connect methods, jointLimit and CanComplete.
    /// </summary>
    [HideInInspector]
    public eCreateType m_eCreateType;
    /// <summary>
    /// Running number for connected parts. It is loaded from PlayerPrefs "RollCnt" in Start and
    /// saved after each connection, so the "Parts"+rollCount record keys keep rising across
    /// sessions.
    /// </summary>
    [HideInInspector]
    public int rollCount;
    [HideInInspector]
    public int m_parentModNum;[HideInInspector]
    public MobilimoPartsConect MobilmoConect;
    [HideInInspector]
    public ModulePartsConect ModuleConect;
#endregion
#region メンバ変数宣言
    /// <summary>
    /// Start replaces both of these with the components found on the same GameObject.
    /// </summary>
    private RotationController m_RotateInput = new RotationController();          //回転関数
    private ColorManager m_ColorMgr = new ColorManager();                 //パーツ・ジョイント欄カラー関数

    private Transform m_ClickJoint;                         //選択したジョイント部分
    /// <summary>
    /// Model side of a pending connection, chosen with the modeling camera. m_sParentJointNum is
    /// its index into this part's m_PartsJointList.
    /// </summary>
    private Parts m_ParentParts;                                 //ジョイント選択した親
    private int m_sParentJointNum;
    /// <summary>
    /// Picked-part side of a pending connection, chosen with the sub camera. When this and
    /// m_ParentParts are both set, Update connects the two parts.
    /// </summary>
    public Parts m_ChildParts;
    private int m_sChildJointNum;
    /// <summary>
    /// Part-number counter stored as parentNo on each placed part. _JointConnect adds one per part
    /// and _ModuleConnect adds one for each part inside the module. Both resets set it back to 0,
    /// and OnModelingEnd only leaves module mode when it is above 0.
    /// </summary>
    public int m_sPartsNo;

    private MobilmoPanel m_MobilmoPanel;
    private ModulePanel m_ModulePanel;
    private SubCameraHandler m_SubCameraHandler;

    /// <summary>
    /// The module's m_moduleId parsed to an int for the saved record.
    /// </summary>
    private int m_createModuleId;   //生成しようとしているモジュールのid

    private int childPartsNo = 0;       //デバッグ　子どものパーツ管理番号
    
    /// <summary>
    /// Tutorial stage read by _ModuleConnect and ObjSelect. Stage 0 expects child joint 4 to parent
    /// joint 5 and stage 1 expects 5 to 4; each accepted connection flips the stage.
    /// </summary>
    private int m_sTutorialStep; //チュートリアルステップ

    /// <summary>
    /// Part limit, checked per branch hanging from the core in mobilmo mode and over the whole
    /// model in module mode, by jointLimit and OnSelectDelete.
    /// </summary>
    private static int LimitPartsNum = 8; //パーツ制限数
    /// <summary>
    /// Count of overflows. jointLimit raises it once per connection that leaves a count above the
    /// limit, and OnSelectDelete lowers it. While it is above 0, OnModelingEnd returns early and
    /// CheckMobilmoOfParts leaves the button state unchanged.
    /// </summary>
    private int LimitOverNum = 0; //パーツ制限数オーバー

    [SerializeField]
    public bool isEditing = false; // パーツ編集時はtrue

    /// <summary>
    /// Joint highlighted under the cursor during a drag. It is kept so the previous joint loses its
    /// highlight when the cursor moves to another one.
    /// </summary>
    private Transform DragSelectTran;   //ドラッグ中に選択しているジョイント
    /// <summary>
    /// Count of module connections. _ModuleConnect raises it and DeleteMobilityJsonData lowers it,
    /// but not below 0.
    /// </summary>
    public int modCnt;
    /// <summary>
    /// Parent module id written into each module record. It is the module's own number for a module
    /// on a plain part, or the enclosing module's number for a nested one.
    /// </summary>
    private int m_parentMoudleId;//２重モジュールあてに
    public int moduleCnt;

    /// <summary>
    /// Looping flash tweens keyed by the part they flash. FlashingAlpha adds entries and
    /// OnSelectDelete kills and removes them once a branch is back within the limit.
    /// </summary>
    private Dictionary<GameObject, Tween> FlashingTWDic = new Dictionary<GameObject, Tween>();
#endregion

    [SerializeField]
    private List<string> _keys = new List<string>();

    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent, so with no saved value the first
        // connected part gets rollId 1.
        rollCount = PlayerPrefs.GetInt("RollCnt");
        m_eCreateType = eCreateType.MOBILMO;
        m_RotateInput = GetComponent<RotationController>();
        m_ColorMgr = GetComponent<ColorManager>();
        m_MobilmoPanel = Mobilmo.GetComponent<MobilmoPanel>();
        m_ModulePanel = Module.GetComponent<ModulePanel>();
        // The CameraManager singleton must already exist when Start runs, because its object
        // supplies the SubCameraHandler.
        m_SubCameraHandler = CameraManager.Instance.GetComponent<SubCameraHandler>();
        MobilmoConect = Mobilmo.GetComponent<MobilimoPartsConect>();
        ModuleConect = Module.GetComponent<ModulePartsConect>();
        //コミュニティカメラスライダー非表示
        SliderMaster.Instance.SliderActive(false);
    }

    void Update()
    {
        // Only these three scenes act here; in any other scene this Update reads no input.
        switch(SceneManager.Instance.m_SceneType)
        {
            case eSCENETYPE.CREATE:     // 新規モビルモ画面
            case eSCENETYPE.ACTION:   // モビルモテスト画面
            case eSCENETYPE.NAME_NEW:     // モビルモ名前かぶっているか確認画面
                // Leaving CREATE for ACTION or NAME_NEW destroys any picked part that was never
                // attached.
                if(SceneManager.Instance.m_SceneType!=eSCENETYPE.CREATE)
                {
                    if(CreObj)
                    {
                        Destroy(CreObj);
                    }
                }
                if (SceneManager.Instance.m_SceneType == eSCENETYPE.CREATE)
                {
                    // m_Coreが存在する場合
                    if (m_Core != null)
                    { //　モビルモをクリック、パーツをクリック
                        _MainClick();

                        //サブカメラでクリック
                        _SubClick();

                        //選択でドラッグしながらコントロールする場合
                        _DragConnect();
                    }

                    // A pending pair is connected on the first frame both ends are set. A child
                    // part inside a Module takes the module path, which first clears every model
                    // joint highlight.
                    if(m_ParentParts!=null && m_ChildParts!=null)
                    {
                        if(m_ChildParts.GetComponentInParent<Module>()==null)
                        {
                            //ジョイントに接続できるか
                            _JointConnect();
                        }else{
                            MobilmoJointReset();
                            // モジュールコネクト
                            _ModuleConnect();
						}
					}
				}
				// In the test scene only main-view selection runs. Because _MainClick reads m_Core
				// when it hits a part, a core must still be set here.
				if(SceneManager.Instance.m_SceneType == eSCENETYPE.ACTION)
				{
					_MainClick();
				}
			break;
        }
    }

    //************************************************
    // 概要：パーツを選択し、クリックプリセットを重ねる
    // @param なし
    // @return なし
    //************************************************
    public void _SetSelectParts(GameObject obj)
    {
        Debug.Log(obj);
        // Passing null clears the selection. Both ColorManager calls run either way, so highlights
        // follow the new selection.
        m_SelectParts = obj;
        m_ColorMgr.BrightInit();
        m_ColorMgr.SelectSetInit();
    }

    //************************************************
    // 概要：mainカメラでマウス。
    // @param ray
    // @return なし
    //************************************************
    private void _MainClick()
    {
        // Acts once per left-button press and ignores presses that land over UI.
        if(Input.GetMouseButtonDown(0))
        {
            if(!UIManager.Instance.m_bUIPoint)
            {
                // GetRayTrans is called twice, once to test for a hit and once to read the
                // transform it returns.
                if(RayManager.Instance.GetRayTrans(CameraManager.Instance.ModelingCamera))
                {
                    Transform rayTran = RayManager.Instance.GetRayTrans(CameraManager.Instance.ModelingCamera);

                    if(rayTran.GetComponent<Parts>())
                    {   // パーツ
                        // Clicking the core makes ModelingCameraCenter the rotation target and
                        // hides and resets the slider.
                        if (rayTran == m_Core.transform)
                        {
                            m_RotateInput.selectObject = CameraManager.Instance.ModelingCameraCenter;
                            _SetSelectParts(m_Core);
                            //コアだった場合は、スライダー非表示
                            SliderMaster.Instance.SliderActive(false);
                            SliderMaster.Instance.SliderValueReset();
                        }
                        else
                        {
                            // For any other part, the rotation target is its parent, the ChildObj
                            // wrapper that also holds the part's Center/Leap/Roll chain.
                            m_RotateInput.selectObject = rayTran.parent;
                            //スライダー表示
                            SliderMaster.Instance.SliderActive(true);
                            SelectCheckEnagy(rayTran.GetComponent<Parts>());
                            _SetSelectParts(rayTran.gameObject);
                        }

                    }
                    else if(rayTran.GetComponent<Joint>())
                    {   // ジョイント
                        //ジョイント選択
                        m_ClickJoint = rayTran;
                        if (CreObj == null) 
                        {
                            // A joint's grandparent is its part, because a part keeps its joints
                            // under a "Joint" child (see SetCore). One more parent up is that
                            // part's wrapper.
                            if (rayTran.parent.parent == m_Core.transform) 
                            {
                                m_RotateInput.selectObject = CameraManager.Instance.ModelingCameraCenter;
                                _SetSelectParts(m_Core);
                                //コアだった場合は、スライダー非表示
                                SliderMaster.Instance.SliderActive(false);
                                SliderMaster.Instance.SliderValueReset();
                            }
                            else 
                            {
                                m_RotateInput.selectObject = rayTran.parent.parent.parent;
                                //スライダー表示
                                SliderMaster.Instance.SliderActive(true);
                                SelectCheckEnagy(rayTran.parent.parent.GetComponent<Parts>());
                                _SetSelectParts(rayTran.parent.parent.gameObject);
                            }
                        }

                        // With a picked part waiting, a model joint becomes the parent end only
                        // when the cursor is right of the sub camera's pixel width minus 50. For
                        // example, with a width of 400, only x above 350 counts.
                        if (CreObj != null)
                        {
                            if (Input.mousePosition.x > CameraManager.Instance.SubCamera.pixelWidth - 50)
                            {
                                Joint joint = rayTran.GetComponent<Joint>();
                                Parts partsObj = joint.m_ParentPartsObj.GetComponent<Parts>();
                                // A joint that is already connected is not taken as the parent
                                // end, though the arrow still starts from it.
                                if (!(joint.m_bIsConnect))
                                {
                                    m_ParentParts = partsObj;
                                    m_sParentJointNum = joint.JointNum;
                                    // Clears highlights on every model joint before the new joint
                                    // is marked.
                                    MobilmoJointReset();
                                    joint.SetJointSelect(SelectJoint);
                                    joint.m_bIsSelect = true;
                                }
                                //矢印用
                                Vector3 joi = CameraManager.Instance.ModelingCamera.WorldToScreenPoint(joint.transform.position);
                                Vector3 JointPos = CameraManager.Instance.MobilityCamera.ScreenToWorldPoint(joi);
                                JointPos.z = 0.3f;
                                JointLine.enabled = true;
                                JointLine.SetPosition(0, JointPos);
                                CameraManager.Instance.MobilityCamera.depth = 4;
                            }
                        }
                    }
                }
                else
                {
                    // Clicking empty model space clears the selection, hides and resets the
                    // slider, and rotates around ModelingCameraCenter again.
                    if (!UIManager.Instance.m_bUIPoint)
                    {
                        m_RotateInput.selectObject = CameraManager.Instance.ModelingCameraCenter;
                        _SetSelectParts(null);
                        //スライダー非表示
                        SliderMaster.Instance.SliderActive(false);
                        SliderMaster.Instance.SliderValueReset();
                    }
                }
            }
        }
    }

	//************************************************
    // 概要：subCameraでマウス。
    //      自分が生成したパーツならば対応
    // @param ray
    // @return なし
    //************************************************
    private void _SubClick()
    {
        //最大縮小時に選ぶと警告が出て大きくなるので、大きくなっている間は選択処理が動かないようにする
        DoubleTapPartsScaling scaling = GetComponent<DoubleTapPartsScaling>();
        // While DoubleTapPartsScaling's punch animation is running, picks are ignored. The same
        // guard opens _DragConnect, _JointConnect and _ModuleConnect.
        if(scaling.IsPunchMoving)
        {
            return;
        }

        // Requires a picked part, because the joints in the sub view belong to CreObj.
        if (Input.GetMouseButtonDown(0) && !UIManager.Instance.m_bUIPoint && CreObj != null)
        {
            if (CameraManager.Instance.SubCameraRayReady ()) 
            {
                if (RayManager.Instance.GetRayTrans(CameraManager.Instance.SubCamera))
                {
                    Transform rayTran = RayManager.Instance.GetRayTrans(CameraManager.Instance.SubCamera);
                    
                    // Clicking the picked part's body only makes it the rotation target.
                    if(rayTran.GetComponent<Parts>())
                    {   // パーツ
                        m_RotateInput.selectObject = CreObj.transform;
                    }
                    else if(rayTran.GetComponent<Joint>())
                    {   // ジョイント
                        Joint joint = rayTran.GetComponent<Joint>();
                        Parts partsObj = joint.m_ParentPartsObj.GetComponent<Parts>();

                        // Only one child joint is kept. The previous child part's joints are reset
                        // before the new joint is marked.
                        if (m_ChildParts != null)
                        {
                            m_ChildParts.ResetJoint(NoSelectJoint);
                        }
                        m_ChildParts = partsObj;
                        m_sChildJointNum = joint.JointNum;
                        joint.SetJointSelect(SelectJoint);
                        joint.m_bIsSelect = true;
                        //矢印用
                        Vector3 joi = CameraManager.Instance.SubCamera.WorldToScreenPoint(joint.transform.position);
                        Vector3 JointPos = CameraManager.Instance.MobilityCamera.ScreenToWorldPoint(joi);
                        JointPos.z = 0.3f;
                        JointLine.enabled = true;
                        JointLine.SetPosition(0, JointPos);
                        CameraManager.Instance.MobilityCamera.depth = 4;
                    }
                }
                else
                {
                    // A miss clears the selection only left of the 50-pixel margin, so a press in
                    // the main view area does not clear it.
                    if(Input.mousePosition.x < CameraManager.Instance.SubCamera.pixelWidth - 50)
                    {
                        m_RotateInput.selectObject = CreObj.transform;
                        _SetSelectParts(null);
                    }
                }
            }
        }
    }

	//************************************************
    // 概要：main->subカメラへドラッグで操作
    // @param なし
    // @return なし
    //************************************************
    private void _DragConnect()
    {
        //最大縮小時に選ぶと警告が出て大きくなるので、大きくなっている間は選択処理が動かないようにする
        DoubleTapPartsScaling scaling = GetComponent<DoubleTapPartsScaling>();
        if(scaling.IsPunchMoving)
        {
            return;
        }

        //ドラッグ操作
        if (Input.GetMouseButton(0) && CameraManager.Instance.SubCameraRayReady ()) 
        {
            //矢印ドラッグ
            Ray ray1 = CameraManager.Instance.MobilityCamera.ScreenPointToRay(Input.mousePosition);
            // The arrow end is the cursor ray point at a distance of minus the camera's local z.
            // For example, a local z of -10 gives the point 10 units along the ray.
            Vector3 pos = ray1.GetPoint(-CameraManager.Instance.MobilityCamera.transform.localPosition.z);
            JointLine.SetPosition(1, pos);
            //射撃でジョイント取得
            if(m_ChildParts)
            {
                // With a child end chosen, the joint under the cursor in the model view gets a
                // hover highlight. Only the highlight changes here; the parent end is set on
                // release.
                if(RayManager.Instance.GetRayTrans(CameraManager.Instance.ModelingCamera))
                {
                    Transform rayTran = RayManager.Instance.GetRayTrans(CameraManager.Instance.ModelingCamera);
                    if(rayTran.GetComponent<Joint>())
                    {
                        // ジョイント
                        if(DragSelectTran!=null)
                        {
                            if(DragSelectTran!=rayTran)
                            {
                                DragSelectTran.GetComponent<Joint>().SetJointSelect(NoSelectJoint);
                            }
                        }
                        DragSelectTran = rayTran;
                        rayTran.GetComponent<Joint>().SetJointSelect(SelectJoint);
                    }
                }
                else
                {
                    // Moving off every joint removes the hover highlight but keeps DragSelectTran,
                    // so it is cleared the next time a joint is hovered.
                    if (DragSelectTran != null)
                    {
                        DragSelectTran.GetComponent<Joint>().SetJointSelect(NoSelectJoint);
                    }
                }
            }

            // Mirror case: with a parent end chosen, hovered joints in the sub view are
            // highlighted.
            if(m_ParentParts)
            {
                if(RayManager.Instance.GetRayTrans(CameraManager.Instance.SubCamera))
                {
                    Transform rayTran = RayManager.Instance.GetRayTrans(CameraManager.Instance.SubCamera);
                    if(rayTran.GetComponent<Joint>())
                    {
                        // ジョイント
                        if(DragSelectTran!=null)
                        {
                            if(DragSelectTran!=rayTran)
                            {
                                DragSelectTran.GetComponent<Joint>().SetJointSelect(NoSelectJoint);
                            }
                        }
                        DragSelectTran = rayTran;
                        rayTran.GetComponent<Joint>().SetJointSelect(SelectJoint);
                    }
                }
                else
                {
                    if (DragSelectTran != null)
                    {
                        DragSelectTran.GetComponent<Joint>().SetJointSelect(NoSelectJoint);
                    }
                }
            }
        }
        // On release, a model-view joint right of the margin becomes the parent end, and otherwise
        // a sub-view joint becomes the child end. Releasing over a non-joint in the model view, or
        // over nothing in the sub view, drops both ends through SelectJointReset.
        if(Input.GetMouseButtonUp(0))
        {
            if (CreObj != null)
            {
                if(RayManager.Instance.GetRayTrans(CameraManager.Instance.ModelingCamera)
                    && Input.mousePosition.x > CameraManager.Instance.SubCamera.pixelWidth - 50)
                {
                    Transform rayTran = RayManager.Instance.GetRayTrans(CameraManager.Instance.ModelingCamera);
                    if(rayTran.GetComponent<Joint>())
                    {   // ジョイント
                        Joint joint = rayTran.GetComponent<Joint>();
                        Parts partsObj = joint.m_ParentPartsObj.GetComponent<Parts>();
                        if (m_ParentParts != null)
                        {
                            m_ParentParts.ResetJoint(NoSelectJoint);
                        }
                        joint.SetJointSelect(SelectJoint);
                        m_ParentParts = partsObj;
                        m_sParentJointNum = joint.JointNum;
                        joint.m_bIsSelect = true;
                    }
                    else
                    {
                        SelectJointReset();
                    }
                }else
                {
                    if(CameraManager.Instance.SubCameraRayReady())
                    {
                        if(RayManager.Instance.GetRayTrans(CameraManager.Instance.SubCamera))
                        {
                            Transform rayTran = RayManager.Instance.GetRayTrans(CameraManager.Instance.SubCamera);
                            if(rayTran.GetComponent<Joint>())
                            {   // ジョイント
                                Joint joint = rayTran.GetComponent<Joint>();
                                Parts partsObj = joint.m_ParentPartsObj.GetComponent<Parts>();
                                if (m_ChildParts != null)
                                {
                                    m_ChildParts.ResetJoint(NoSelectJoint);
                                }
                                joint.SetJointSelect(SelectJoint);
                                m_ChildParts = partsObj;
                                m_sChildJointNum = joint.JointNum;
                                joint.m_bIsSelect = true;
                            }
                        }
                        else
                        {
                            SelectJointReset();
                        }
                    }
                }
            }

            // Runs on every release, even with no picked part. It hides the arrow and returns the
            // overlay camera to depth 0.
            JointLine.enabled = false;
            CameraManager.Instance.MobilityCamera.depth = 0;
        }
    }

    /// <summary>
    /// Drops both ends of a pending connection. It clears m_bIsSelect on each stored joint index,
    /// restores idle sprites and zeroes the indices; with no current selection it also resets
    /// brightness.
    /// </summary>
    public void SelectJointReset()
    {
        if (m_SelectParts == null)
        {
            m_ColorMgr.BrightInit();
        }
        if (m_ParentParts != null)
        {
            m_ParentParts.m_PartsJointList[m_sParentJointNum].m_bIsSelect = false;
            MobilmoJointReset();
        }
        if (m_ChildParts != null)
        {
            m_ChildParts.m_PartsJointList[m_sChildJointNum].m_bIsSelect = false;
            m_ChildParts.ResetJoint(NoSelectJoint);
        }
        m_ParentParts = null;
        m_sParentJointNum = 0;
        m_ChildParts = null;
        m_sChildJointNum = 0;
    }

    /// <summary>
    /// Forgets the selection and the core, then destroys the model root if one exists.
    /// </summary>
    public void SelectPartsReset()
    {
        _SetSelectParts(null);
        m_Core = null;
        if (m_ModelParent != null)
        {
            Destroy(m_ModelParent);
        }
        m_ModelParent = null;
    }

	//************************************************
    // 概要：2つのジョイントを接続する
    // @param なし
    // @return なし
    //************************************************
    private void _JointConnect()
    {
        //最大縮小時に選ぶと警告が出て大きくなるので、大きくなっている間は選択処理が動かないようにする
        DoubleTapPartsScaling scaling = GetComponent<DoubleTapPartsScaling>();
        if(scaling.IsPunchMoving)
        {
            return;
        }

        // Requires m_ParentParts, m_ChildParts and valid joint indices from the click handlers.
        // CreObj is cleared because the picked part now belongs to the model and must survive code
        // that destroys CreObj.
        AudioManager.Instance.PlaySE(eAUDIOSE.JOINT);
        CreObj = null;
        m_SelectParts = m_ChildParts.gameObject;
        m_ColorMgr.BrightInit();

        // Joints are looked up by index, so each index must be valid for that part's
        // m_PartsJointList.
        Joint childJoint = m_ChildParts.m_PartsJointList[m_sChildJointNum];
        Joint parentJoint = m_ParentParts.m_PartsJointList[m_sParentJointNum];
        if(m_ChildParts.GetComponent<Parts>().EnagyParticle!=null)
        {
            m_ChildParts.GetComponent<Parts>().EnagyParticle.Stop();
        }
        // 親を更新する
        string childName = "ChildObj";
        // Each connection takes the next part number. With m_sPartsNo at 2, the wrapper is named
        // "ChildObj3" and the part's parentNo becomes 3.
        m_sPartsNo++;
        childName = "ChildObj" + m_sPartsNo.ToString();
        GameObject childObj = new GameObject(childName);
        // The wrapper goes under the parent part's "Child" transform. This gives the layout
        // parentPart/Child/ChildObjN/{part, Center}, which EditPartsColorData and the rotation
        // editors rely on.
        childObj.transform.parent = m_ParentParts.transform.FindChild("Child");
        childObj.transform.localEulerAngles = Vector3.zero;
        childObj.transform.localPosition = Vector3.zero;
        if(m_eCreateType==eCreateType.MODULE)
        {
            childObj.tag = "Module";
        }

        // The part's rotation is reset to identity, then given the rotation that turns the child
        // joint's up onto the opposite of the parent joint's up, so the two joints face each
        // other. Starting from zero, adding those Euler angles equals applying that rotation.
        m_ChildParts.transform.parent = childObj.transform;
        m_ChildParts.transform.eulerAngles = Vector3.zero;
        m_ChildParts.transform.eulerAngles += Quaternion.FromToRotation(childJoint.transform.up, -parentJoint.transform.up).eulerAngles;
        m_ChildParts.transform.localPosition = Vector3.zero;
        // After rotating, the part is moved in world space by the gap between the joints, so the
        // child joint lands on the parent joint.
        m_ChildParts.transform.Translate(parentJoint.transform.position - childJoint.transform.position, Space.World);
        m_ChildParts.ChildObj = childObj;
        m_ChildParts.GetComponent<Collider>().material = MobilityPhysicMaterial;

        if(m_eCreateType==eCreateType.MODULE)
        {
            m_ChildParts.tag="Module";
            m_ChildParts.transform.FindChild("Child").tag="Module";
        }
        // 回転親を生成
        GameObject centerObj = new GameObject("Center");
        // Center, Leap and Roll nest in that order inside the wrapper at the joint point. Center's
        // up follows the parent joint, Leap and Roll start at zero local rotation, and the physics
        // joints below chain them together and then to the part.
        centerObj.transform.parent = childObj.transform;        // 親の子に
        centerObj.transform.position = childJoint.transform.position;
        centerObj.transform.up = parentJoint.transform.up;

        // 首親
        GameObject leapObj = new GameObject("Leap");
        leapObj.transform.parent = centerObj.transform;        // centerの子に
        leapObj.transform.position = childJoint.transform.position;
        leapObj.transform.localEulerAngles = Vector3.zero;
        // 回転土台
        GameObject rollObj = new GameObject("Roll");
        rollObj.transform.parent = leapObj.transform;        // leapの子に
        rollObj.transform.localPosition = Vector3.zero;
        //回転土台の初期化
        rollObj.transform.localEulerAngles = Vector3.zero;

        // Stored so later code can find which model joint holds this part and which of its own
        // joints was used.
        m_ChildParts.parentJoint = parentJoint.transform;       // つなげた本体の親ジョイントをメンバ変数的な感じで格納
        m_ChildParts.m_sParentConectJointNum = childJoint.JointNum;

        // ジョイントリセット
        m_ChildParts.ResetJoint(NoSelectJoint);
        MobilmoJointReset();

        // Runs before physics is added. It may count the branch over LimitPartsNum, and the
        // connection still goes ahead either way.
        jointLimit (m_ChildParts.transform);

        // The three pivot bodies are kinematic with gravity off. The part's own body is not set
        // kinematic, and it also has gravity off.
        Rigidbody centerRigid = centerObj.AddComponent<Rigidbody>();
        centerRigid.isKinematic = true;
        centerRigid.useGravity = false;
        centerRigid.interpolation = RigidbodyInterpolation.Interpolate;

        Rigidbody leapRigid = leapObj.AddComponent<Rigidbody>();
        leapRigid.isKinematic = true;
        leapRigid.useGravity = false;
        leapRigid.interpolation = RigidbodyInterpolation.Interpolate;

        Rigidbody rollRigid = rollObj.AddComponent<Rigidbody>();
        rollRigid.isKinematic = true;
        rollRigid.useGravity = false;
        rollRigid.interpolation = RigidbodyInterpolation.Interpolate;

        Rigidbody partsRigid = m_ChildParts.gameObject.AddComponent<Rigidbody>();
        partsRigid.useGravity = false;
        partsRigid.collisionDetectionMode = CollisionDetectionMode.Continuous;
        partsRigid.interpolation = RigidbodyInterpolation.Interpolate;

        // Center to Leap has all linear motion locked. _AnchorSetting places the anchor at Leap
        // after the next physics step.
        ConfigurableJoint linkJoint1 = centerObj.AddComponent<ConfigurableJoint>();
        linkJoint1.connectedBody = leapRigid;
        linkJoint1.xMotion = ConfigurableJointMotion.Locked;
        linkJoint1.yMotion = ConfigurableJointMotion.Locked;
        linkJoint1.zMotion = ConfigurableJointMotion.Locked;
        StartCoroutine(_AnchorSetting(linkJoint1, leapObj.transform.position));

        // Leap to Roll has linear motion and angular X and Z limited. Angular Y stays at
        // ConfigurableJoint's default, Free.
        ConfigurableJoint linkJoint2 = leapObj.AddComponent<ConfigurableJoint>();
        linkJoint2.connectedBody = rollRigid;
        linkJoint2.xMotion = ConfigurableJointMotion.Limited;
        linkJoint2.yMotion = ConfigurableJointMotion.Limited;
        linkJoint2.zMotion = ConfigurableJointMotion.Limited;
        linkJoint2.angularXMotion = ConfigurableJointMotion.Limited;
        linkJoint2.angularZMotion = ConfigurableJointMotion.Limited;
        StartCoroutine(_AnchorSetting(linkJoint2, rollObj.transform.position));

        // Roll holds the part through a FixedJoint that breaks at a force or torque of 40000.
        FixedJoint connectJoint = rollObj.AddComponent<FixedJoint>();
        connectJoint.connectedBody = partsRigid;
        connectJoint.breakForce = 40000;
        connectJoint.breakTorque = 40000;

        // The part and every transform under it move to the "Parts" layer.
        Transform[] allChildren = m_ChildParts.transform.GetComponentsInChildren<Transform>();
        m_ChildParts.gameObject.layer = LayerMask.NameToLayer("Parts");
        foreach (var child in allChildren)
        {       // パーツ構成オブジェクトのレイヤーを「Parts」にする。
            child.gameObject.layer = LayerMask.NameToLayer("Parts");
        }

        // The local position is rounded to three decimals for the record. For example, 0.12349
        // becomes 123.49, rounds to 123 and gives 0.123; Mathf.Round sends an exact .5 to the even
        // integer.
        Vector3 position = m_ChildParts.transform.localPosition;

        position.x = Mathf.Round(m_ChildParts.transform.localPosition.x * 1000) / 1000;
        position.y = Mathf.Round(m_ChildParts.transform.localPosition.y * 1000) / 1000;
        position.z = Mathf.Round(m_ChildParts.transform.localPosition.z * 1000) / 1000;

        childPartsNo += 1;
        // rollCount advances and is saved at once. Going from 41, the part gets rollId 42 and
        // PartsName "Parts42", which becomes its record key.
        rollCount += 1;
        m_ChildParts.GetComponent<Parts>().rollId = rollCount;
        PlayerPrefs.SetInt("RollCnt", rollCount);

        int partsColorId = m_ChildParts.transform.GetComponent<Parts>().ColorId;
        // 置いたパーツの名前を格納する処理
        string[] tagName = m_ChildParts.transform.GetComponent<Parts>().name.Split('(');
        m_ChildParts.transform.GetComponent<Parts>().PartsName = "Parts" + rollCount;
        m_ChildParts.transform.GetComponent<Parts>().parentNo = m_sPartsNo;
        // The record's parent reference is "Child" when the parent is the core (parentNo 0), or
        // "Child"+n otherwise; a parentNo of 3 gives "Child3".
        int parentNum = m_ParentParts.parentNo;     // 子モデルの親パーツ番号を1格納
        string parentsName;
        if (parentNum == 0)
        {
            parentsName = "Child";
        }
        else
        {
            parentsName = "Child" + parentNum;
        }

        // The bool is stored in the record as 1 or 0.
        int leapFix;
        if (m_ChildParts.transform.GetComponent<Parts>().m_bLeapFixed)
        {
            leapFix = 1;
        }
        else
        {
            leapFix = 0;
        }

        Debug.Log("fixed:" + m_ChildParts.transform.GetComponent<Parts>().m_bLeapFixed);
        Debug.LogError("Leep" + leapObj.transform.localEulerAngles);
        // Module mode writes the record to ApiModuleManager.newModuleChildPartsDic and to the
        // part's m_SaveModuleChildPartsData. Dictionary.Add throws if that PartsName key is
        // already present.
        if (m_eCreateType == eCreateType.MODULE)
        {
            m_ChildParts.SetRotate();
            StartCoroutine(CheckMobilmoOfParts());
            //モジュール生成時にパーツの情報を格納する
            ApiModuleManager.Instance.newModuleChildPartsDic.Add(m_ChildParts.transform.GetComponent<Parts>().PartsName, new ApiModuleManager.GetModuleChildPartsList(
                tagName[0],
                partsColorId,
                m_sChildJointNum,
                m_sPartsNo,
                parentsName,
                m_sParentJointNum,
                rollCount,
                childObj.transform.localPosition.x,
                childObj.transform.localPosition.y,
                childObj.transform.localPosition.z,
                position.x,
                position.y,
                position.z,
                m_ChildParts.transform.localEulerAngles.x,
                m_ChildParts.transform.localEulerAngles.y,
                m_ChildParts.transform.localEulerAngles.z,
                m_ChildParts.transform.localScale.x,
                m_ChildParts.transform.localScale.y,
                m_ChildParts.transform.localScale.z,
                leapObj.transform.localEulerAngles.x,
                leapObj.transform.localEulerAngles.y,
                leapObj.transform.localEulerAngles.z,
                leapFix
                ));
            Debug.LogError("########" + m_sPartsNo);
            m_ChildParts.transform.GetComponent<Parts>().m_SaveModuleChildPartsData = new Parts.SaveModuleChildPartsData(
                tagName[0],
                partsColorId,
                m_sChildJointNum,
                m_sPartsNo,
                parentsName,
                m_sParentJointNum,
                rollCount,
                childObj.transform.localPosition.x,
                childObj.transform.localPosition.y,
                childObj.transform.localPosition.z,
                position.x,
                position.y,
                position.z,
                m_ChildParts.transform.localEulerAngles.x,
                m_ChildParts.transform.localEulerAngles.y,
                m_ChildParts.transform.localEulerAngles.z,
                m_ChildParts.transform.localScale.x,
                m_ChildParts.transform.localScale.y,
                m_ChildParts.transform.localScale.z,
                leapObj.transform.localEulerAngles.x,
                leapObj.transform.localEulerAngles.y,
                leapObj.transform.localEulerAngles.z,
                leapFix
                );

            foreach(KeyValuePair<string,ApiModuleManager.GetModuleChildPartsList> de in ApiModuleManager.Instance.newModuleChildPartsDic)
            {
                Debug.LogError(de.Value.childPartsId);
            }
        }

        // Mobilmo mode stores type "Parts" and module id 0, then the Roll angles, position,
        // rotation, scale and Leap angles, with zeros in every module-only field. The same values
        // go on the part and into newMobilityPartsList under PartsName, where Dictionary.Add
        // throws on a duplicate key.
        if (m_eCreateType == eCreateType.MOBILMO)
        {
            StartCoroutine(CheckMobilmoOfParts());
            Debug.LogError("＝＝＝＝モビルモ画面＝＝＝＝＝＝＝" + rollCount);
            m_ChildParts.transform.GetComponent<Parts>().m_SaveMobilityJsonData = new Parts.SaveMobilityJsonData(
                "Parts",
                0,
                tagName[0],
                tagName[0],
                partsColorId,
                m_sChildJointNum,
                m_sPartsNo.ToString(),
                parentsName,
                m_sParentJointNum,
                rollCount,
                rollObj.transform.localEulerAngles.x,
                rollObj.transform.localEulerAngles.y,
                rollObj.transform.localEulerAngles.z,
                position.x,
                position.y,
                position.z,
                m_ChildParts.transform.localEulerAngles.x,
                m_ChildParts.transform.localEulerAngles.y,
                m_ChildParts.transform.localEulerAngles.z,
                m_ChildParts.transform.localScale.x,
                m_ChildParts.transform.localScale.y,
                m_ChildParts.transform.localScale.z,
                leapObj.transform.localEulerAngles.x,
                leapObj.transform.localEulerAngles.y,
                leapObj.transform.localEulerAngles.z,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0
                );
            ApiMobilityManager.Instance.newMobilityPartsList.Add(m_ChildParts.transform.GetComponent<Parts>().PartsName,
                new ApiMobilityManager.GetChildPartsList(
                "Parts",
                0,
                tagName[0],
                tagName[0],
                partsColorId,
                m_sChildJointNum,
                m_sPartsNo.ToString(),
                parentsName,
                m_sParentJointNum,
                rollCount,
                rollObj.transform.localEulerAngles.x,
                rollObj.transform.localEulerAngles.y,
                rollObj.transform.localEulerAngles.z,
                position.x,
                position.y,
                position.z,
                m_ChildParts.transform.localEulerAngles.x,
                m_ChildParts.transform.localEulerAngles.y,
                m_ChildParts.transform.localEulerAngles.z,
                m_ChildParts.transform.localScale.x,
                m_ChildParts.transform.localScale.y,
                m_ChildParts.transform.localScale.z,
                leapObj.transform.localEulerAngles.x,
                leapObj.transform.localEulerAngles.y,
                leapObj.transform.localEulerAngles.z,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0.0f,
                0
                )
            );
            foreach(KeyValuePair<string,ApiMobilityManager.GetChildPartsList> de in ApiMobilityManager.Instance.newMobilityPartsList)
            {
                Debug.LogError(de.Value.childPartsId);
            }
        }

        // Both joints and both parts are marked connected; a connected joint is not taken as a
        // parent end by _MainClick.
        childJoint.m_bIsConnect = true;
        parentJoint.m_bIsConnect = true;
        m_ParentParts.m_bIsConnect = true;
        m_ChildParts.m_bIsConnect = true;

        // Clearing both ends stops Update from connecting the same pair again on the next frame.
        m_ParentParts = null;
        m_ChildParts = null;

        CameraManager.Instance.ShowPartsViewPanel(false);
    }

    /// <summary>
    /// Attaches a whole Module, the loaded action part holding m_ChildParts, to a model joint. It
    /// builds ModuleCenter/ModuleLeap/ModuleRoll at the joint, aligns the module the way
    /// _JointConnect aligns a part, renumbers the module's parts, assigns a module number and
    /// stores one "Module" record. It adds no Rigidbody of its own and only zeroes anchors of
    /// joints already inside the module.
    /// </summary>
    private void _ModuleConnect()
    {
        // In the tutorial only the scripted pair is accepted: the core as parent, both parts with
        // PartsId 1, and the joints of the current stage. Any other pair returns with both ends
        // still set, so Update tries again each frame until the selection changes.
        if (TutorialManager.Instance.m_bIsTutorial)
        {
            switch(m_sTutorialStep)
            {
                case 0:
                    //事前の接合条件
                    if ((m_ParentParts.gameObject == m_Core) && (m_ChildParts.PartsId == 1) && (m_ParentParts.PartsId == 1)
                        && (m_sChildJointNum == 4) && (m_sParentJointNum == 5))
                    {
                        //チュートリアルのトークを戻す
                        m_sTutorialStep = 1;
                        TutorialManager.Instance.TalkPanelHide(false, false);
                        //指や丸の補助画像はActionPartsSetConnect()まで生成せずに進める
                        TutorialManager.Instance.CircleRectTran.gameObject.SetActive(false);
                        TutorialManager.Instance.FingerRectTran.gameObject.SetActive(false);
                    }
                    else
                    {
                        //条件に合わないと以降の処理は行わない
                        return;
                    }
                    break;
                case 1:
                    //事前の接合条件
                    if ((m_ParentParts.gameObject == m_Core) && (m_ChildParts.PartsId == 1) && (m_ParentParts.PartsId == 1)
                        && (m_sChildJointNum == 5) && (m_sParentJointNum == 4))
                    {
                        //チュートリアルのトークを戻す
                        m_sTutorialStep = 0;
                        TutorialManager.Instance.TalkPanelHide(false, false);
                        //指や丸の補助画像はActionPartsSetConnect()まで生成せずに進める
                        TutorialManager.Instance.CircleRectTran.gameObject.SetActive(false);
                        TutorialManager.Instance.FingerRectTran.gameObject.SetActive(false);
                    }
                    else
                    {
                        //条件に合わないと以降の処理は行わない
                        return;
                    }
                    break;
            }
        }

        //最大縮小時に選ぶと警告が出て大きくなるので、大きくなっている間は選択処理が動かないようにする
        DoubleTapPartsScaling scaling = GetComponent<DoubleTapPartsScaling>();
        if(scaling.IsPunchMoving)
        {
            return;
        }

        AudioManager.Instance.PlaySE(eAUDIOSE.JOINT);
        CreObj = null;

        // 親子の生成したオブジェクト
        Joint childActionJoint = m_ChildParts.m_PartsJointList[m_sChildJointNum];
        Joint parentActionJoint = m_ParentParts.m_PartsJointList[m_sParentJointNum];
        // モジュールの生成
        Module module = m_ChildParts.GetComponentInParent<Module>();
        // The module is the nearest Module above the child part. Its ParentMobilmo comes from the
        // root's Mobilmo component, which SetCore adds only in MOBILMO mode.
        module.ParentParts = m_ParentParts;
        module.ParentMobilmo = m_ModelParent.GetComponent<Mobilmo>();
        GameObject moduleObj = new GameObject("ModuleCenter");
        moduleObj.tag = "Module";
        // ModuleCenter normally sits in the parent part's wrapper. If that wrapper has a Center
        // chain, ModuleCenter goes under its Roll instead so the module turns with the part. The
        // core's wrapper ChildObj0 has no Center, so a module on the core stays directly under it.
        moduleObj.transform.parent = m_ParentParts.transform.parent;    // Mobilimoの1個下の子どもの下に生成
        if(m_ParentParts.transform.parent.FindChild("Center")!=null)
        {
            moduleObj.transform.parent = m_ParentParts.transform.parent.FindChild("Center").GetChild(0).GetChild(0);
        }
        //アクションパーツジョイントの位置・角度に設定
        moduleObj.transform.position = parentActionJoint.transform.position;
        moduleObj.transform.up = parentActionJoint.transform.up;

        GameObject moduleLeapObj = new GameObject("ModuleLeap");
        moduleLeapObj.tag = "Module";
        moduleLeapObj.transform.parent = moduleObj.transform;
        moduleLeapObj.transform.localPosition = Vector3.zero;
        moduleLeapObj.transform.localEulerAngles = Vector3.zero;

        GameObject moduleRollObj = new GameObject ("ModuleRoll");
        moduleRollObj.tag = "Module";
        moduleRollObj.transform.parent = moduleLeapObj.transform;
        moduleRollObj.transform.localPosition = Vector3.zero;
        moduleRollObj.transform.localEulerAngles = Vector3.zero;

        // Same alignment as _JointConnect: rotate so the joints face each other, then translate so
        // they meet.
        module.transform.parent = moduleRollObj.transform;
        module.transform.eulerAngles = Vector3.zero;
        module.transform.eulerAngles += Quaternion.FromToRotation(childActionJoint.transform.up, -parentActionJoint.transform.up).eulerAngles;
        module.transform.localPosition = Vector3.zero;
        module.transform.Translate(parentActionJoint.transform.position - childActionJoint.transform.position, Space.World);

        // Leapの子の名前をRollにそろえる
        foreach (Transform t in moduleObj.GetComponentsInChildren<Transform>())
        {
            // Inside the module, the first child of any "Leap" transform is renamed "Roll",
            // matching the names _JointConnect uses.
            if (t.name == "Leap")
            {
                t.GetChild(0).name = "Roll";
            }
        }

        // ジョイントの情報格納
        m_ChildParts.actionPartsParentJoint = parentActionJoint.transform;
        m_ChildParts.m_sParentConectJointNum = childActionJoint.JointNum;
        module.JointChildParts = m_ChildParts.transform;

        // ジョイントリセット
        m_ChildParts.ResetJoint(NoSelectJoint);
        MobilmoJointReset();

        jointLimit (module.transform);

        m_ColorMgr.BrightInit();
        m_SelectParts = m_ChildParts.gameObject;

		//新しく生成したモジュールのidを代入
		m_createModuleId = int.Parse (module.m_moduleId);

        //生成しようとしているモジュール親子名
        List<int> partsNolist = new List<int> ();
        // Every part in the module takes the next part numbers in hierarchy order. childNum then
        // lists them in reverse with a trailing comma, so numbers 4, 5 and 6 give "6,5,4,".
        foreach (Transform t in module.GetComponentsInChildren<Transform>())
        {
            if(t.GetComponent<Parts>())
            {   //パーツ番号を全て取得
                m_sPartsNo++;
                t.GetComponent<Parts>().parentNo = m_sPartsNo;
                partsNolist.Add (m_sPartsNo);
            }
        }
        string childNum = string.Empty;
        foreach(var num in partsNolist)
        {
            childNum = num.ToString () + "," + childNum;
        }

        // Parent reference: the core (parentNo 0) gives "ChildObj0". A parent with rollId 0 gives
        // "ChildObj0"+parentNo, so 3 gives "ChildObj03". Otherwise it is "Roll"+rollId, and
        // parentNum switches to that rollId.
        int parentNum = m_ParentParts.parentNo;     // 子モデルの親パーツ番号を1格納
        string parentsName;
        modCnt += 1;
        if (parentNum == 0)
        {
            parentsName = "ChildObj0";
        }
        else 
        {
            if(m_ParentParts.GetComponent<Parts>().rollId==0 && parentNum != 0)
            {
                parentNum = m_ParentParts.transform.GetComponent<Parts>().parentNo;
                parentsName = "ChildObj0" + m_ParentParts.transform.GetComponent<Parts>().parentNo;

            }else{
                parentNum = m_ParentParts.GetComponent<Parts>().rollId;
                parentsName = "Roll" + m_ParentParts.GetComponent<Parts>().rollId.ToString();
            }
        }

        // Module numbers come from PlayerPrefs "ParentPartsNo", incremented and saved on every
        // module connection.
        m_parentModNum = PlayerPrefs.GetInt("ParentPartsNo");
        m_parentModNum+=1;
        PlayerPrefs.SetInt("ParentPartsNo", m_parentModNum);

        // On a plain part, the module's own number doubles as its parent module id. On a part
        // inside another module, that module's number is stored as m_parentModuleNo and used
        // instead.
        if(m_ParentParts.transform.GetComponentInParent<Module>() == null)
        {
            module.m_ModuleNo = m_parentModNum;
            m_parentMoudleId = m_parentModNum;
        }else{
            module.m_ModuleNo = m_parentModNum;
            //２重モジュールに接続した場合の親子名の取得
            module.m_parentModuleNo = m_ParentParts.transform.GetComponentInParent<Module>().m_ModuleNo;
            m_parentMoudleId = module.m_parentModuleNo;
        }

        module.childPartsName = m_ChildParts.transform.parent.name + m_ChildParts.transform.GetComponent<Parts>().parentNo;
        // m_moduleId is a string, so this concatenates. Id "12" with number 7 gives "127", which
        // OnModelingEnd parses into the key for the Mobilmo's moduleList.
        module.m_moduleAnimId = module.m_moduleId + module.m_ModuleNo;

        // 取得パーツ情報格納
        module.GetComponentInChildren<Parts>().m_SaveMobilityJsonData = new Parts.SaveMobilityJsonData(
            "Module",       // PartsType文字列
            m_createModuleId,
            m_ChildParts.transform.parent.name,   // オブジェクト名=jointChildPartsName
            m_parentModNum.ToString(),      // モジュールのname=child
            0,            // 最初に生成しているパーツの色
            m_sChildJointNum,    // パーツの子になったジョイント部位のid
            childNum,   // 列番号含んだ自分のobject名
            parentsName,    // 親のobject名
            m_sParentJointNum,  // 接続しているジョイント区座標
            parentNum,
            0,  //回転軸x
            0,  //回転軸y
            0,  //回転軸z
            module.transform.localPosition.x,
            module.transform.localPosition.y,
            module.transform.localPosition.z,
            module.transform.localEulerAngles.x,
            module.transform.localEulerAngles.y,
            module.transform.localEulerAngles.z,
            module.transform.localScale.x,
            module.transform.localScale.y,
            module.transform.localScale.z,
            moduleObj.transform.localEulerAngles.x,
            moduleObj.transform.localEulerAngles.y,
            moduleObj.transform.localEulerAngles.z,
            moduleObj.transform.localPosition.x,
            moduleObj.transform.localPosition.y,
            moduleObj.transform.localPosition.z,
            moduleLeapObj.transform.localEulerAngles.x,
            moduleLeapObj.transform.localEulerAngles.y,
            moduleLeapObj.transform.localEulerAngles.z,
            moduleRollObj.transform.localEulerAngles.x,
            moduleRollObj.transform.localEulerAngles.y,
            moduleRollObj.transform.localEulerAngles.z,
            module.transform.localScale.x,
            module.transform.localScale.y,
            module.transform.localScale.z,
            m_parentMoudleId
            );
        // The record key is "Module"+m_moduleId+module number, so id "12" and number 7 give
        // "Module127". EditPartsColorData and EditPartsRotationData rebuild the key from the same
        // two values, and the record above went on the first Parts under the module.
        ApiMobilityManager.Instance.newMobilityPartsList.Add("Module" + module.m_moduleId + m_parentModNum,
            new ApiMobilityManager.GetChildPartsList(
            "Module",
            m_createModuleId,
            m_ChildParts.transform.parent.name,   // オブジェクト名=jointChildPartsName
            m_parentModNum.ToString(),      // モジュールのname=child
            0,            // 最初に生成しているパーツの色
            m_sChildJointNum,    // パーツの子になったジョイント部位のid
            childNum,   // 列番号含んだ自分のobject名
            parentsName,    // 親のobject名
            m_sParentJointNum,  // 接続しているジョイント区座標
            parentNum,
            0,  //回転軸x
            0,  //回転軸y
            0,  //回転軸z
            module.transform.localPosition.x,
            module.transform.localPosition.y,
            module.transform.localPosition.z,
            module.transform.localEulerAngles.x,
            module.transform.localEulerAngles.y,
            module.transform.localEulerAngles.z,
            module.transform.localScale.x,
            module.transform.localScale.y,
            module.transform.localScale.z,
            moduleObj.transform.localEulerAngles.x,
            moduleObj.transform.localEulerAngles.y,
            moduleObj.transform.localEulerAngles.z,
            moduleObj.transform.localPosition.x,
            moduleObj.transform.localPosition.y,
            moduleObj.transform.localPosition.z,
            moduleLeapObj.transform.localEulerAngles.x,
            moduleLeapObj.transform.localEulerAngles.y,
            moduleLeapObj.transform.localEulerAngles.z,
            moduleRollObj.transform.localEulerAngles.x,
            moduleRollObj.transform.localEulerAngles.y,
            moduleRollObj.transform.localEulerAngles.z,
            module.transform.localScale.x,
            module.transform.localScale.y,
            module.transform.localScale.z,
            m_parentMoudleId
            )
        );
        //二重モジュールの場合は到着先のアンカーをリセットして微妙なずれをなくす。
        foreach (Transform t in module.GetComponentsInChildren<Transform>())
        {
            // Zeroes both anchor and connectedAnchor on every ConfigurableJoint under the module.
            if(t.GetComponent<ConfigurableJoint>())
            {
                t.GetComponent<ConfigurableJoint>().connectedAnchor = new Vector3(0.0f, 0.0f, 0.0f);
                t.GetComponent<ConfigurableJoint>().anchor = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }

        // ジョイント結合
        childActionJoint.m_bIsConnect = true;
        parentActionJoint.m_bIsConnect = true;
        m_ParentParts.m_bIsConnect = true;
        m_ChildParts.m_bIsConnect = true;

        // As in _JointConnect, clearing both ends ends the connect cycle in Update.
        m_ParentParts = null;
        m_ChildParts = null;

        CameraManager.Instance.ShowPartsViewPanel(false);


        // Refreshes the complete button after the new parts are in place.
        StartCoroutine(CheckMobilmoOfParts());
    }

    // 勝手に着く物理を初期化が終わってから強制オフ
    public IEnumerator _AnchorSetting(ConfigurableJoint conJoint, Vector3 value)
    {
        // Yields until after the next physics step, then sets the anchor to the given world point
        // expressed in the joint's own local space, replacing the anchor the joint had until then.
        yield return new WaitForFixedUpdate();
        conJoint.anchor = conJoint.transform.InverseTransformPoint(value);
    }

    //************************************************
    // 概要：保存されたパーツデータを再表示する
    // @param なし
    // @return なし
    //************************************************
    public void selectCopyCoreParts (string _copyedCorePartsName)
    {
        // Any previously picked part is destroyed first. If Resources holds no "Parts/"+name
        // asset, Resources.Load returns null and Instantiate throws.
        if (CreObj != null)
        {
            Destroy(CreObj);
        }

        CreObj = Instantiate(Resources.Load("Parts/" + _copyedCorePartsName)) as GameObject;
        CreObj.transform.parent = m_PartsArea;
        CreObj.transform.localPosition = new Vector3(0, 0, 0);

        // The new instance is registered as PlayerMobilmoManager's core, and reCreateCopyedCore
        // then builds the model around it straight away.
        PlayerMobilmoManager.Instance.m_CoreObj = CreObj;
        m_SelectParts = CreObj;
        m_ColorMgr.BrightInit();
        GetComponent<DoubleTapPartsScaling>().SetDefaultScale(CreObj.transform.localScale.x);
        CameraManager.Instance.CreateSubCamera(true);
        reCreateCopyedCore();
    }

    public void reCreateCopyedCore()
    {
        // The copied core is built into a model as a core picked from the carousel is.
        SetCore(PlayerMobilmoManager.Instance.m_CoreObj);
        // 物理属性を付ける
        Rigidbody rigid = m_Core.GetComponent<Rigidbody>();
        // Replaces SetCore's mass of 10 with 600 and adds a linear drag of 1.
        rigid.mass = 600.0f;
        rigid.drag = 1;
        // The copied core is no longer a picked part, so the clean-ups that destroy CreObj leave it.
        CreObj = null;
    }

    //************************************************
    // 概要：パーツアクションのリセット
    // @param なし
    // @return なし
    //************************************************
    public void ResetPartsConfigs()
    {
    }

    // 作成画面の初期化
    public void CreateReset()
    {
        // During the tutorial the create screen is not reset at all.
        if(TutorialManager.Instance.m_bIsTutorial)
        {
            return;
        }
        CameraManager.Instance.InitSceneCamera (eSCENETYPE.CREATE);
        // Clears the saved part records and the per-model counters together, so the next model
        // numbers its parts from 1 again. rollCount and the PlayerPrefs counters are left as they
        // are.
        ApiMobilityManager.Instance.newMobilityPartsList.Clear();
        ApiMobilityManager.Instance.newChildPartslist.Clear();
        GetComponent<DoubleTapPartsScaling>().Reset();
        m_sPartsNo = 0;
        modCnt = 0;
        LimitOverNum = 0;
        FlashingTWDic.Clear();
        MobilmoLimitErrorObj.SetActive(false);
		ModuleLimitErrorObj.SetActive(false);
		CanComplete(true);
        m_SubCameraHandler.Reset();
        if (CreObj != null)
        {
            Destroy(CreObj);
            CameraManager.Instance.CreateSubCamera(false);
        }
        if (m_ModelParent != null)
        {
            Destroy(m_ModelParent);
            m_Core = null;
        }
        m_SelectParts = null;
        SingletonMonoBehaviour<ColorManager>.Instance.BrightInit();
        Destroy(m_ModelParent);
        if (m_GridObj != null)
        {
            Destroy(m_GridObj);
        }
        ModuleManager.Instance.DeleteAllActionPartsInCreatePanel();

        // A viewport rect running from x -1 to 0 places the sub camera entirely off the left edge
        // of the screen.
        CameraManager.Instance.SubCamera.rect = new Rect(-1.0f, 0, 1.0f, 1.0f);
        //作成画面の初期化
        if (m_eCreateType == eCreateType.MOBILMO)
        {
            // Returns to the first step of the current mode: core or module selection is shown and
            // the connection panel is hidden.
            m_MobilmoPanel.CoreSelect.SetActive(true);
            m_MobilmoPanel.PartsConect.SetActive(false);
        }
        else
        {
            m_ModulePanel.ModuleSelect.SetActive(true);
            m_ModulePanel.PartsConect.SetActive(false);
        }
    }

    //************************************************
    // 概要：新規モビルモ画面からモビルモ・アクションを選択
    // @param int:type 0ならモビルモ、1がアクション
    // @return なし
    //************************************************
    public void ChangeCreateType(int type)
    {
        // Any value other than 0 or 1 leaves the mode unchanged.
        switch(type)
        {
            case 0: //モビルモ
                m_eCreateType = eCreateType.MOBILMO;
                break;
            case 1: //アクション
                m_eCreateType = eCreateType.MODULE;
                break;
        }
    }

    //************************************************
    // 概要：新規モビルモ画面からパーツを選択
    // @param string:partsName パーツの名前
    // @return なし
    //************************************************
    public void ObjSelect(string partsName)
    {
        // Only one picked part exists at a time, so the old one is destroyed and brightness is
        // reset first.
        if (CreObj != null)
        {
            SingletonMonoBehaviour<ColorManager>.Instance.BrightInit();
            Destroy(CreObj);
        }

        CreObj = Instantiate(Resources.Load("Parts/" + partsName)) as GameObject;
        CreObj.transform.parent = m_PartsArea;
        CreObj.transform.localPosition = new Vector3(0, 0, 0);

        //モジュールの場合角張った部分をキラキラさせる
        if(m_eCreateType==eCreateType.MODULE)
        {
            // In module mode the picked part starts its energy effect.
            CreObj.GetComponent<Parts>().PlayEnagy();
        }
        // ピックアップパーツなのでちかちか
        Material mat = CreObj.GetComponent<MeshRenderer>().material;
        // Renderer.material gives this renderer its own material copy, so the gray body, white
        // emission, metallic 0.7 and gloss 0.4 affect only the picked part.
        mat.EnableKeyword("_EMISSION");
        mat.SetColor("_Color", Color.gray);
        mat.SetColor("_EmissionColor", Color.white);
        mat.SetFloat("_Metallic",0.7f);
        mat.SetFloat("_Glossiness", 0.4f);
        m_ColorMgr.BrightInit();
        m_SelectParts = CreObj;
        // The current scale becomes DoubleTapPartsScaling's default for this part.
        GetComponent<DoubleTapPartsScaling>().SetDefaultScale(CreObj.transform.localScale.x);

        // モードをモビルモに合わせる。
        if (m_eCreateType == eCreateType.MOBILMO)
        {
            // Slider panel 0 is disabled in mobilmo mode and panel 1 in module mode.
            m_SubCameraHandler.PartsPanelSliders.PartsPanel[0].Enable = false;
        }
        if (m_eCreateType == eCreateType.MODULE)
        {
            m_SubCameraHandler.PartsPanelSliders.PartsPanel[1].Enable = false;
        }

        CameraManager.Instance.ShowPartsViewPanel(true);
        CameraManager.Instance.SwitchOnOrOffSubCamera(true);
        CameraManager.Instance.SwitchOnOrOffPartsPanel(false);
    }

    /// <summary>
    /// Coroutine version. It waits while ModuleManager rebuilds a module from the given object's
    /// moduleJson, then takes ModuleManager's _moduleObject as the picked part.
    /// </summary>
    public IEnumerator ObjSelect(GameObject partsObj)
    {
        if(CreObj!=null)
        {
            Destroy(CreObj);
        }
        yield return StartCoroutine(ModuleManager.Instance.waitCreateModuleObject(partsObj.GetComponent<Module>().moduleJson,false,false));
        CreObj = ModuleManager.Instance._moduleObject;
        CreObj.transform.parent = m_PartsArea;
        CreObj.transform.localPosition = new Vector3(0, 0, 0);

        //チュートリアルの指位置を指定
        if(TutorialManager.Instance.m_bIsTutorial)
        {
            TutorialManager.Instance.CircleRectTran.gameObject.SetActive(false);
            // The tutorial finger runs from the picked module core's joint to the model core's
            // joint that _ModuleConnect expects at the current stage: 4 to 5 at stage 0, 5 to 4 at
            // stage 1.
            if(m_sTutorialStep == 0)
            {
                TutorialManager.Instance.FingerSet(
                    CreObj.GetComponent<Module>().m_CoreObj.GetComponent<Parts>().m_PartsJointList[4].transform.position, 
                    m_Core.GetComponent<Parts>().m_PartsJointList[5].transform.position,
                    CameraManager.Instance.SubCamera,
                    CameraManager.Instance.ModelingCamera,
                    2f);
            }
            if(m_sTutorialStep == 1)
            {
                TutorialManager.Instance.FingerSet(
                    CreObj.GetComponent<Module>().m_CoreObj.GetComponent<Parts>().m_PartsJointList[5].transform.position, 
                    m_Core.GetComponent<Parts>().m_PartsJointList[4].transform.position,
                    CameraManager.Instance.SubCamera,
                    CameraManager.Instance.ModelingCamera,
                    2f);
            }
        }
        // Passing true includes inactive joints, so every joint of the loaded module is switched
        // on and can be clicked.
        Joint[] jointParents = CreObj.transform.GetComponentsInChildren<Joint>(true);
        for(int i=0; i<jointParents.Length; i++)
        {
            jointParents[i].gameObject.SetActive(true);
        }
        CreObj.SetActive(true);

        m_SelectParts = CreObj;
        m_ColorMgr.BrightInit();

        GetComponent<DoubleTapPartsScaling>().SetDefaultScale(CreObj.transform.localScale.x);

        CameraManager.Instance.ShowPartsViewPanel(true);
        CameraManager.Instance.SwitchOnOrOffSubCamera(true);
        CameraManager.Instance.SwitchOnOrOffPartsPanel(false);
    }

    public void OnDestroySelectParts()
    {
        if (CreObj != null)
        {
            Destroy(CreObj);
        }
    }

    //************************************************
    // 概要：新規モビルモ画面からコアを選択
    // @param GameObject:core コアオブジェクト
    // @return なし
    //************************************************
    public void SetCore(GameObject core)
    {
        // The model root sits at the origin of m_CreateArea with a Rigidbody whose gravity is off.
        // Its name and its Module or Mobilmo component depend on the current mode.
        m_ModelParent = new GameObject();
        m_ModelParent.transform.parent = m_CreateArea.transform;
        m_ModelParent.transform.localPosition = Vector3.zero;
        Rigidbody rigidModel = m_ModelParent.AddComponent<Rigidbody>();
        rigidModel.useGravity = false;
        rigidModel.interpolation = RigidbodyInterpolation.Interpolate;
        if(m_eCreateType==eCreateType.MODULE)
        {
            m_ModelParent.name = "Module";
            m_Module = m_ModelParent.AddComponent<Module>();
            // Module mode also adds an Animation component with animatePhysics turned on.
            m_Module.m_Anim = m_ModelParent.AddComponent<Animation>();  //何故かここから到達できないのでとりあえず
            m_Module.m_Anim.animatePhysics = true;
            m_Module.m_CoreObj = core;
            m_Core = core;
        }
        if (m_eCreateType == eCreateType.MOBILMO)
        {
            m_ModelParent.name = "Mobilmo";
            m_ModelParent.AddComponent<Mobilmo>().m_CoreObj = core;
            m_Core = core;
            MobilmoConect.PartsBar.PanelFirstSwitch = false;
        }
        // The layout is root/ChildObj0/core, and every attached part nests under the core's
        // "Child". MobilmoJointReset therefore finds the whole model by searching from the core's
        // parent.
        GameObject childModel = new GameObject("ChildObj0");
        childModel.transform.parent = m_ModelParent.transform;
        childModel.transform.localPosition = Vector3.zero;      // 相対位置を親と合わせているのでチャイルド自体は常に0
        if(m_eCreateType==eCreateType.MODULE)
        {
            childModel.tag = "Module";
        }
        // The core's joints are shown and the core is flagged connected.
        m_Core.transform.FindChild("Joint").gameObject.SetActive(true);
        m_Core.transform.parent = childModel.transform;
        m_Core.transform.localPosition = Vector3.zero;
        m_Core.layer = LayerMask.NameToLayer("Parts");
        if(m_eCreateType==eCreateType.MODULE)
        {
            m_Core.tag = "Module";
            m_Core.transform.FindChild("Child").tag="Module";
        }
        m_Core.GetComponent<Parts>().m_bIsConnect = true;         // ジョイント情報をコア以外全てオフ
        // 物理属性を付ける
        Rigidbody rigid = m_Core.AddComponent<Rigidbody>();
        // The core is kinematic with mass 10 and angular drag 20, and the root is bound to it with
        // a FixedJoint.
        rigid.mass = 10.0f;
        rigid.angularDrag = 20;
        rigid.isKinematic = true;
        rigid.useGravity = false;
        rigid.collisionDetectionMode = CollisionDetectionMode.Continuous;
        rigid.interpolation = RigidbodyInterpolation.Interpolate;
        FixedJoint modelRigid = m_ModelParent.AddComponent<FixedJoint>();
        modelRigid.connectedBody = rigid;
        // A grid is created under m_CreateArea and given the core as its model.
        m_GridObj = Instantiate(GridPrefab);
        m_GridObj.transform.parent = m_CreateArea;
        m_GridObj.transform.localPosition = new Vector3(0, 0, 0);
        m_GridObj.GetComponent<CreateGrid>().model = m_Core;

        // MobPhysics on the core makes CheckMobilmoOfParts and OnModelingEnd skip it, so a core on
        // its own is not counted as a plain part.
        m_Core.AddComponent<MobPhysics>();
        _SetSelectParts(m_Core);
        StartCoroutine(CheckMobilmoOfParts());

        corePartsName = m_Core.name.Split('(');
        // スライダーで拡大縮小できるように生成時にセットしておく
        CameraManager.Instance.InitCameraModeling();
    }

    //************************************************
    // 概要：全てジョイントリセット
    // @param なし
    // @return なし
    //************************************************
    public void MobilmoJointReset()
    {
        // Searches from ChildObj0, which holds the whole model, so m_Core must be set.
        Parts[] allPartsJoint = m_Core.transform.parent.GetComponentsInChildren<Parts>();
        for(int i=0; i<allPartsJoint.Length; i++)
        {
            allPartsJoint[i].ResetJoint(NoSelectJoint);
        }
    }

    //************************************************
    // 概要：選択したパーツ削除
    // @param なし
    // @return なし
    //************************************************
    public void OnSelectDelete(GameObject deleteObj)
    {
        // Updates bookkeeping for a part about to be deleted: it frees its parent joint, adjusts
        // limit state and unregisters it from PartsConfigs[1]. It does not destroy deleteObj, and
        // the core is never handled.
        if (deleteObj != null && deleteObj != m_Core)   // 選択したパーツがあるかつコアでない場合
        {
            // 子供に一つ家が付けられるため孫にジョイントつなげてた場合はオフ
            if (deleteObj.GetComponent<Parts>().parentJoint != null)
            {
                deleteObj.GetComponent<Parts>().parentJoint.GetComponent<Joint>().m_bIsConnect = false;
            }
            bool isDelete = false;
            // 部品制限
            Transform checkTran = deleteObj.transform;
            // Mobilmo mode walks up until checkTran's fourth ancestor is the root or missing. With
            // parts nested as part/ChildObj/parentPart's Child/parentPart, this stops at the
            // wrapper hanging directly from the core, the top of the branch. For a part on a part
            // on the core, it stops at the first part's wrapper.
            if(m_eCreateType == eCreateType.MOBILMO)
            {
                while (true)
                {
                    if (checkTran.parent.parent.parent.parent == null)
                    {   //ルートになるまで回す
                        break;
                    }
                    if (checkTran.parent.parent.parent.parent.gameObject == m_ModelParent)
                    {
                        break;
                    }
                    checkTran = checkTran.parent;
                }
                // Counted before removal. A branch of at most LimitPartsNum parts was never over
                // the limit, so isDelete is set and the count is not changed.
                Parts[] allParts = checkTran.GetComponentsInChildren<Parts>();
                if (allParts.Length <= LimitPartsNum)
                {
                    isDelete = true;
                }
			}

			// MOBILMOかMODULEによって、削除するパーツの親を決める。
			if(m_eCreateType==eCreateType.MODULE)
			{
                // In module mode the check covers the whole module model.
                checkTran = m_ModelParent.transform;
            }

            // Deleting a module part in mobilmo mode frees the model joint its module was attached
            // to.
            if (deleteObj.tag == "Module" && m_eCreateType == eCreateType.MOBILMO)
            {
                deleteObj.GetComponentInParent<Module>().JointChildParts.GetComponent<Parts>().actionPartsParentJoint.GetComponent<Joint>().m_bIsConnect = false;
            }
            PartsConfigs[1].UnregisterPartsConfigList(deleteObj.gameObject);
            // When the recount is at or below the limit, the parts' joint containers are shown
            // again, their flashes are killed and LimitOverNum drops by one.
            if (!isDelete)
            {
                if (checkTran == null)
                {
                    LimitOverNum--;
                }
                if (checkTran != null)
                {
                    Parts[] allParts = checkTran.GetComponentsInChildren<Parts>();
                    if (allParts.Length <= LimitPartsNum)
                    {
                        foreach (var part in allParts)
                        {
                            part.transform.FindChild("Joint").gameObject.SetActive(true);
                            if (FlashingTWDic.ContainsKey(part.gameObject))
                            {
                                FlashingTWDic[part.gameObject].Kill();
                                FlashingTWDic.Remove(part.gameObject);
                            }
                        }
                        LimitOverNum--;
                    }
                }
            }
            // With no overflow left, both warnings hide and the complete button is enabled.
            if (LimitOverNum <= 0)
            {
                MobilmoLimitErrorObj.SetActive(false);
                ModuleLimitErrorObj.SetActive(false);
                CanComplete(true);
            }
            AudioManager.Instance.PlaySE(eAUDIOSE.PARTSDELETE);
            m_SelectParts = null;
            m_ColorMgr.m_selectObject.Clear();
        }
    }

    //************************************************
    // 概要：スライダーにエネルギー表示するかを調べる
    // @param partsObj : 選択したパーツ
    // @return なし
    //************************************************
    private void SelectCheckEnagy(Parts partsObj)
    {
        // Only parts without an EnagyParticle change the slider.
        if (partsObj.EnagyParticle == null)
        { //エネルギーはなければ、エネルギーのスライダーの上にエナジーの表示画像を表示する。
            SliderMaster.Instance.NonEnagySlider();
        }
    }

    //
    // 編集時に既存のモビルモ・モジュールのデータを削除する処理
    //
    public void DeleteMobilityJsonData(GameObject selectObj)
    {
        int _modCount = 0;
        // In mobilmo mode every entry is scanned, with PartsName used for a plain part and a
        // module key for a Module; the last match wins. If nothing matches, the name stays empty
        // and Remove finds no entry, but modCnt still drops and the dictionary is still rebuilt.
        if (m_eCreateType == eCreateType.MOBILMO)
        {
            // モビルモ・モジュールのJsonデータをあさってみる
            // 削除するパーツのData
            string _deleteDataName = string.Empty;
            GameObject _deleteObj = null;
            foreach (KeyValuePair<string, ApiMobilityManager.GetChildPartsList> pair in ApiMobilityManager.Instance.newMobilityPartsList)
            {
                //通常パーツ 接続パーツの削除
                if(selectObj.GetComponent<Parts>() != null)
                {
                    _deleteObj = selectObj;
                    if ( pair.Key == selectObj.GetComponent<Parts>().PartsName )
                    {
                        _deleteDataName = pair.Key;
                    }
                }
                if((selectObj.transform).GetComponent<Module>())
                {
                    Module _module = (selectObj.transform).GetComponent<Module>();
                    if (pair.Key == (_module).name + _module.m_moduleId + _module.m_ModuleNo)
                    {
                        _deleteDataName = pair.Key;
                    }
                }
            }
            if(_deleteDataName != null)
            {
                if(modCnt > 0)
                {
                    modCnt = modCnt - 1;
                }
                // データの削除
                ApiMobilityManager.Instance.newMobilityPartsList.Remove(_deleteDataName);
                // キーが重複してしまうのを防ぐため、また格納し直す
                _keys.Clear();
                // The rebuild copies keys and values into two lists in enumeration order, clears
                // the dictionary and re-adds the pairs in that order. Both lists are filled
                // together, so the Min bound equals their shared count.
                ApiMobilityManager.Instance._mobilmoValues.Clear();
                _keys.Capacity = ApiMobilityManager.Instance.newMobilityPartsList.Count;
                ApiMobilityManager.Instance._mobilmoValues.Capacity = ApiMobilityManager.Instance.newMobilityPartsList.Count;
                foreach(KeyValuePair<string, ApiMobilityManager.GetChildPartsList> pair in ApiMobilityManager.Instance.newMobilityPartsList)
                {
                    _keys.Add(pair.Key);
                    ApiMobilityManager.Instance._mobilmoValues.Add(pair.Value);
                }
                ApiMobilityManager.Instance.newMobilityPartsList.Clear();
                for (int i = Mathf.Min(_keys.Count, ApiMobilityManager.Instance._mobilmoValues.Count), n = 0; n < i; n++)
                {
                    ApiMobilityManager.Instance.newMobilityPartsList.Add(_keys[n], ApiMobilityManager.Instance._mobilmoValues[n]);
                }
                foreach(KeyValuePair<string,ApiMobilityManager.GetChildPartsList> de in ApiMobilityManager.Instance.newMobilityPartsList)
                {
                    Debug.LogError(de.Value.childPartsId);
                }
            }

        }
        else if (selectObj.tag == "Module")
        {
            // In module mode only objects tagged "Module" are handled, and the record is found by
            // PartsName.
            string _deleteDataName = string.Empty;
            foreach(KeyValuePair<string,ApiModuleManager.GetModuleChildPartsList> pair in ApiModuleManager.Instance.newModuleChildPartsDic)
            {
                //通常パーツ 接続パーツの削除
                if ( pair.Key == selectObj.GetComponent<Parts>().PartsName )
                {
                    _deleteDataName = pair.Key;
                }
            }
            if(_deleteDataName!=null)
            {
                // データの削除
                ApiModuleManager.Instance.newModuleChildPartsDic.Remove(_deleteDataName);
                // キーが重複してしまうのを防ぐため、また格納し直す
                _keys.Clear();
                ApiModuleManager.Instance._values.Clear();
                _keys.Capacity = ApiModuleManager.Instance.newModuleChildPartsDic.Count;
                ApiModuleManager.Instance._values.Capacity = ApiModuleManager.Instance.newModuleChildPartsDic.Count;
                foreach(KeyValuePair<string, ApiModuleManager.GetModuleChildPartsList> pair in ApiModuleManager.Instance.newModuleChildPartsDic)
                {
                    _keys.Add(pair.Key);
                    ApiModuleManager.Instance._values.Add(pair.Value);
                }
                ApiModuleManager.Instance.newModuleChildPartsDic.Clear();
                for (int i = Mathf.Min(_keys.Count, ApiModuleManager.Instance._values.Count), n = 0; n < i; n++)
                {
                    ApiModuleManager.Instance.newModuleChildPartsDic.Add(_keys[n], ApiModuleManager.Instance._values[n]);
                }
                foreach(KeyValuePair<string,ApiModuleManager.GetModuleChildPartsList> de in ApiModuleManager.Instance.newModuleChildPartsDic)
                {
                    Debug.LogError(de.Value.childPartsId);
                }
            }
        }
    }

    //************************************************
    // 概要：色編集後、モビルモ・モジュールのデータを更新する
    // @param colorNum : 選択した色
    // @return なし
    //************************************************
    public void EditPartsColorData(int colorId)
    {
        //モビルモ・モジュールのJsonデータをあさってみる
        // リストに格納している中で選択したパーツのデータをあさる
        if (m_SelectParts.tag == "Module")
        {
            // For a module selection, each selected object that has a mobility record is rewritten
            // with the new color under "Module"+id+number. The module's Leap and Roll angles are
            // read live from its grandparent and parent, ModuleLeap and ModuleRoll.
            foreach (GameObject selectObj in ColorManager.Instance.m_selectObject)
            {   //一つのモジュールの複数選択した場合回すので、パーツ1つ
                if(selectObj.GetComponent<Parts>().m_SaveMobilityJsonData != null)
                {
                    Parts.SaveMobilityJsonData moduleChildParts = selectObj.GetComponent<Parts>().m_SaveMobilityJsonData;
                    Module _module = selectObj.GetComponentInParent<Module>();
                    string _name = "Module" + _module.m_moduleId + _module.m_ModuleNo;

                    // _name always starts with "Module", so it is never empty here.
                    if (_name != string.Empty)
                    {   // データの書き換え
                        m_SelectParts.transform.GetComponent<Parts>().m_SaveMobilityJsonData = new Parts.SaveMobilityJsonData(
                        moduleChildParts.partsType,
                        moduleChildParts.moduleId,
                        moduleChildParts.jointChildPartsName,
                        moduleChildParts.childPartsName,
                        colorId,
                        moduleChildParts.childPartsJointNo,
                        moduleChildParts.childPartsId,
                        moduleChildParts.parentPartsName,
                        moduleChildParts.parentPartsJointNo,
                        moduleChildParts.parentPartsId,
                        moduleChildParts.childObjPositionX,
                        moduleChildParts.childObjPositionY,
                        moduleChildParts.childObjPositionZ,
                        moduleChildParts.childPartsPositionX,
                        moduleChildParts.childPartsPositionY,
                        moduleChildParts.childPartsPositionZ,
                        moduleChildParts.childPartsRotationX,
                        moduleChildParts.childPartsRotationY,
                        moduleChildParts.childPartsRotationZ,
                        moduleChildParts.childPartsScaleX,
                        moduleChildParts.childPartsScaleY,
                        moduleChildParts.childPartsScaleZ,
                        moduleChildParts.childLeapRotationX,
                        moduleChildParts.childLeapRotationY,
                        moduleChildParts.childLeapRotationZ,
                        moduleChildParts.moduleCenterX,
                        moduleChildParts.moduleCenterY,
                        moduleChildParts.moduleCenterZ,
                        _module.transform.parent.parent.localEulerAngles.x,
                        _module.transform.parent.parent.localEulerAngles.y,
                        _module.transform.parent.parent.localEulerAngles.z,
                        _module.transform.parent.localEulerAngles.x,
                        _module.transform.parent.localEulerAngles.y,
                        _module.transform.parent.localEulerAngles.z,
                        moduleChildParts.moduleScaleX,
                        moduleChildParts.moduleScaleY,
                        moduleChildParts.moduleScaleZ,
                        moduleChildParts.parentModuleId
                        );
                    }
                    // Assigning through the indexer adds the key if it is missing and replaces its
                    // value if present.
                    ApiMobilityManager.Instance.newMobilityPartsList[_name] =
                        new ApiMobilityManager.GetChildPartsList(
                        moduleChildParts.partsType,
                        moduleChildParts.moduleId,
                        moduleChildParts.jointChildPartsName,
                        moduleChildParts.childPartsName,
                        colorId,
                        moduleChildParts.childPartsJointNo,
                        moduleChildParts.childPartsId,
                        moduleChildParts.parentPartsName,
                        moduleChildParts.parentPartsJointNo,
                        moduleChildParts.parentPartsId,
                        moduleChildParts.childObjPositionX,
                        moduleChildParts.childObjPositionY,
                        moduleChildParts.childObjPositionZ,
                        moduleChildParts.childPartsPositionX,
                        moduleChildParts.childPartsPositionY,
                        moduleChildParts.childPartsPositionZ,
                        moduleChildParts.childPartsRotationX,
                        moduleChildParts.childPartsRotationY,
                        moduleChildParts.childPartsRotationZ,
                        moduleChildParts.childPartsScaleX,
                        moduleChildParts.childPartsScaleY,
                        moduleChildParts.childPartsScaleZ,
                        moduleChildParts.childLeapRotationX,
                        moduleChildParts.childLeapRotationY,
                        moduleChildParts.childLeapRotationZ,
                        moduleChildParts.moduleCenterX,
                        moduleChildParts.moduleCenterY,
                        moduleChildParts.moduleCenterZ,
                        _module.transform.parent.parent.localEulerAngles.x,
                        _module.transform.parent.parent.localEulerAngles.y,
                        _module.transform.parent.parent.localEulerAngles.z,
                        _module.transform.parent.localEulerAngles.x,
                        _module.transform.parent.localEulerAngles.y,
                        _module.transform.parent.localEulerAngles.z,
                        moduleChildParts.moduleScaleX,
                        moduleChildParts.moduleScaleY,
                        moduleChildParts.moduleScaleZ,
                        moduleChildParts.parentModuleId
                        );

                }
            }
        }
        else
        {
            // For a plain part, the record is rebuilt with the new color from the live transforms
            // and the stored fields.
            Parts.SaveMobilityJsonData SelectPartsData = m_SelectParts.GetComponent<Parts>().m_SaveMobilityJsonData;
            string dataName = m_SelectParts.GetComponent<Parts>().PartsName.ToString();
            if (dataName != string.Empty)
            {
                Debug.LogError(dataName);
                // Child 1 of the part's wrapper is the Center that _JointConnect creates after
                // reparenting the part. Its child 0 is Leap and Leap's child 0 is Roll, which
                // supply the leap and roll angles.
                Transform rollPartsTran = m_SelectParts.transform.parent.GetChild (1).transform;
                ApiMobilityManager.Instance.newMobilityPartsList[dataName] =
                    new ApiMobilityManager.GetChildPartsList(
                    SelectPartsData.partsType,
                    SelectPartsData.moduleId,
                    SelectPartsData.jointChildPartsName,
                    SelectPartsData.childPartsName,
                    colorId,
                    SelectPartsData.childPartsJointNo,
                    SelectPartsData.childPartsId,
                    SelectPartsData.parentPartsName,
                    SelectPartsData.parentPartsJointNo,
                    SelectPartsData.parentPartsId,
                    rollPartsTran.GetChild(0).GetChild(0).localEulerAngles.x,
                    rollPartsTran.GetChild(0).GetChild(0).localEulerAngles.y,
                    rollPartsTran.GetChild(0).GetChild(0).localEulerAngles.z,
                    m_SelectParts.transform.localPosition.x,
                    m_SelectParts.transform.localPosition.y,
                    m_SelectParts.transform.localPosition.z,
                    m_SelectParts.transform.localEulerAngles.x,
                    m_SelectParts.transform.localEulerAngles.y,
                    m_SelectParts.transform.localEulerAngles.z,
                    m_SelectParts.transform.localScale.x,
                    m_SelectParts.transform.localScale.y,
                    m_SelectParts.transform.localScale.z,
                    rollPartsTran.GetChild(0).localEulerAngles.x,
                    rollPartsTran.GetChild(0).localEulerAngles.y,
                    rollPartsTran.GetChild(0).localEulerAngles.z,
                    SelectPartsData.moduleCenterX,
                    SelectPartsData.moduleCenterY,
                    SelectPartsData.moduleCenterZ,
                    SelectPartsData.moduleLeapX,
                    SelectPartsData.moduleLeapY,
                    SelectPartsData.moduleLeapZ,
                    SelectPartsData.moduleRollX,
                    SelectPartsData.moduleRollY,
                    SelectPartsData.moduleRollZ,
                    SelectPartsData.moduleScaleX,
                    SelectPartsData.moduleScaleY,
                    SelectPartsData.moduleScaleZ,
                    SelectPartsData.parentModuleId
                    );

                ((m_SelectParts.transform).GetComponent<Parts>().m_SaveMobilityJsonData) = new Parts.SaveMobilityJsonData(
                    SelectPartsData.partsType,
                    SelectPartsData.moduleId,
                    SelectPartsData.jointChildPartsName,
                    SelectPartsData.childPartsName,
                    colorId,
                    SelectPartsData.childPartsJointNo,
                    SelectPartsData.childPartsId,
                    SelectPartsData.parentPartsName,
                    SelectPartsData.parentPartsJointNo,
                    SelectPartsData.parentPartsId,
                    rollPartsTran.GetChild(0).GetChild(0).localEulerAngles.x,
                    rollPartsTran.GetChild(0).GetChild(0).localEulerAngles.y,
                    rollPartsTran.GetChild(0).GetChild(0).localEulerAngles.z,
                    m_SelectParts.transform.localPosition.x,
                    m_SelectParts.transform.localPosition.y,
                    m_SelectParts.transform.localPosition.z,
                    m_SelectParts.transform.localEulerAngles.x,
                    m_SelectParts.transform.localEulerAngles.y,
                    m_SelectParts.transform.localEulerAngles.z,
                    m_SelectParts.transform.localScale.x,
                    m_SelectParts.transform.localScale.y,
                    m_SelectParts.transform.localScale.z,
                    rollPartsTran.GetChild(0).localEulerAngles.x,
                    rollPartsTran.GetChild(0).localEulerAngles.y,
                    rollPartsTran.GetChild(0).localEulerAngles.z,
                    SelectPartsData.moduleCenterX,
                    SelectPartsData.moduleCenterY,
                    SelectPartsData.moduleCenterZ,
                    SelectPartsData.moduleLeapX,
                    SelectPartsData.moduleLeapY,
                    SelectPartsData.moduleLeapZ,
                    SelectPartsData.moduleRollX,
                    SelectPartsData.moduleRollY,
                    SelectPartsData.moduleRollZ,
                    SelectPartsData.moduleScaleX,
                    SelectPartsData.moduleScaleY,
                    SelectPartsData.moduleScaleZ,
                    SelectPartsData.parentModuleId
                    );
            }
        }
    }
    // 編集時モジュールのパーツ情報
    public void EditActionPartsColorData(int colorId)
    {
        // Module-building counterpart: rewrites the part's newModuleChildPartsDic entry and its
        // m_SaveModuleChildPartsData with only the color changed.
        Parts.SaveModuleChildPartsData partsData = m_SelectParts.GetComponent<Parts>().m_SaveModuleChildPartsData;
        string dataName = m_SelectParts.GetComponent<Parts>().PartsName.ToString();
        if (dataName != string.Empty)
        {
            // 格納しているデータの情報
            ApiModuleManager.Instance.newModuleChildPartsDic[dataName] =
                new ApiModuleManager.GetModuleChildPartsList(
                partsData.childPartsName,
                colorId,
                partsData.childPartsJointNum,
                partsData.childPartsId,
                partsData.parentPartsName,
                partsData.parentPartsJointNum,
                partsData.parentPartsId,
                partsData.childObjPositionX,
                partsData.childObjPositionY,
                partsData.childObjPositionZ,
                partsData.childPartsPositionX,
                partsData.childPartsPositionY,
                partsData.childPartsPositionZ,
                partsData.childPartsRotationX,
                partsData.childPartsRotationY,
                partsData.childPartsRotationZ,
                partsData.childPartsScaleX,
                partsData.childPartsScaleY,
                partsData.childPartsScaleZ,
                partsData.childLeapRotationX,
                partsData.childLeapRotationY,
                partsData.childLeapRotationZ,
                partsData.leapFixed
            );
            // 実データの情報
            m_SelectParts.transform.GetComponent<Parts>().m_SaveModuleChildPartsData = new Parts.SaveModuleChildPartsData(
                partsData.childPartsName,
                colorId,
                partsData.childPartsJointNum,
                partsData.childPartsId,
                partsData.parentPartsName,
                partsData.parentPartsJointNum,
                partsData.parentPartsId,
                partsData.childObjPositionX,
                partsData.childObjPositionY,
                partsData.childObjPositionZ,
                partsData.childPartsPositionX,
                partsData.childPartsPositionY,
                partsData.childPartsPositionZ,
                partsData.childPartsRotationX,
                partsData.childPartsRotationY,
                partsData.childPartsRotationZ,
                partsData.childPartsScaleX,
                partsData.childPartsScaleY,
                partsData.childPartsScaleZ,
                partsData.childLeapRotationX,
                partsData.childLeapRotationY,
                partsData.childLeapRotationZ,
                partsData.leapFixed
            );
        }
    }

    //************************************************
    // 概要：移動以外の編集で、モビルモ・モジュールのデータを更新する
    // @param selectPartsTran : 編集したパーツの中身のtran
    // @return なし
    //************************************************
    public IEnumerator EditPartsRotationData(Transform selectPartsTran)
    {
        // Reads the transforms 0.8 seconds after the coroutine starts, so it records the rotation
        // as it stands then. It does nothing while a new module is being built;
        // EditModuleRotationData handles that case.
        yield return new WaitForSeconds(0.8f);
        // モジュールを作成モードじゃない時
        if ( ModuleManager.Instance.isCreatingNewModule == false )
        {
            // モジュール
            if ((selectPartsTran.parent).name == "Center")
            {
                // Here selectPartsTran is a Leap under Center. Its child 0 is Roll, and its
                // grandparent is the part's wrapper, whose first Parts is the part. The record
                // takes Roll's angles, the part's position and rotation, Leap's angles and the
                // part's color.
                Parts.SaveMobilityJsonData _moduleChildParts = (selectPartsTran.transform.parent.parent).GetComponentInChildren<Parts>().m_SaveMobilityJsonData;
                string _name = (selectPartsTran.transform.parent.parent).GetComponentInChildren<Parts>().PartsName.ToString();
                ApiMobilityManager.Instance.newMobilityPartsList[_name] = new ApiMobilityManager.GetChildPartsList(
                _moduleChildParts.partsType,
                _moduleChildParts.moduleId,
                _moduleChildParts.jointChildPartsName,
                _moduleChildParts.childPartsName,
                (selectPartsTran.transform.parent.parent).GetComponentInChildren<Parts>().ColorId,
                _moduleChildParts.childPartsJointNo,
                _moduleChildParts.childPartsId,
                _moduleChildParts.parentPartsName,
                _moduleChildParts.parentPartsJointNo,
                _moduleChildParts.parentPartsId,
                selectPartsTran.GetChild(0).localEulerAngles.x,
                selectPartsTran.GetChild(0).localEulerAngles.y,
                selectPartsTran.GetChild(0).localEulerAngles.z,
                selectPartsTran.parent.parent.GetChild(0).localPosition.x,
                selectPartsTran.parent.parent.GetChild(0).localPosition.y,
                selectPartsTran.parent.parent.GetChild(0).localPosition.z,
                selectPartsTran.parent.parent.GetChild(0).localEulerAngles.x,
                selectPartsTran.parent.parent.GetChild(0).localEulerAngles.y,
                selectPartsTran.parent.parent.GetChild(0).localEulerAngles.z,
                _moduleChildParts.childPartsScaleX,
                _moduleChildParts.childPartsScaleY,
                _moduleChildParts.childPartsScaleZ,
                selectPartsTran.localEulerAngles.x,
                selectPartsTran.localEulerAngles.y,
                selectPartsTran.localEulerAngles.z,
                _moduleChildParts.moduleCenterX,
                _moduleChildParts.moduleCenterY,
                _moduleChildParts.moduleCenterZ,
                _moduleChildParts.moduleLeapX,
                _moduleChildParts.moduleLeapY,
                _moduleChildParts.moduleLeapZ,
                _moduleChildParts.moduleRollX,
                _moduleChildParts.moduleRollY,
                _moduleChildParts.moduleRollZ,
                _moduleChildParts.moduleScaleX,
                _moduleChildParts.moduleScaleY,
                _moduleChildParts.moduleScaleZ,
                _moduleChildParts.parentModuleId
                );
                _moduleChildParts = new Parts.SaveMobilityJsonData(
                _moduleChildParts.partsType,
                _moduleChildParts.moduleId,
                _moduleChildParts.jointChildPartsName,
                _moduleChildParts.childPartsName,
                (selectPartsTran.transform.parent.parent).GetComponentInChildren<Parts>().ColorId,
                _moduleChildParts.childPartsJointNo,
                _moduleChildParts.childPartsId,
                _moduleChildParts.parentPartsName,
                _moduleChildParts.parentPartsJointNo,
                _moduleChildParts.parentPartsId,
                selectPartsTran.GetChild(0).localEulerAngles.x,
                selectPartsTran.GetChild(0).localEulerAngles.y,
                selectPartsTran.GetChild(0).localEulerAngles.z,
                selectPartsTran.parent.parent.GetChild(0).localPosition.x,
                selectPartsTran.parent.parent.GetChild(0).localPosition.y,
                selectPartsTran.parent.parent.GetChild(0).localPosition.z,
                selectPartsTran.parent.parent.GetChild(0).localEulerAngles.x,
                selectPartsTran.parent.parent.GetChild(0).localEulerAngles.y,
                selectPartsTran.parent.parent.GetChild(0).localEulerAngles.z,
                _moduleChildParts.childPartsScaleX,
                _moduleChildParts.childPartsScaleY,
                _moduleChildParts.childPartsScaleZ,
                selectPartsTran.localEulerAngles.x,
                selectPartsTran.localEulerAngles.y,
                selectPartsTran.localEulerAngles.z,
                _moduleChildParts.moduleCenterX,
                _moduleChildParts.moduleCenterY,
                _moduleChildParts.moduleCenterZ,
                _moduleChildParts.moduleLeapX,
                _moduleChildParts.moduleLeapY,
                _moduleChildParts.moduleLeapZ,
                _moduleChildParts.moduleRollX,
                _moduleChildParts.moduleRollY,
                _moduleChildParts.moduleRollZ,
                _moduleChildParts.moduleScaleX,
                _moduleChildParts.moduleScaleY,
                _moduleChildParts.moduleScaleZ,
                _moduleChildParts.parentModuleId);
            }

            // Module case: selectPartsTran is ModuleLeap when its child 0, ModuleRoll, holds the
            // Module. The record under "Module"+id+number gets the module color and the live Leap
            // and Roll angles, and childCount is tested first so GetChild(0).GetChild(0) stays in
            // range.
            if(!(selectPartsTran.GetChild(0).childCount == 0) && selectPartsTran.tag == "Module" && (selectPartsTran.GetChild(0).GetChild(0)).GetComponent<Module>() != null)
            {
                Module _module = (selectPartsTran.GetChild(0).GetChild(0)).GetComponent<Module>();
                if (selectPartsTran.GetComponentInChildren<Parts>().m_SaveMobilityJsonData != null)
                {
                    Parts.SaveMobilityJsonData _moduleChildParts = selectPartsTran.GetComponentInChildren<Parts>().m_SaveMobilityJsonData;
                    string _name = "Module" + _module.m_moduleId + _module.m_ModuleNo;
                    ApiMobilityManager.Instance.newMobilityPartsList[_name] = new ApiMobilityManager.GetChildPartsList(
                    _moduleChildParts.partsType,
                    _moduleChildParts.moduleId,
                    _moduleChildParts.jointChildPartsName,
                    _moduleChildParts.childPartsName,
                    _module.moduleColorId,
                    _moduleChildParts.childPartsJointNo,
                    _moduleChildParts.childPartsId,
                    _moduleChildParts.parentPartsName,
                    _moduleChildParts.parentPartsJointNo,
                    _moduleChildParts.parentPartsId,
                    _moduleChildParts.childObjPositionX,
                    _moduleChildParts.childObjPositionY,
                    _moduleChildParts.childObjPositionZ,
                    _moduleChildParts.childPartsPositionX,
                    _moduleChildParts.childPartsPositionY,
                    _moduleChildParts.childPartsPositionZ,
                    _moduleChildParts.childPartsRotationX,
                    _moduleChildParts.childPartsRotationY,
                    _moduleChildParts.childPartsRotationZ,
                    _moduleChildParts.childPartsScaleX,
                    _moduleChildParts.childPartsScaleY,
                    _moduleChildParts.childPartsScaleZ,
                    _moduleChildParts.childLeapRotationX,
                    _moduleChildParts.childLeapRotationY,
                    _moduleChildParts.childLeapRotationZ,
                    _moduleChildParts.moduleCenterX,
                    _moduleChildParts.moduleCenterY,
                    _moduleChildParts.moduleCenterZ,
                    selectPartsTran.localEulerAngles.x,
                    selectPartsTran.localEulerAngles.y,
                    selectPartsTran.localEulerAngles.z,
                    selectPartsTran.GetChild(0).localEulerAngles.x,
                    selectPartsTran.GetChild(0).localEulerAngles.y,
                    selectPartsTran.GetChild(0).localEulerAngles.z,
                    _moduleChildParts.moduleScaleX,
                    _moduleChildParts.moduleScaleY,
                    _moduleChildParts.moduleScaleZ,
                    _moduleChildParts.parentModuleId);
                    _moduleChildParts = new Parts.SaveMobilityJsonData(
                    _moduleChildParts.partsType,
                    _moduleChildParts.moduleId,
                    _moduleChildParts.jointChildPartsName,
                    _moduleChildParts.childPartsName,
                    _module.moduleColorId,
                    _moduleChildParts.childPartsJointNo,
                    _moduleChildParts.childPartsId,
                    _moduleChildParts.parentPartsName,
                    _moduleChildParts.parentPartsJointNo,
                    _moduleChildParts.parentPartsId,
                    _moduleChildParts.childObjPositionX,
                    _moduleChildParts.childObjPositionY,
                    _moduleChildParts.childObjPositionZ,
                    _moduleChildParts.childPartsPositionX,
                    _moduleChildParts.childPartsPositionY,
                    _moduleChildParts.childPartsPositionZ,
                    _moduleChildParts.childPartsRotationX,
                    _moduleChildParts.childPartsRotationY,
                    _moduleChildParts.childPartsRotationZ,
                    _moduleChildParts.childPartsScaleX,
                    _moduleChildParts.childPartsScaleY,
                    _moduleChildParts.childPartsScaleZ,
                    _moduleChildParts.childLeapRotationX,
                    _moduleChildParts.childLeapRotationY,
                    _moduleChildParts.childLeapRotationZ,
                    _moduleChildParts.moduleCenterX,
                    _moduleChildParts.moduleCenterY,
                    _moduleChildParts.moduleCenterZ,
                    selectPartsTran.localEulerAngles.x,
                    selectPartsTran.localEulerAngles.y,
                    selectPartsTran.localEulerAngles.z,
                    selectPartsTran.GetChild(0).localEulerAngles.x,
                    selectPartsTran.GetChild(0).localEulerAngles.y,
                    selectPartsTran.GetChild(0).localEulerAngles.z,
                    _moduleChildParts.moduleScaleX,
                    _moduleChildParts.moduleScaleY,
                    _moduleChildParts.moduleScaleZ,
                    _moduleChildParts.parentModuleId);
                }
            }
        }
    }
    // 作成モードの時のパーツ情報
    public IEnumerator EditModuleRotationData(Transform selectPartsTran,GameObject selectPartsObj)
    {
        // Same reading of Leap, Roll and part as EditPartsRotationData, but only while a new
        // module is being built. It writes to newModuleChildPartsDic and the part's module record,
        // with Roll's angles in the three slots after the parent ids.
        yield return new WaitForSeconds(0.8f);
        // モジュールを作成モード中
        if ( ModuleManager.Instance.isCreatingNewModule == true)
        {
            if(selectPartsObj!=null)
            {
                // 格納しているデータ情報
                Parts.SaveModuleChildPartsData partsData = selectPartsObj.GetComponent<Parts>().m_SaveModuleChildPartsData;
                string dataName = selectPartsObj.GetComponent<Parts>().PartsName.ToString();
                if (dataName != string.Empty)
                {
                    ApiModuleManager.Instance.newModuleChildPartsDic[dataName] =
                        new ApiModuleManager.GetModuleChildPartsList(
                        partsData.childPartsName,
                        selectPartsObj.GetComponent<Parts>().ColorId,
                        partsData.childPartsJointNum,
                        partsData.childPartsId,
                        partsData.parentPartsName,
                        partsData.parentPartsJointNum,
                        partsData.parentPartsId,
                        selectPartsTran.GetChild(0).localEulerAngles.x,
                        selectPartsTran.GetChild(0).localEulerAngles.y,
                        selectPartsTran.GetChild(0).localEulerAngles.z,
                        selectPartsTran.parent.parent.GetChild(0).localPosition.x,
                        selectPartsTran.parent.parent.GetChild(0).localPosition.y,
                        selectPartsTran.parent.parent.GetChild(0).localPosition.z,
                        selectPartsTran.parent.parent.GetChild(0).localEulerAngles.x,
                        selectPartsTran.parent.parent.GetChild(0).localEulerAngles.y,
                        selectPartsTran.parent.parent.GetChild(0).localEulerAngles.z,
                        partsData.childPartsScaleX,
                        partsData.childPartsScaleY,
                        partsData.childPartsScaleZ,
                        selectPartsTran.localEulerAngles.x,
                        selectPartsTran.localEulerAngles.y,
                        selectPartsTran.localEulerAngles.z,
                        partsData.leapFixed
                        );
                    selectPartsObj.transform.GetComponent<Parts>().m_SaveModuleChildPartsData = new Parts.SaveModuleChildPartsData(
                        partsData.childPartsName,
                        selectPartsObj.GetComponent<Parts>().ColorId,
                        partsData.childPartsJointNum,
                        partsData.childPartsId,
                        partsData.parentPartsName,
                        partsData.parentPartsJointNum,
                        partsData.parentPartsId,
                        selectPartsTran.GetChild(0).localEulerAngles.x,
                        selectPartsTran.GetChild(0).localEulerAngles.y,
                        selectPartsTran.GetChild(0).localEulerAngles.z,
                        selectPartsTran.parent.parent.GetChild(0).localPosition.x,
                        selectPartsTran.parent.parent.GetChild(0).localPosition.y,
                        selectPartsTran.parent.parent.GetChild(0).localPosition.z,
                        selectPartsTran.parent.parent.GetChild(0).localEulerAngles.x,
                        selectPartsTran.parent.parent.GetChild(0).localEulerAngles.y,
                        selectPartsTran.parent.parent.GetChild(0).localEulerAngles.z,
                        partsData.childPartsScaleX,
                        partsData.childPartsScaleY,
                        partsData.childPartsScaleZ,
                        selectPartsTran.localEulerAngles.x,
                        selectPartsTran.localEulerAngles.y,
                        selectPartsTran.localEulerAngles.z,
                        partsData.leapFixed
                        );
                }
            }
        }
    }
    public void EditModuleActionData(Transform selectPartsTran)
    {
        // Only while a module is being built. The entry is rewritten from the stored record, with
        // the current m_bLeapFixed as 1 or 0.
        if(! ModuleManager.Instance.isCreatingNewModule)
        {
            return;
        }
        // 格納しているデータ情報
        Parts.SaveModuleChildPartsData partsData = m_SelectParts.GetComponent<Parts>().m_SaveModuleChildPartsData;
        string dataName = m_SelectParts.GetComponent<Parts>().PartsName.ToString();
        if (dataName != string.Empty)
        {
            ApiModuleManager.Instance.newModuleChildPartsDic[dataName] =
                new ApiModuleManager.GetModuleChildPartsList(
                partsData.childPartsName,
                partsData.childPartsColor,
                partsData.childPartsJointNum,
                partsData.childPartsId,
                partsData.parentPartsName,
                partsData.parentPartsJointNum,
                partsData.parentPartsId,
                partsData.childObjPositionX,
                partsData.childObjPositionY,
                partsData.childObjPositionZ,
                partsData.childPartsPositionX,
                partsData.childPartsPositionY,
                partsData.childPartsPositionZ,
                partsData.childPartsRotationX,
                partsData.childPartsRotationY,
                partsData.childPartsRotationZ,
                partsData.childPartsScaleX,
                partsData.childPartsScaleY,
                partsData.childPartsScaleZ,
                partsData.childLeapRotationX,
                partsData.childLeapRotationY,
                partsData.childLeapRotationZ,
		        (m_SelectParts.GetComponent<Parts>().m_bLeapFixed) ? 1 : 0	// m_bLeapFixed、bool → int型変換
                );
        }
    }

    //************************************************
    // 概要：サブカメラから拡大縮小
    // @param value : 拡大縮小するかの値
    // @return なし
    //************************************************
    public void OnPartsScale(float value)
    {
        // Adds value to all three axes of CreObj's scale, so 1.0 with 0.2 becomes 1.2 and a
        // negative value shrinks it. CreObj must exist, and no bounds are applied here.
        Vector3 scale = CreObj.transform.localScale;
        CreObj.transform.localScale = new Vector3(scale.x + value, scale.y + value, scale.z + value);
    }

    //************************************************
    // 概要：モビルモ画面からモビルモ動かすやアクションセット画面へ遷移 or パーツ制限数以上の場合は動かさない
    // @param なし
    // @return なし
    //************************************************
    public void OnModelingEnd()
    {
        // Any overflow blocks leaving the modeling step.
        if(LimitOverNum > 0)
        {   // パーツ制限を越えている場合は終了できない
            return;
        }
        if (m_Core != null)
        {
            _SetSelectParts(null);
            // パーツが一つ以下かつモジュールがない場合は先に進ませない、また一つだけモジュ-ルがある場合は
            // Type MOBILMO
            if (m_eCreateType == eCreateType.MOBILMO)
            {
                // Scans the children that GetChildren returns. Any Module sets hasModules, and a
                // Parts without MobPhysics found before any Module sets hasParts.
                GameObject[] children = m_ModelParent.GetChildren ();
                bool hasModules = false;
                bool hasParts = false;

                for (int i = 0; i < children.Length; i++)
                {
                    if (!hasModules && children[ i ].HasComponent<Module> ())
                    {
                        hasModules = true;
                    }
                    if (!hasParts && !hasModules && children[ i ].HasComponent<Parts> () && children[ i ].GetComponent<MobPhysics> () == null)
                    {   // 物理パーツ以外じゃないというチェック追加
                        hasParts = true;
                    }
                }
                if (hasModules)
                {   // モジュールがあるならパーツチェックはいらない

                    // モビルモであるならRollの中を調べて加える
                    int moduleAnimIdParts = 0;
                    // Each Module under the root goes into the Mobilmo's moduleList under
                    // int.Parse of its m_moduleAnimId, with keys already present skipped; "127"
                    // becomes 127.
                    Module[] moduleAnimIdAllParts = m_ModelParent.GetComponentsInChildren<Module>();
                    foreach(var tran in moduleAnimIdAllParts)
                    {   // アニメーションを格納するリストに一つずつ格納
                        moduleAnimIdParts = int.Parse (tran.GetComponent<Module>().m_moduleAnimId);
                        if(! m_ModelParent.GetComponent<Mobilmo>().moduleList.ContainsKey (moduleAnimIdParts))
                        {
                            m_ModelParent.GetComponent<Mobilmo>().moduleList.Add (moduleAnimIdParts, tran);
                        }
                    }
                    if (m_GridObj != null)
                    {
                        m_GridObj.SetActive (false);
                    }
                    // With modules present, the scene goes to ACTIONPARTSSET after hiding the
                    // grid, and all model renderers are turned off; SelectCreateMode turns them
                    // back on.
                    SceneManager.Instance.SceneChange(eSCENETYPE.ACTIONPARTSSET);
                    foreach(var render in CreateManager.Instance.m_ModelParent.GetComponentsInChildren<Renderer>())
                    {   // 安全のためモデルを非表示
                        render.enabled = false;
                    }
                }else if(hasParts){     // モビルモサイズ超過以外、アクションパーツもなく新規モビルモの場合には
                    // With only plain parts, the user is asked to confirm. OK runs the same
                    // registration and hiding but goes to NAME_NEW, and the back button does
                    // nothing.
                    UIManager.Instance.ShowDialog(Localization.LocalizeKey.D000_Create_Caption_Join_Actionparts,
                                                   Localization.LocalizeKey.D000_Create_Info_Join_Actionparts,
                                                   () =>
                                                   {
                                                       // モビルモであるならRollの中を調べて加える
                                                       int moduleAnimId = 0;
                                                       Module[] moduleAnimIdParts = m_ModelParent.GetComponentsInChildren<Module>();
                                                       foreach(var tran in moduleAnimIdParts)
                                                       {   // アニメーションを格納するリストに一つずつ格納
                                                           moduleAnimId = int.Parse (tran.GetComponent<Module>().m_moduleAnimId);
                                                           if(! m_ModelParent.GetComponent<Mobilmo>().moduleList.ContainsKey (moduleAnimId))
                                                           {
                                                               m_ModelParent.GetComponent<Mobilmo>().moduleList.Add (moduleAnimId, tran);
                                                           }
                                                       }
                                                       if (m_GridObj != null)
                                                       {
                                                           m_GridObj.SetActive (false);
                                                       }
                                                       SceneManager.Instance.SceneChange(eSCENETYPE.NAME_NEW);
                                                       foreach(var render in CreateManager.Instance.m_ModelParent.GetComponentsInChildren<Renderer>())
                                                       {   // 安全のためモデルを非表示
                                                           render.enabled = false;
                                                       }
                                                       return;
                                                   },
                                                   () =>
                                                   {   // 戻るボタン
                                                       return;
                                                   },
                                                   DIALOG_BACKGROUND_COLOR.WHITE, true, false);
                }
            }
            // Type MODULE
            if ( m_eCreateType == eCreateType.MODULE && 0 < m_sPartsNo)
            {
                // Module mode moves on to ACTION only when at least one part has been numbered.
                SceneManager.Instance.SceneChange(eSCENETYPE.ACTION);
            }
            // These clean-ups run after whichever branch above was taken, including when the
            // mobilmo had neither modules nor parts.
            ModuleManager.Instance.DeleteAllActionPartsInCreatePanel();

            if (CreObj != null)
            {
                Destroy(CreObj);        // 編集ウインドウからパーツを破棄
                CameraManager.Instance.CreateSubCamera(false);
            }
        }
    }
    /// <summary>
    /// Same teardown as CreateReset, minus the tutorial check, camera init, sub-camera rect and
    /// panel switch.
    /// </summary>
    private void EditReset()
    {
        ApiMobilityManager.Instance.newMobilityPartsList.Clear();
        ApiMobilityManager.Instance.newChildPartslist.Clear();
        GetComponent<DoubleTapPartsScaling>().Reset();
        m_sPartsNo = 0;
        modCnt = 0;
        LimitOverNum = 0;
        FlashingTWDic.Clear();
        MobilmoLimitErrorObj.SetActive(false);
        ModuleLimitErrorObj.SetActive(false);
        CanComplete(true);
        m_SubCameraHandler.Reset();
        if (CreObj != null)
        {
            Destroy(CreObj);
            CameraManager.Instance.CreateSubCamera(false);
        }
        if (m_ModelParent != null)
        {
            Destroy(m_ModelParent);
            m_Core = null;
        }
        m_SelectParts = null;
        SingletonMonoBehaviour<ColorManager>.Instance.BrightInit();
        Destroy(m_ModelParent);
        if (m_GridObj != null)
        {
            Destroy(m_GridObj);
        }

        ModuleManager.Instance.DeleteAllActionPartsInCreatePanel();
    }

    //************************************************
    // 概要：モビルモ画面から1個戻る
    // @param なし
    // @return なし
    //************************************************
    public void OnBackCoreSelect()
    {
        // During the tutorial the back button does nothing.
        if (TutorialManager.Instance.m_bIsTutorial)
        {   //チュートリアル中は何もしない
            return;
        }

        // Four dialogs, chosen by mode and by whether an existing model is being edited. When
        // creating, OK runs CreateReset and clears newModuleChildPartsDic. When editing, OK runs
        // EditReset, clears it, ends editing and returns to the previous page through
        // pressCreateBackButton(2).
        if (m_eCreateType == eCreateType.MOBILMO)
        {
            if (!isEditing)
            {
                UIManager.Instance.ShowDialog(LocalizeKey.D000_Move_To_Previous,
                                               LocalizeKey.D000_Create_Info_Back_Mobilmo_Modeling,
                () =>
                {   // 「OK」を押したコールバック
                    CreateReset();
                    // モジュール情報アクションの新規生成だけのみ情報を消す(いらないかもしれないけど、バグ回避)。
                    ApiModuleManager.Instance.newModuleChildPartsDic.Clear();
                },
                () =>
                {   // 「戻る」ボタン
                    return;
                },
                DIALOG_BACKGROUND_COLOR.WHITE, true, false);
            }
            else
            {           // 編集画面の場合は、ダイアログを返す表示にさせる。
                UIManager.Instance.ShowDialog(LocalizeKey.D000_Edit_Mobilmo_Caption_Return,
                                                LocalizeKey.D000_Edit_Mobilmo_Info_Return,
                () =>
                {   // 「OK」を押したコールバック
                    EditReset();
                    // モジュール情報アクションの新規生成だけのみ情報を消す(いらないかもしれないけど、バグ回避)。
                    ApiModuleManager.Instance.newModuleChildPartsDic.Clear();
                    SingletonMonoBehaviour<CreateManager>.Instance.isEditing = false;
                    // マイページに一つ前に戻る
                    MyPageManager.Instance.pressCreateBackButton(2);
                },
                () =>
                {   // 「戻る」ボタン
                    return;
                },
                DIALOG_BACKGROUND_COLOR.WHITE, true, false);
            }
        }
        else
        {
            if (!isEditing)
            {
                UIManager.Instance.ShowDialog(LocalizeKey.D000_Move_To_Previous,
                                               LocalizeKey.D000_Create_Info_Back_Actionparts_Modeling,
                () =>
                {   // 「OK」を押したコールバック
                    CreateReset();
                    // モジュール情報アクションの新規生成だけのみ情報を消す(いらないかもしれないけど、バグ回避)。
                    ApiModuleManager.Instance.newModuleChildPartsDic.Clear();
                },
                () =>
                {   // 「戻る」ボタン
                    return;
                },
                DIALOG_BACKGROUND_COLOR.WHITE, true, false);
            }
            else
            {
                UIManager.Instance.ShowDialog(LocalizeKey.D000_Edit_Actionparts_Caption_Return,
                                                LocalizeKey.D000_Edit_Actionparts_Info_Return,
                () =>
                {   // 「OK」を押したコールバック
                    EditReset();
                    // モジュール情報アクションの新規生成だけのみ情報を消す(いらないかもしれないけど、バグ回避)。
                    ApiModuleManager.Instance.newModuleChildPartsDic.Clear();
                    SingletonMonoBehaviour<CreateManager>.Instance.isEditing = false;
                    // マイページに一つ前に戻る
                    MyPageManager.Instance.pressCreateBackButton(2);//モジュール編集の場合は遷移先をアクションにする。
                },
                () =>
                {   // 「戻る」ボタン
                    return;
                },
                DIALOG_BACKGROUND_COLOR.WHITE, true, false);
            }
        }
    }

    //************************************************
    // 概要：ジョイント表示切り替え m_ModelParentの子たちをon/off
    // @param bool:on ジョイントのオンオフ
    // @return なし
    //************************************************
    public void ActiveJoint(bool on)
    {
        // Passing true includes inactive joints, so every Joint under the root is switched to the
        // requested state.
        Joint[] jointParents = m_ModelParent.GetComponentsInChildren<Joint>(true);
        foreach(var jointPa in jointParents)
        {
            jointPa.gameObject.SetActive(on);
        }
    }

    //************************************************
    // 概要：作成エリア内のパーツのx位置を0にして画面中央に寄せる
    // @param なし
    // @return なし
    //************************************************
    public void ToScreenCenterInCoreParts()
    {
        // Sets local x to 0 on each transform tagged "Parts" under m_CreateArea. The loop ends one
        // short of the array, so the last transform is not checked.
        Transform[] childrenTran = m_CreateArea.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childrenTran.Length - 1; i++)
        {   //プレハブのなかのパーツの位置も内部で反転してるから、親を反転するだけでズレを修正する
            if (childrenTran[i].gameObject.tag == "Parts") 
            {
                Vector3 pos = childrenTran[i].gameObject.transform.localPosition;
                childrenTran[i].gameObject.transform.localPosition = new Vector3(0 , pos.y, pos.z);
            }
        }
    }

    //************************************************
    // 概要：保存した画像のキーを代入
    // @param key : 画像のキー
    // @return なし
    //************************************************
    public void SetActionIcon(string key)
    {
        // m_Module is only assigned by SetCore in MODULE mode.
        m_Module.iconKey = key;
    }

    //************************************************
    // 概要：作成モードに戻ってくる時に各パーツ表示させる。
    // @param なし
    // @return なし
    //************************************************
    public void SelectCreateMode()
    {
        // Undoes what OnModelingEnd hid: model renderers and grid come back, and the panel
        // matching the current mode is shown.
        m_ColorMgr.m_selectObject.Clear();
        if (m_ModelParent != null)
        {
            foreach (var render in SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent.GetComponentsInChildren<Renderer>())
            {
                render.enabled = true;
            }
        }
        if (m_GridObj != null)
        {
            m_GridObj.SetActive (true);
        }
        if (SingletonMonoBehaviour<CreateManager>.Instance
            .m_eCreateType == eCreateType.MOBILMO)
        {
            Mobilmo.SetActive (true);
            Module.SetActive (false);
        }
        else if (SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MODULE)
        {
            Module.SetActive (true);
            Mobilmo.SetActive (false);
        }
    }

    //***********************************************
    //追加回転する速さのセット
    //***********************************************
    public void AddRotateSet(float value)
    {
        // The core is excluded; any other selected part gets the new rotate speed.
        if (m_SelectParts.GetComponent<Parts>() != null && m_SelectParts != m_Core )
        {
            m_SelectParts.GetComponent<Parts>().addRotateParameter = value;
        }
    }

    //初期化
    public void InitCreatePanel()
    {
        // Resets scaling and then the connection panel of the current mode.
        GetComponent<DoubleTapPartsScaling>().Reset();
        if (m_eCreateType == eCreateType.MOBILMO)
        {
            MobilmoConect.Reset();
        }
        else
        {
            ModuleConect.Reset();
        }
    }

    //完成するか常に判定
    public IEnumerator CheckMobilmoOfParts()
    {
        // Runs 0.3 seconds after being started. While LimitOverNum is above 0 it leaves the button
        // as jointLimit set it; otherwise the button is enabled if any transform under the root
        // has Parts without MobPhysics.
        yield return new WaitForSeconds(0.3f);
        bool isHaved = false; // 物理パーツじゃないパーツが最低一つあるかどうか
        if(LimitOverNum > 0)
        {
            yield break;
        }
        foreach(Transform tran in m_ModelParent.GetComponentsInChildren<Transform>())
        {
            if(tran.GetComponent<Parts>() && tran.GetComponent<MobPhysics>() == null)
            {   // 物理パーツじゃないパーツがいるなら完成可にしてリターン
                CanComplete(true);
                isHaved = true;
                break;
            }
        }
        if(! isHaved)
        {   // モビルモの中にないなら
            CanComplete(false);
        }
    }
    //動かす,次へボタンの変更
    private void CanComplete(bool ok)
    {
        // Opaque white marks the button as ready and gray at 0.3 alpha marks it blocked. Element 0
        // of m_MobilmoPanel.CompleteButton is used for mobilmo mode and element 1 for module mode.
        if(ok)
        {
            if(m_eCreateType == eCreateType.MOBILMO)
            {
                m_MobilmoPanel.CompleteButton[0].GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            else
            {
                m_MobilmoPanel.CompleteButton[1].GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
        }
        else
        {
            if(m_eCreateType == eCreateType.MOBILMO)
            {
                m_MobilmoPanel.CompleteButton[0].GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.3f);
            }
            else
            {
                m_MobilmoPanel.CompleteButton[1].GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.3f);
            }
        }
    }
    public void jointLimit(Transform obj)
    {
        // Module mode counts every part in the model. With 9 parts, the warning shows, the button
        // grays, obj flashes, LimitOverNum goes up by one and each part's "Joint" container is
        // hidden. Every later connection made while still over the limit adds one more.
        if(m_eCreateType==eCreateType.MODULE)
        {
            Parts[] allModuleParts = m_ModelParent.GetComponentsInChildren<Parts>();
            if(allModuleParts.Length>LimitPartsNum)
            {
                ModuleLimitErrorObj.SetActive(true);
                CanComplete(false);
                FlashingAlpha(obj);
                LimitOverNum++;
                foreach(var part in allModuleParts)
                {
                    part.transform.FindChild ("Joint").gameObject.SetActive(false);
                }
            }
        }
        if(m_eCreateType == eCreateType.MOBILMO)
        {
            // Mobilmo mode walks up to the wrapper hanging from the core, the same way
            // OnSelectDelete does, and counts only that branch.
            Transform rootTran = obj;
            while (true)
            {
                if (rootTran.parent.parent.parent.parent == null)
                {   //ルートになるまで回す
                    break;
                }
                if (rootTran.parent.parent.parent.parent.gameObject == m_ModelParent)
                {
                    Parts[] allMobilmoParts = rootTran.GetComponentsInChildren<Parts>();
                    if (allMobilmoParts.Length > LimitPartsNum)
                    {
                        LimitOverNum++;
                        Debug.Log("LimitOverNum" + LimitOverNum);
                        MobilmoLimitErrorObj.SetActive(true);
                        CanComplete(false);
                        //赤く点滅
                        if (obj.tag == "Module")
                        {
                            // A module's parts each flash; a plain part flashes alone.
                            foreach (var part in obj.GetComponentsInChildren<Parts>())
                            {
                                FlashingAlpha(part.transform);
                            }
                        }
                        else
                        {
                            FlashingAlpha(obj);
                        }
                        foreach (var part in allMobilmoParts)
                        {
                            part.transform.FindChild("Joint").gameObject.SetActive(false);
                        }
                    }
                    break;
                }
                rootTran = rootTran.parent;
            }
        }
    }
    private void FlashingAlpha(Transform obj)
    {
        // Renderer.material gives a per-object copy, so only this part flashes.
        Material mats = obj.GetComponent<MeshRenderer>().material;
        Color defColor = mats.GetColor("_EmissionColor");
        float r = defColor.r * 0.2f;
        float g = defColor.g * 0.2f;
        float b = defColor.b * 0.2f;
        // Fades emission toward 20% of its own value and back every 0.6 seconds, looping forever
        // (-1, Yoyo); for example, (1, 0.5, 0) dims to (0.2, 0.1, 0). Killing the tween runs
        // OnKill, which restores the original emission.
        Tween CurrentTween = DOTween.To(() => mats.GetColor("_EmissionColor"), color => mats.SetColor("_EmissionColor", color), new Color(r,g,b,1.0f), 0.6f)
        .SetEase(Ease.Linear)
        .SetLoops(-1,LoopType.Yoyo)
        .OnKill(()=> {
            mats.SetColor("_EmissionColor",defColor);
            return;
        });
        // Dictionary.Add throws if the same object is already flashing.
        FlashingTWDic.Add(obj.gameObject, CurrentTween);
    }
}
