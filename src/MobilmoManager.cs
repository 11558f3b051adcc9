/*
 * Rebuilds mobilmo GameObject hierarchies from JSON blueprints and hands them to the player,
 * MyPage, radar, recording-playback or action-setting views. Each builder follows the same path.
 * It creates a root "Mobilmo" with a Rigidbody, a Mobilmo component and a FixedJoint, and puts the
 * core part under "ChildObj0". Each child entry, in list order, then becomes either a Parts prefab
 * hung under Center/Leap/Roll pivots or a ModuleManager-built module hung under
 * ModuleCenter/ModuleLeap/ModuleRoll, attached by searching the hierarchy for the parent's
 * temporary name. Afterwards Joint-bearing objects are deactivated, temporary names are reset and
 * registered action poses are mapped onto Module components. The builders are coroutines that
 * yield while module JSON is fetched and built, and they share this singleton's fields with
 * Update, which refreshes recorded mobilmos every 30 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Singleton holding the state shared by all builder coroutines. Every builder yields during module
/// steps and writes shared fields such as recreatedModuleObj, ModuleCenter and the counters, so two
/// builders running at the same time can overwrite each other's intermediate values.
/// </summary>
public class MobilmoManager : SingletonMonoBehaviour<MobilmoManager> {
#region [Prefab Variable]
	[SerializeField] public string mobilmoJson;//設計図格納用
	[SerializeField] public string myMobilmoJson;
	/// <summary>
	/// Holds the module object most recently taken from ModuleManager._moduleObject by
	/// reCreateMobilmo, reCreateMyMobilmo and reCreateActionSetingMobilmo. It is overwritten for
	/// every module entry, so after a loop it refers to whichever module was built last. The radar
	/// branch of reCreateMyMobilmo animates that object.
	/// </summary>
	[SerializeField] private GameObject recreatedModuleObj = null;//モジュール用オブジェクト格納（モビリモ）
    /// <summary>
    /// Counterpart of recreatedModuleObj for recordingRecreateMobility. After each nearmob item is
    /// built, its current value is added to deleteModuleList so DestroyNearmobObject can remove it.
    /// </summary>
    [SerializeField] private GameObject recoredModuleObj = null;
	/// <summary>
	/// Set by reCreateMobilmo to the new root only in the WORLD or MINIGAME_PLAY scenes, and only
	/// when isTouchRecoredObject is false.
	/// </summary>
	[SerializeField] public GameObject worldMobilmoObj = null;//World上にいるモビリモ格納用
	public string testJson;
	/// <summary>
	/// Mobility id of the nearmob item currently being built by recordingRecreateMobility. It is
	/// copied into Mobilmo.m_nearMobUserId and into each plain part's Parts.mobilityId, so after
	/// the loop it holds the last item's id.
	/// </summary>
	public int recMobilityId;//kari

    /// <summary>
    /// Mobilmo component that reSettingRecMobilmoAction fills with action dictionaries; it is
    /// reassigned on every call.
    /// </summary>
    private Mobilmo recMobilmo;
#endregion

#region [Mobilmo Generation Variable]
	/// <summary>
	/// Counts modules built during reCreateMobilmo and reCreateActionSetingMobilmo. It is reset to
	/// zero at the start of reCreateMyMobilmo and reCreateActionSetingMobilmo and after a build
	/// hands off to WORLD or MYPAGE, so it holds a count only while a build is in progress.
	/// </summary>
	private int m_moduleCount = 0;
	/// <summary>
	/// Module count for the nearmob item currently being built; it is reset to zero at the start of
	/// each item.
	/// </summary>
	private int m_recModuleCount = 0;
	/// <summary>
	/// Roots of the recorded mobilmos placed by recordingRecreateMobility. DestroyNearmobObject
	/// destroys them and replaces the list, Hide/DisplayNearmobObject toggle them, and its Count is
	/// compared with the item count to raise isRecreateRecoredObjEnd.
	/// </summary>
	public List<GameObject> nearmobObjList = new List<GameObject>();
    /// <summary>
    /// Objects queued for destruction with the nearmob batch: each item's root plus the value
    /// recoredModuleObj held after that item was built. DestroyNearmobObject destroys them and
    /// clears the list.
    /// </summary>
    private List<GameObject> deleteModuleList = new List<GameObject>();
	/// <summary>
	/// Distinct part prefab names seen by reCreateMyMobilmo; a name counts toward m_iPartsCount
	/// only the first time it appears. It is cleared once per call, not per mobility, so a name
	/// already seen in an earlier mobility of the same list adds nothing to a later one's count.
	/// </summary>
	private ArrayList partsNameAL = new ArrayList();
	[HideInInspector] public Vector3 moduleScale = new Vector3();
	/// <summary>
	/// Seconds counted by Update since the last nearmob batch finished. At 30 or more the batch is
	/// rebuilt; it is reset to zero while action setting is active and whenever the scene is not
	/// WORLD.
	/// </summary>
	public float reRecoredTimer = 0.0f;
	/// <summary>
	/// Per-mobility part tally in reCreateMyMobilmo. The core counts 1, each part name not yet in
	/// partsNameAL counts 1 and each module counts 1, e.g. a core, two parts of one new prefab and
	/// one module give 3. The value is copied to MyPageMobilmoItem.UsedPartsCount.
	/// </summary>
	[HideInInspector] public int m_iPartsCount = 0;
#endregion

	/// <summary>
	/// When true, reCreateMobilmo builds the mobilmo without making it the player's. It skips
	/// Mobilmo.m_CoreObj, the PlayerMobilmoManager assignments, the saved start position,
	/// worldMobilmoObj and the nearmob request.
	/// </summary>
	public bool isTouchRecoredObject;

	private void Start () {

	}
	/// <summary>
	/// Selection counter used by reCreateMyMobilmo when the server reports exactly two mobilities.
	/// It keeps its value across calls and is zeroed only when the count is not 2.
	/// </summary>
	private int reModCnt = 0;
	/// <summary>
	/// 1-based index of the list entry reCreateMyMobilmo is building; it is reset to 0 at the start
	/// of each call.
	/// </summary>
	private int mobilityCnt = 0;
	private GameObject mobilmo  = null;
	/// <summary>
	/// reCreateMyMobilmo writes the part instance, its pivots and ModuleCenter into these fields
	/// instead of locals. The other builders declare same-named locals, which hide these fields
	/// inside their methods.
	/// </summary>
	private GameObject childPartsObj  = null;
	private GameObject ChildCenter  = null;
	private GameObject ChildLeap  = null;
	private GameObject ChildRoll  = null;
	private GameObject ModuleCenter  = null;
	/// <summary>
	/// Number of entries the server returned for reCreateMyMobilmo, taken before the list is
	/// padded; it is not updated in the BILMO_RADER scene.
	/// </summary>
	public int m_mobilmoCount = 0;
	/// <summary>
	/// Parent for the MyPage mobilmos. A new one is created on every non-radar reCreateMyMobilmo
	/// call.
	/// </summary>
	public GameObject myMobilmoArea = null;

	private int recordingPoseDataCount = 0;

	/* 指定したアクション用構造体にいつでもアクセスできるように */
	private void reSettingMobilmoAction (GameObject playerMobilmoObject, string json, Mobilmo actionMobilmo) {
		// Re-parses the mobility JSON and, for each registered motion, collects the Module
		// components that the poses name. A pose matches a module when the pose's integer key,
		// converted to a string, equals Module.m_moduleAnimId; for example key 123 matches a
		// module whose id is "123". Matches go into ActionA, ActionB, ActionX or ActionY according
		// to the pose path, and every match also goes into moduleList; "AllAction" poses fill
		// moduleList only. Run it after the hierarchy is complete and active, because
		// GetComponentsInChildren without arguments skips inactive objects.
		var wwwData = MiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
		GetMobilityModel _getMobilityModel = new GetMobilityModel();
		_getMobilityModel.DeSerialize(wwwData);

        //モビリティの登録アクション確認
        foreach (GetMobilityRegisterdMotionList registerdMotionData in _getMobilityModel._mobility_registerMotion_list)
		{
            // Each motion entry can hold several pose paths; the five path checks below are
            // independent, so an entry is tested against every label.
            foreach (GetMobilityRegisterMotionListMotionData registerdMotionListData in registerdMotionData._mobility_registerMotionList_motionData) {
                //Aの登録アクション確認
                if (registerdMotionListData.mobility_registerdMotionList_motionData_pose_Path == "ActionA") {

                    foreach (GetMobilityRegisterMotionListPoseData registerdActionAPoseListData in registerdMotionListData._mobility_registerMotionList_poseData) {
                        //設定が有ったらアクション用構造体を作成
                        foreach (Transform partsObject in playerMobilmoObject.GetComponentsInChildren<Transform>()) {
                            if (partsObject.GetComponent<Module>()) {
                                if (registerdActionAPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue.ToString() == partsObject.GetComponent<Module>().m_moduleAnimId) {
                                    int moduleKeyValue = registerdActionAPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue;

                                    // Dictionary.Add throws on a duplicate key. This check keeps
                                    // the first module found for a key and lets repeated pose
                                    // entries for the same key pass without error.
                                    if (!actionMobilmo.ActionA.ContainsKey(moduleKeyValue)) {
                                            actionMobilmo.ActionA.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                    //モジュールリストにも格納
                                    if (!actionMobilmo.moduleList.ContainsKey(moduleKeyValue)) {
                                        actionMobilmo.moduleList.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                }
                            }
                        }
                    }
                }
                //Bの登録アクション確認
                if (registerdMotionListData.mobility_registerdMotionList_motionData_pose_Path == "ActionB") {
                    foreach (GetMobilityRegisterMotionListPoseData registerdActionBPoseListData in registerdMotionListData._mobility_registerMotionList_poseData) {
                        //設定が有ったらアクション用構造体を作成
                        foreach (Transform actionModuleObject in playerMobilmoObject.GetComponentsInChildren<Transform>()) {
                            if (actionModuleObject.GetComponent<Module>()) {
                                if (registerdActionBPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue.ToString() == actionModuleObject.GetComponent<Module>().m_moduleAnimId) {
                                    int moduleKeyValue = registerdActionBPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue;

                                    if (!actionMobilmo.ActionB.ContainsKey(moduleKeyValue)) {
                                            actionMobilmo.ActionB.Add(moduleKeyValue, actionModuleObject.GetComponent<Module>());
                                    }

                                    //モジュールリストにも格納
                                    if (!actionMobilmo.moduleList.ContainsKey(moduleKeyValue)) {
                                        actionMobilmo.moduleList.Add(moduleKeyValue, actionModuleObject.GetComponent<Module>());
                                    }

                                }
                            }
                        }
                    }
                }
                //Xの登録アクション確認
                if (registerdMotionListData.mobility_registerdMotionList_motionData_pose_Path == "ActionX") {
                    foreach (GetMobilityRegisterMotionListPoseData registerdActionXPoseListData in registerdMotionListData._mobility_registerMotionList_poseData) {
                        //設定が有ったらアクション用構造体を作成
                        foreach (Transform partsObject in playerMobilmoObject.GetComponentsInChildren<Transform>()) {
                            if (partsObject.GetComponent<Module>()) {
                                // Writes every candidate key and module id pair to the error log
                                // while ActionX poses are matched; the other actions do not log.
                                Debug.LogError(registerdActionXPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue.ToString()  + "#####" + partsObject.GetComponent<Module>().m_moduleAnimId);
                                if (registerdActionXPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue.ToString() == partsObject.GetComponent<Module>().m_moduleAnimId) {

                                    int moduleKeyValue = registerdActionXPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue;
                                    if (!actionMobilmo.ActionX.ContainsKey(moduleKeyValue)) {
                                            actionMobilmo.ActionX.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                    //モジュールリストにも格納
                                    if (!actionMobilmo.moduleList.ContainsKey(moduleKeyValue)) {
                                        actionMobilmo.moduleList.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                }
                            }
                        }
                    }
                }
                //Yの登録アクション確認
                if (registerdMotionListData.mobility_registerdMotionList_motionData_pose_Path == "ActionY") {
                    foreach (GetMobilityRegisterMotionListPoseData registerdActionYPoseListData in registerdMotionListData._mobility_registerMotionList_poseData) {
                        //設定が有ったらアクション用構造体を作成
                        foreach (Transform partsObject in playerMobilmoObject.GetComponentsInChildren<Transform>()) {
                            if (partsObject.GetComponent<Module>()) {
                                if (registerdActionYPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue.ToString() == partsObject.GetComponent<Module>().m_moduleAnimId) {

                                    int moduleKeyValue = registerdActionYPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue;
                                    if (!actionMobilmo.ActionY.ContainsKey(moduleKeyValue)) {
                                            actionMobilmo.ActionY.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                    //モジュールリストにも格納
                                    if (!actionMobilmo.moduleList.ContainsKey(moduleKeyValue)) {
                                        actionMobilmo.moduleList.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                }
                            }
                        }
                    }
                }

                //AllActionの登録アクション確認
                if (registerdMotionListData.mobility_registerdMotionList_motionData_pose_Path == "AllAction") {
                    // Poses under "AllAction" register their modules in moduleList only and create
                    // no per-action entry.
                    foreach (GetMobilityRegisterMotionListPoseData registerdAllActionPoseListData in registerdMotionListData._mobility_registerMotionList_poseData) {
                        //設定が有ったらアクション用構造体を作成
                        foreach (Transform partsObject in playerMobilmoObject.GetComponentsInChildren<Transform>()) {
                            if (partsObject.GetComponent<Module>()) {
                                if (registerdAllActionPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue.ToString() == partsObject.GetComponent<Module>().m_moduleAnimId) {

                                    int moduleKeyValue = registerdAllActionPoseListData.mobility_registerdMotionList_motionData_poseData_poseKeyValue;

                                    //モジュールリストにも格納
                                    if (!actionMobilmo.moduleList.ContainsKey(moduleKeyValue)) {
                                        actionMobilmo.moduleList.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }
                                }
                            }
                        }
                    }
                }
            }
		}
	}

	/// <summary>
	/// Same matching as reSettingMobilmoAction, but it takes an already parsed nearmob item and
	/// writes into the Mobilmo on recordingMobilmoObject, stored in recMobilmo. Only the ActionA,
	/// ActionB, ActionX and ActionY paths are handled; "AllAction" poses are not read here.
	/// </summary>
	private void reSettingRecMobilmoAction(GameObject recordingMobilmoObject, NearmobItemsModel model)
	{
		// Store the target's component first; the loops below write into it through the field.
		recMobilmo = recordingMobilmoObject.GetComponent<Mobilmo>();
        //モビリティの登録アクション確認
        foreach (GetNearmobRegisterdMotionList registerdMotionData in model._nearmob_registerMotion_list) {
            foreach (GetNearmobRegisterMotionListMotionData registerdMotionListData in registerdMotionData._nearmob_registerMotionList_motionData) {
                //Aの登録アクション確認
				if (registerdMotionListData.nearmob_registerdMotionList_motionData_pose_Path == "ActionA") {

					foreach (GetNearmobRegisterMotionListPoseData registerdActionAPoseListData in registerdMotionListData._nearmob_registerMotionList_poseData) {
                        //設定が有ったらアクション用構造体を作成
                        foreach (Transform partsObject in recordingMobilmoObject.GetComponentsInChildren<Transform>()) {
                            if (partsObject.GetComponent<Module>()) {
                                if (registerdActionAPoseListData.nearmob_registerdMotionList_motionData_poseData_poseKeyValue.ToString() == partsObject.GetComponent<Module>().m_moduleAnimId) {
                                    int moduleKeyValue = registerdActionAPoseListData.nearmob_registerdMotionList_motionData_poseData_poseKeyValue;

                                    if (!recMobilmo.ActionA.ContainsKey(moduleKeyValue)) {
                                        recMobilmo.ActionA.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                    //モジュールリストにも格納
                                    if (!recMobilmo.moduleList.ContainsKey(moduleKeyValue)) {
                                        recMobilmo.moduleList.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                }
                            }
                        }
                    }
                }
                //Bの登録アクション確認
				if (registerdMotionListData.nearmob_registerdMotionList_motionData_pose_Path == "ActionB") {
					foreach (GetNearmobRegisterMotionListPoseData registerdActionBPoseListData in registerdMotionListData._nearmob_registerMotionList_poseData) {
                        //設定が有ったらアクション用構造体を作成
                        foreach (Transform actionModuleObject in recordingMobilmoObject.GetComponentsInChildren<Transform>()) {
                            if (actionModuleObject.GetComponent<Module>()) {
                                if (registerdActionBPoseListData.nearmob_registerdMotionList_motionData_poseData_poseKeyValue.ToString() == actionModuleObject.GetComponent<Module>().m_moduleAnimId) {
                                    int moduleKeyValue = registerdActionBPoseListData.nearmob_registerdMotionList_motionData_poseData_poseKeyValue;

                                    if (!recMobilmo.ActionB.ContainsKey(moduleKeyValue)) {
                                        recMobilmo.ActionB.Add(moduleKeyValue, actionModuleObject.GetComponent<Module>());
                                    }

                                    //モジュールリストにも格納
                                    if (!recMobilmo.moduleList.ContainsKey(moduleKeyValue)) {
                                        recMobilmo.moduleList.Add(moduleKeyValue, actionModuleObject.GetComponent<Module>());
                                    }

                                }
                            }
                        }
                    }
                }
                //Xの登録アクション確認
				if (registerdMotionListData.nearmob_registerdMotionList_motionData_pose_Path == "ActionX") {
					foreach (GetNearmobRegisterMotionListPoseData registerdActionXPoseListData in registerdMotionListData._nearmob_registerMotionList_poseData) {
                        //設定が有ったらアクション用構造体を作成
                        foreach (Transform partsObject in recordingMobilmoObject.GetComponentsInChildren<Transform>()) {
                            if (partsObject.GetComponent<Module>()) {
                                if (registerdActionXPoseListData.nearmob_registerdMotionList_motionData_poseData_poseKeyValue.ToString() == partsObject.GetComponent<Module>().m_moduleAnimId) {

                                    int moduleKeyValue = registerdActionXPoseListData.nearmob_registerdMotionList_motionData_poseData_poseKeyValue;
		                            if (!recMobilmo.ActionX.ContainsKey(moduleKeyValue)) {
		                                recMobilmo.ActionX.Add(moduleKeyValue, partsObject.GetComponent<Module>());
		                            }

		                            //モジュールリストにも格納
		                            if (!recMobilmo.moduleList.ContainsKey(moduleKeyValue)) {
		                                recMobilmo.moduleList.Add(moduleKeyValue, partsObject.GetComponent<Module>());
		                            }

                                }
                            }
                        }
                    }
				}
                //Yの登録アクション確認
				if (registerdMotionListData.nearmob_registerdMotionList_motionData_pose_Path == "ActionY") {
					foreach (GetNearmobRegisterMotionListPoseData registerdActionYPoseListData in registerdMotionListData._nearmob_registerMotionList_poseData) {
                        //設定が有ったらアクション用構造体を作成
                        foreach (Transform partsObject in recordingMobilmoObject.GetComponentsInChildren<Transform>()) {
                            if (partsObject.GetComponent<Module>()) {
                                if (registerdActionYPoseListData.nearmob_registerdMotionList_motionData_poseData_poseKeyValue.ToString() == partsObject.GetComponent<Module>().m_moduleAnimId) {

                                    int moduleKeyValue = registerdActionYPoseListData.nearmob_registerdMotionList_motionData_poseData_poseKeyValue;
                                    if (!recMobilmo.ActionY.ContainsKey(moduleKeyValue)) {
                                        recMobilmo.ActionY.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                    //モジュールリストにも格納
                                    if (!recMobilmo.moduleList.ContainsKey(moduleKeyValue)) {
                                        recMobilmo.moduleList.Add(moduleKeyValue, partsObject.GetComponent<Module>());
                                    }

                                }
                            }
                        }
                    }
                }
            }
		}	
	}
	/// <summary>
	/// Builds a single mobility from a GetMobilityModel JSON and, unless isTouchRecoredObject is
	/// set, makes it the player's mobilmo. Children are processed in list order, so every entry's
	/// parent must already have been built by an earlier entry. The coroutine yields while a
	/// module's JSON is fetched and while ModuleManager builds the module. After the build, the
	/// scene type decides whether the mobilmo goes to the world planet with a nearmob request or
	/// stays on MyPage.
	/// </summary>
	public IEnumerator reCreateMobilmo (string json) {

		//////--outResponse--//////

		var wwwData = MiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
		// The model is parsed again later by reSettingMobilmoAction from the same json string.
		GetMobilityModel _getMobilityModel = new GetMobilityModel();
		_getMobilityModel.DeSerialize(wwwData);
	
#region [モビリモ生成部分]
		//モビリモ本体格納用のオブジェクトを生成
		GameObject mobilmo = new GameObject("Mobilmo");
		
		//生成したオブジェクトへのコンポーネント追加
		Rigidbody mobilmoRigid = mobilmo.AddComponent<Rigidbody>();
		// The root body is dynamic but ignores gravity. When the core has no Rigidbody, a
		// kinematic one is added below and joined to this root through the FixedJoint.
		mobilmoRigid.isKinematic = false;
		mobilmoRigid.useGravity = false;
		Mobilmo m_mobilimo = mobilmo.AddComponent<Mobilmo>();
		FixedJoint mobilFixed = mobilmo.AddComponent<FixedJoint>();

		m_mobilimo.mobilmoId = _getMobilityModel.mobility_Mobility_Id;
		m_mobilimo.mobilityName = _getMobilityModel.mobility_name;
		m_mobilimo.m_userName = _getMobilityModel.mobility_createdUser_Name;
		m_mobilimo.m_userRank = _getMobilityModel.mobility_createdUser_Rank;
		m_mobilimo.createdUserId = _getMobilityModel.mobility_createdUser_Id;
		// Prize ids arrive as MiniJSON objects and are converted with Convert.ToInt32; a value
		// that is not numeric throws and ends the coroutine.
		foreach (var prized in _getMobilityModel.mobility_prized_list) {
			int apiPrizedMasterId = Convert.ToInt32(prized);
			mobilmo.GetComponent<Mobilmo>().PrizedMasterIdList.Add(apiPrizedMasterId);
		}

		// The name "ChildObj0" is the key that child entries use to find the core. The module
		// attach step also compares parent names with "ChildObj0" followed by a part's parentNo.
		GameObject coreChildObj = new GameObject("ChildObj0");
		coreChildObj.transform.parent = mobilmo.transform;

		// The prefab path is "Parts/" plus the core name. If no resource exists there,
		// Resources.Load returns null and Instantiate throws.
		GameObject m_CreObj = Instantiate(Resources.Load("Parts/" + _getMobilityModel.mobility_coreParts_Name)) as GameObject;
		// "PartsNone" only raises m_bCoreNone; the named prefab is still instantiated and
		// configured like any core.
		if(_getMobilityModel.mobility_coreParts_Name  == "PartsNone") {
			m_mobilimo.m_bCoreNone = true;
		}
		if (!isTouchRecoredObject) {
			m_mobilimo.m_CoreObj = m_CreObj;
		}
		// Reading .material gives this renderer its own material instance, so the colour changes
		// below do not alter the shared asset or other mobilmos.
		Material coreMat = m_CreObj.GetComponent<MeshRenderer>().material;

		// The _EMISSION keyword must be on for the emission colour set next to show on the
		// Standard shader. The colour id indexes ColorManager.ColorRGBA, so an id outside that
		// collection throws.
		coreMat.EnableKeyword("_EMISSION");
		coreMat.SetColor("_Color", Color.gray);
		coreMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[_getMobilityModel.mobility_coreParts_Color]);
		coreMat.SetFloat("_Metallic", 0.7f);
		coreMat.SetFloat("_Glossiness", 0.4f);

		m_CreObj.transform.parent = coreChildObj.transform;

		m_CreObj.transform.localScale = new Vector3 (_getMobilityModel.mobility_corePartsScale_X, 
													 _getMobilityModel.mobility_corePartsScale_Y, 
													 _getMobilityModel.mobility_corePartsScale_Z);
		
		m_CreObj.GetComponent<Collider>().material = CreateManager.Instance.MobilityPhysicMaterial;
		// The core is marked as connected from the start; child parts are not marked here.
		m_CreObj.GetComponent<Parts>().m_bIsConnect = true;
		//コアRigidBodyの生成と設定
		if(!m_CreObj.GetComponent<Rigidbody>()) {
			// Only when the prefab has no Rigidbody is a kinematic, gravity-free body added and
			// linked to the root's FixedJoint. A prefab that brings its own Rigidbody leaves
			// connectedBody unset.
			Rigidbody コアRigidBody = m_CreObj.AddComponent<Rigidbody>();
			コアRigidBody.isKinematic = true;
			コアRigidBody.useGravity = false;
			コアRigidBody.collisionDetectionMode = CollisionDetectionMode.Continuous;
			mobilFixed.connectedBody = コアRigidBody;
		}

		// Each entry is either "Parts" or "Module". Entries are applied in order, and parent
		// lookup searches only what has been built so far.
		foreach (GetMobilityChildPartsListModel child in _getMobilityModel._mobility_childParts_list) {
			if(child.mobility_childPartsList_Parts_Type == "Parts") {
				GameObject ChildObj = new GameObject("ChildObj");
				// The holder is named "ChildObj" plus the child id, e.g. id 3 gives "ChildObj3".
				ChildObj.name = ChildObj.name + child.mobility_childPartsList_childParts_Id;
				Debug.LogError("///=="  +  ChildObj.name);
				// Locals declared here hide the fields of the same names for this branch.
				GameObject childPartsObj = Instantiate(Resources.Load("Parts/" + child.mobility_childPartsList_childParts_Name)) as GameObject;
				childPartsObj.transform.parent = ChildObj.transform;
				childPartsObj.GetComponent<Parts>().mobilityId = _getMobilityModel.mobility_Mobility_Id;
				childPartsObj.GetComponent<Parts>().mobilityName = _getMobilityModel.mobility_name;
				float childPartsScaleX = child.mobility_childPartsList_childParts_scale_X;
				float childPartsScaleY = child.mobility_childPartsList_childParts_scale_Y;
				float childPartsScaleZ = child.mobility_childPartsList_childParts_scale_Z;
				childPartsObj.transform.localScale = new Vector3 (childPartsScaleX, childPartsScaleY, childPartsScaleZ);
				// The prefab's second child gets "Child" plus the id, e.g. "Child3", so later
				// entries can find this part as their parent by name. The final pass resets these
				// names to "Child".
				childPartsObj.transform.GetChild(1).name = "Child" + child.mobility_childPartsList_childParts_Id;
				Material ChildMat = childPartsObj.GetComponent<MeshRenderer>().material;
				ChildMat.EnableKeyword("_EMISSION");
				ChildMat.SetColor("_Color", Color.gray);
				ChildMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[child.mobility_childPartsList_childParts_Color]);
				ChildMat.SetFloat("_Metallic", 0.7f);
				ChildMat.SetFloat ("_Glossiness", 0.4f);	
				// rollId stores the parent part's id.
				childPartsObj.GetComponent<Parts>().rollId = child.mobility_childPartsList_parentParts_Id;

				childPartsObj.GetComponent<Collider>().material = CreateManager.Instance.MobilityPhysicMaterial;
				// Pivot chain Center → Leap → Roll under the holder. The part prefab itself stays
				// a direct child of the holder, beside Center rather than inside it.
				GameObject ChildCenter = new GameObject("Center");
				ChildCenter.transform.parent = ChildObj.transform;

				GameObject ChildLeap = new GameObject("Leap");
				ChildLeap.transform.parent = ChildCenter.transform;

				GameObject ChildRoll = new GameObject("Roll");
				ChildRoll.transform.parent = ChildLeap.transform;
				ChildRoll.transform.localPosition = Vector3.zero;
				ChildRoll.transform.localEulerAngles  = Vector3.zero;
				// The Roll pivot temporarily carries the parent id, e.g. "Roll5". The final pass
				// renames each Leap's first child back to "Roll".
				ChildRoll.name = "Roll" + child.mobility_childPartsList_parentParts_Id;
				// Parts keeps a direct reference to its Roll pivot.
				childPartsObj.GetComponent<Parts>().m_RollTrans = ChildRoll.transform;
				// The pivots get kinematic, gravity-free bodies, so physics does not move them.
				Rigidbody Center = ChildCenter.AddComponent<Rigidbody>();
				Center.isKinematic = true;
				Center.useGravity = false;

				Rigidbody Leap = ChildLeap.AddComponent<Rigidbody>();
				Leap.isKinematic = true;
				Leap.useGravity = false;

				Rigidbody Roll = ChildRoll.AddComponent<Rigidbody>();
				Roll.isKinematic = true;
				Roll.useGravity = false;

				// The part's own body is left dynamic (isKinematic defaults to false) with gravity
				// off and continuous collision detection.
				Rigidbody partRigid = childPartsObj.gameObject.AddComponent<Rigidbody>();
				partRigid.useGravity = false;
				partRigid.collisionDetectionMode = CollisionDetectionMode.Continuous;

				// Joint index on the parent part where this part attaches; the try block below
				// reuses it.
				int parentPartsJointNo = child.mobility_childPartsList_parentPartsJoint_No;
				// Snapshot of the hierarchy before reparenting. The new holder still sits at scene
				// root, so it cannot match itself.
				Transform[] partsTra = mobilmo.GetComponentsInChildren<Transform>();
				foreach(Transform partsObject in partsTra) {
					// Every transform whose name equals the stored parent name is handled. If
					// several match, the holder is reparented each time and the last match
					// decides. If none match, the holder stays at scene root.
					if(partsObject.name == child.mobility_childPartsList_parentParts_Name) {
						ChildObj.transform.parent = partsObject.gameObject.transform;
						// The matched transform's own parent must have a child named "Joint" whose
						// children are indexed by joint number. If it has none, FindChild returns
						// null and the lookup throws.
						ChildObj.transform.position = partsObject.gameObject.transform.parent.transform.FindChild("Joint").GetChild(parentPartsJointNo).transform.position;
						// The holder ends up at the matched transform's local origin with zero
						// rotation.
						ChildObj.transform.localPosition = Vector3.zero;
						ChildObj.transform.localEulerAngles = Vector3.zero;
						// The part's offset and rotation are local to the holder, restored from
						// the saved blueprint values.
						childPartsObj.transform.localPosition = 
							new Vector3(child.mobility_childPartsList_childParts_position_X,  
										child.mobility_childPartsList_childParts_position_Y,  				
									 	child.mobility_childPartsList_childParts_position_Z);


						childPartsObj.transform.localRotation = 
							Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
											 child.mobility_childPartsList_childParts_rotation_Y, 
											 child.mobility_childPartsList_childParts_rotation_Z);

						// Joint numbers index the children of each "Joint" transform; an index
						// past the last child throws.
						Transform childPartsJointTransform = childPartsObj.transform.FindChild("Joint").GetChild(child.mobility_childPartsList_childPartsJoint_No).transform;
						Transform parentPartsJointTransform = partsObject.gameObject.transform.parent.transform.FindChild("Joint").GetChild(child.mobility_childPartsList_parentPartsJoint_No).transform;

						// Center is moved onto the child part's joint and turned so its up axis
						// matches the parent joint's up axis.
						ChildCenter.transform.position = childPartsJointTransform.position;
						ChildCenter.transform.up = parentPartsJointTransform.up;

						// Leap shares Center's position and then takes the saved leap rotation
						// relative to Center.
						ChildLeap.transform.position = childPartsJointTransform.position;
						ChildLeap.transform.localRotation = 
							Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X, 
											 child.mobility_childPartsList_childLeap_rotation_Y, 
											 child.mobility_childPartsList_childLeap_rotation_Z);


						// Roll keeps a zero offset inside Leap and only receives the saved roll
						// rotation.
						ChildRoll.transform.localRotation = 
							Quaternion.Euler(child.mobility_childPartsList_childRoll_rotation_X,
											 child.mobility_childPartsList_childRoll_rotation_Y,
											 child.mobility_childPartsList_childRoll_rotation_Z);
					}
				}
				// Recomputes the pivots from the Parts joint lists. The parent part is found two
				// levels above the holder: matched transform, then its parent. When this succeeds,
				// Leap ends with zero local rotation, replacing the saved leap rotation applied
				// above.
				try{
					// If no parent matched, the holder's parent is null and this line throws,
					// which sends control to the catch.
					childPartsObj.GetComponent<Parts>().parentJoint = ChildObj.transform.parent.parent.GetComponent<Parts>().m_PartsJointList[child.mobility_childPartsList_parentPartsJoint_No].transform;
					ChildCenter.transform.position = childPartsObj.GetComponent<Parts>().m_PartsJointList[child.mobility_childPartsList_childPartsJoint_No].transform.position;
					ChildCenter.transform.up = childPartsObj.GetComponent<Parts>().parentJoint.up;
					ChildLeap.transform.position = childPartsObj.GetComponent<Parts>().m_PartsJointList[child.mobility_childPartsList_childPartsJoint_No].transform.position;
					ChildLeap.transform.localEulerAngles = Vector3.zero;

				}
				catch {
					// Cleans up after a failed attach by removing one stray parentless part
					// holder; see DeleteAllPartsWreckage.
					DeleteAllPartsWreckage();
				}
			}

			// A "Module" entry builds a whole sub-assembly through ModuleManager and hangs it
			// under its own pivot chain.
			if (child.mobility_childPartsList_Parts_Type == "Module") {
				// The scale is written to the shared ModuleManager before the module is built.
				ModuleManager.Instance.moduleScale = new Vector3 (child.mobility_childPartsList_module_scale_X,
																  child.mobility_childPartsList_module_scale_Y,
																  child.mobility_childPartsList_module_scale_Z);
				
				// Pivot chain ModuleCenter → ModuleLeap → ModuleRoll. All three are tagged
				// "Module", so FindCollapseObject can find them if they are left parentless.
				GameObject ModuleCenter = new GameObject("ModuleCenter");
				ModuleCenter.tag = ("Module");
				GameObject ModuleLeap = new GameObject("ModuleLeap");
				ModuleLeap.tag = ("Module");
				ModuleLeap.transform.parent = ModuleCenter.transform;
				ModuleLeap.transform.localPosition = Vector3.zero;
				ModuleLeap.transform.localEulerAngles = Vector3.zero;

				GameObject ModuleRoll = new GameObject("ModuleRoll");
				ModuleRoll.tag = ("Module");
				ModuleRoll.transform.parent = ModuleLeap.transform;
				ModuleRoll.transform.localPosition = Vector3.zero;
				ModuleRoll.transform.localEulerAngles = Vector3.zero;

				ModuleManager moduleMgr = ModuleManager.Instance;

				int parentPartsJointNo = child.mobility_childPartsList_parentPartsJoint_No;
				string moduleJson = string.Empty;
				// Negative ids select built-in module JSON by index -id - 1, e.g. -3 reads
				// defualtModuleJsons[2]. Ids below -8, and id 0, leave moduleJson empty.
				if (child.mobility_childPartsList_Module_Id < 0){
					if(child.mobility_childPartsList_Module_Id == -1) {
						moduleJson = moduleMgr.defualtModuleJsons[0];
					}
					if(child.mobility_childPartsList_Module_Id == -2) {
						moduleJson = moduleMgr.defualtModuleJsons[1];
					}
					if(child.mobility_childPartsList_Module_Id == -3) {
						moduleJson = moduleMgr.defualtModuleJsons[2];
					}
					if(child.mobility_childPartsList_Module_Id == -4) {
						moduleJson = moduleMgr.defualtModuleJsons[3];
					}
					if(child.mobility_childPartsList_Module_Id == -5) {
						moduleJson = moduleMgr.defualtModuleJsons[4];
					}
					if(child.mobility_childPartsList_Module_Id == -6) {
						moduleJson = moduleMgr.defualtModuleJsons[5];
					}
					if(child.mobility_childPartsList_Module_Id == -7) {
						moduleJson = moduleMgr.defualtModuleJsons[6];
					}
					if(child.mobility_childPartsList_Module_Id == -8) {
						moduleJson = moduleMgr.defualtModuleJsons[7];
					}
				}
				else if (child.mobility_childPartsList_Module_Id > 0) {
					// The shared result field is cleared before the request, so a value left over
					// from an earlier fetch cannot end the wait below.
					ApiModuleManager.Instance.getModuleJson = string.Empty;
					// Downloaded module JSON is cached in PlayerPrefs under the id's string; a
					// cached entry skips the request.
					if (PlayerPrefs.HasKey(child.mobility_childPartsList_Module_Id.ToString())) {
						moduleJson = PlayerPrefs.GetString(child.mobility_childPartsList_Module_Id.ToString());
					} else {
						ApiModuleManager.Instance.GetRecreateModuleResponse(child.mobility_childPartsList_Module_Id.ToString());
						// Waits frame by frame until ApiModuleManager fills getModuleJson. If the
						// request never fills it, this coroutine never resumes.
						yield return new WaitUntil(() => ApiModuleManager.Instance.getModuleJson != string.Empty);
						moduleJson = ApiModuleManager.Instance.getModuleJson;
					}
				}
				// Runs ModuleManager's builder to completion before continuing; the built object
				// is read back from its _moduleObject field.
				yield return StartCoroutine(moduleMgr.waitCreateModuleObject(moduleJson, false, false));
				m_moduleCount++;
				//-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-
				recreatedModuleObj = moduleMgr._moduleObject;
				// Zeroed while the object still belongs to its old parent; it is placed again once
				// the attach point is found.
				recreatedModuleObj.transform.localPosition = new Vector3(0, 0, 0);
				recreatedModuleObj.SetActive(true);
				// Hanging the module under ModuleRoll makes the pivot rotations applied later move
				// it as one piece.
				recreatedModuleObj.transform.parent = ModuleRoll.transform;
				recreatedModuleObj.GetComponent<Module>().m_moduleId = child.mobility_childPartsList_Module_Id.ToString();
				// The animation id is the module id followed by the child part name. This is the
				// string reSettingMobilmoAction compares with pose keys.
				recreatedModuleObj.GetComponent<Module>().m_moduleAnimId = child.mobility_childPartsList_Module_Id.ToString() + child.mobility_childPartsList_childParts_Name;
				recreatedModuleObj.GetComponent<Module>().m_ModuleObj = recreatedModuleObj;
				recreatedModuleObj.GetComponent<Module>().m_parentModuleNo = child.mobility_childPartsList_parentModule_Id;
				recreatedModuleObj.GetComponent<Module>().childPartsName = child.mobility_childPartsList_childParts_Name;
				recreatedModuleObj.GetComponent<Module>().moduleColorId = child.mobility_childPartsList_childParts_Color;
				// Links the module back to the Mobilmo being built.
				recreatedModuleObj.GetComponent<Module>().ParentMobilmo = mobilmo.GetComponent<Mobilmo>();
				// Colour id 0 keeps the module's own materials; any other id recolours every Parts
				// renderer inside it.
				if (recreatedModuleObj.GetComponent<Module>().moduleColorId != 0) {
					foreach (Parts modulePartsMat in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
						Material ChildMat = modulePartsMat.GetComponent<MeshRenderer>().material;
						ChildMat.EnableKeyword("_EMISSION");
						ChildMat.SetColor("_Color", Color.gray);
						ChildMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[child.mobility_childPartsList_childParts_Color]);
						ChildMat.SetFloat("_Metallic", 0.7f);
						ChildMat.SetFloat ("_Glossiness", 0.4f);	
					}
				}
				int modulePartsCnt = 0;
				// The id field is a comma list. The loop walks it backwards from the second-last
				// element, so the last element is always dropped: "5,6,7," splits into
				// ["5","6","7",""] and yields ["7","6","5"], while "5,6,7" yields ["6","5"].
				string[] partsIdIndex = child.mobility_childPartsList_childParts_Id.ToString().Split(',');
				List<string> partsIdList = new List<string>();
				for (int i = partsIdIndex.Length - 1; i >= 1; i--) {
					partsIdList.Add(partsIdIndex[i-1]);
				}

				// Gathers the second child of every Parts under ModuleCenter in hierarchy order;
				// these are the nodes renamed below.
				List<GameObject> modulePartsList = new List<GameObject>();
				foreach (Transform modulePartsTra in ModuleCenter.GetComponentsInChildren<Transform>()) {
					if (modulePartsTra.GetComponent<Parts>()) {
						modulePartsList.Add(modulePartsTra.GetChild(1).gameObject);
					}
				}

				// The i-th Parts found takes the i-th id as its "Child" name and parentNo. There
				// must be at least as many ids as Parts, or the index throws and the coroutine
				// ends.
				for (int i = 0;i < modulePartsList.Count; i++) {
					modulePartsList[i].name = "Child" + partsIdList[i];
					modulePartsList[i].transform.parent.GetComponent<Parts>().parentNo = int.Parse(partsIdList[i]);
				}


				// Finds where the module attaches by checking every transform of the mobilmo
				// against three patterns. A Parts whose "ChildObj0" plus parentNo equals the
				// stored name is a part inside an earlier module. A transform named like the
				// root's first child is the core. Any other name match is resolved through the
				// module seven levels up or through the matched transform itself.
				foreach (Transform partsObject in mobilmo.GetComponentsInChildren<Transform>()) {
					if (partsObject.GetComponent<Parts>() != null) {
						// Example: a Parts with parentNo 4 matches the stored parent name
						// "ChildObj04".
						if ("ChildObj0" + partsObject.GetComponent<Parts>().parentNo == child.mobility_childPartsList_parentParts_Name) {
							Debug.Log(partsObject.name);
							// GetComponentInParent checks the Parts object itself and then its
							// ancestors.
							if (partsObject.GetComponentInParent<Module>() != null) {
								// The new module hangs under the first child of the parent
								// module's object.
								ModuleCenter.transform.parent = partsObject.GetComponentInParent<Module>().transform.GetChild(0);

								if (partsObject.transform.GetComponent<Parts>() != null) {
									recreatedModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.GetComponent<Parts>();
								}

								// The module child whose holder name equals the stored joint child
								// name is tied to the parent part's joint at parentPartsJointNo
								// and recorded as JointChildParts.
								foreach(Parts moduleChildParts in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
									GameObject childObj = moduleChildParts.transform.parent.gameObject;
									if(childObj.name == child.mobility_childPartsList_jointChildParts_Name) {
										childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
										recreatedModuleObj.GetComponent<Module>().JointChildParts = childObj.GetChild(0).transform;
									}
								}
							}
							// Every branch ends by restoring the same six saved values.
							// ModuleCenter takes the saved center offset and the child leap
							// rotation; ModuleLeap, ModuleRoll and the module take their own saved
							// values.
							ModuleCenter.transform.localPosition = new Vector3(child.mobility_childPartsList_moduleCenter_position_X,
																			   child.mobility_childPartsList_moduleCenter_position_Y,
																			   child.mobility_childPartsList_moduleCenter_position_Z);
							
							ModuleCenter.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X,
																					child.mobility_childPartsList_childLeap_rotation_Y,
																					child.mobility_childPartsList_childLeap_rotation_Z);
							ModuleLeap.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleLeap_rotation_X,
																				  child.mobility_childPartsList_moduleLeap_rotation_Y,
																				  child.mobility_childPartsList_moduleLeap_rotation_Z);
							ModuleRoll.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleRoll_rotation_X,
																				child.mobility_childPartsList_moduleRoll_rotation_Y,
																				child.mobility_childPartsList_moduleRoll_rotation_Z);
							recreatedModuleObj.transform.localPosition = new Vector3(child.mobility_childPartsList_childParts_position_X,
																					 child.mobility_childPartsList_childParts_position_Y,
																					 child.mobility_childPartsList_childParts_position_Z);
							recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
																						  child.mobility_childPartsList_childParts_rotation_Y,
																						  child.mobility_childPartsList_childParts_rotation_Z);
						}
					}

					// This check runs even when the Parts test above already matched, so one
					// transform can take both paths.
					if (partsObject.name == child.mobility_childPartsList_parentParts_Name) {
						// The root's first child is "ChildObj0", created before any entry, so this
						// branch means the module sits on the core.
						if (child.mobility_childPartsList_parentParts_Name == mobilmo.transform.GetChild(0).name) {
							// Reparents only when the matched transform's parent carries no
							// Module; the placement values below are applied either way.
							if (!partsObject.transform.parent.GetComponent<Module>()) {
								ModuleCenter.transform.parent = partsObject;

								if (partsObject.transform.GetChild(0).GetComponent<Parts>() != null) {
									recreatedModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.GetChild(0).GetComponent<Parts>();
								}

								foreach (Parts moduleChildParts in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
									GameObject childObj = moduleChildParts.transform.parent.gameObject;
									if(childObj.name == child.mobility_childPartsList_jointChildParts_Name) {
										childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
										recreatedModuleObj.GetComponent<Module>().JointChildParts = childObj.GetChild(0).transform;
									}
								}
							}
							ModuleCenter.transform.localPosition = new Vector3(child.mobility_childPartsList_moduleCenter_position_X,
																			   child.mobility_childPartsList_moduleCenter_position_Y,
																			   child.mobility_childPartsList_moduleCenter_position_Z);
							ModuleCenter.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X,
																					child.mobility_childPartsList_childLeap_rotation_Y,
																					child.mobility_childPartsList_childLeap_rotation_Z);
							ModuleLeap.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleLeap_rotation_X,
																				  child.mobility_childPartsList_moduleLeap_rotation_Y,
																				  child.mobility_childPartsList_moduleLeap_rotation_Z);
							ModuleRoll.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleRoll_rotation_X,
																				child.mobility_childPartsList_moduleRoll_rotation_Y,
																				child.mobility_childPartsList_moduleRoll_rotation_Z);
							recreatedModuleObj.transform.localPosition = new Vector3(child.mobility_childPartsList_childParts_position_X,
																					 child.mobility_childPartsList_childParts_position_Y,
																					 child.mobility_childPartsList_childParts_position_Z);
							recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
																						  child.mobility_childPartsList_childParts_rotation_Y,
																						  child.mobility_childPartsList_childParts_rotation_Z);
						}else {
							// Looks for the owning Module exactly seven levels above the matched
							// transform. A transform with fewer ancestors reaches null and throws
							// here.
							Module parentModule = partsObject.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>();
							if (parentModule != null) {
								// The parent module's childPartsName must equal the stored parent
								// module id written as a string before this module attaches.
								if(partsObject.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>().childPartsName == child.mobility_childPartsList_parentModule_Id.ToString()) {
									//モジュールの何個目Partsにつくか
									Transform pp = partsObject.transform;
									
									if(pp.name == child.mobility_childPartsList_parentParts_Name) {
										ModuleCenter.transform.parent = pp;	
									}

									// The parent Parts is taken as the first child three levels
									// above the matched transform.
									if (pp.parent.parent.parent.GetChild(0).GetComponent<Parts>() != null) {
										recreatedModuleObj.GetComponent<Module>().ParentParts = pp.parent.parent.parent.GetChild(0).GetComponent<Parts>();
									}

									foreach(Parts moduleChildParts in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
										GameObject childObj = moduleChildParts.transform.parent.gameObject;
										if(childObj.name == child.mobility_childPartsList_jointChildParts_Name) {
											// The joint owner is read four levels above the new
											// parent of ModuleCenter.
											if (ModuleCenter.transform.parent.parent.parent.parent.GetChild(0) != null) {
												childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.parent.parent.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
											}
											recreatedModuleObj.GetComponent<Module>().JointChildParts = childObj.GetChild(0).transform;
										}
									}
									ModuleCenter.transform.localPosition = new Vector3(child.mobility_childPartsList_moduleCenter_position_X,
																					   child.mobility_childPartsList_moduleCenter_position_Y,
																					   child.mobility_childPartsList_moduleCenter_position_Z);
									ModuleCenter.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X,
																							child.mobility_childPartsList_childLeap_rotation_Y,
																							child.mobility_childPartsList_childLeap_rotation_Z);
									ModuleLeap.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleLeap_rotation_X,
																						  child.mobility_childPartsList_moduleLeap_rotation_Y,
																						  child.mobility_childPartsList_moduleLeap_rotation_Z);
									ModuleRoll.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleRoll_rotation_X,
																						  child.mobility_childPartsList_moduleRoll_rotation_Y,
																						  child.mobility_childPartsList_moduleRoll_rotation_Z);
									recreatedModuleObj.transform.localPosition = new Vector3(child.mobility_childPartsList_childParts_position_X,
																							 child.mobility_childPartsList_childParts_position_Y,
																							 child.mobility_childPartsList_childParts_position_Z);
									recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
																								  child.mobility_childPartsList_childParts_rotation_Y,
																								  child.mobility_childPartsList_childParts_rotation_Z);
								}
							}
							else {
								// With no Module seven levels up, the module attaches directly to
								// the matched transform, unless that transform's parent is a
								// Module.
								if (!partsObject.transform.parent.GetComponent<Module>()) {
									ModuleCenter.transform.parent = partsObject;

									if (partsObject.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>() != null) {
										recreatedModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>();
									}
									
									foreach(Parts moduleChildParts in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
										GameObject childObj = moduleChildParts.transform.parent.gameObject;
										if(childObj.name == child.mobility_childPartsList_jointChildParts_Name) {
											childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.parent.parent.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
											recreatedModuleObj.GetComponent<Module>().JointChildParts = childObj.GetChild(0).transform;
										}
									}
								}
								ModuleCenter.transform.localPosition = new Vector3(child.mobility_childPartsList_moduleCenter_position_X,
								                                                   child.mobility_childPartsList_moduleCenter_position_Y,
								                                                   child.mobility_childPartsList_moduleCenter_position_Z);
								ModuleCenter.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X,
								                                                        child.mobility_childPartsList_childLeap_rotation_Y,
								                                                        child.mobility_childPartsList_childLeap_rotation_Z);
								ModuleLeap.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleLeap_rotation_X,
								                                                      child.mobility_childPartsList_moduleLeap_rotation_Y,
								                                                      child.mobility_childPartsList_moduleLeap_rotation_Z);
								ModuleRoll.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleRoll_rotation_X,
								                                                      child.mobility_childPartsList_moduleRoll_rotation_Y,
								                                                      child.mobility_childPartsList_moduleRoll_rotation_Z);
								recreatedModuleObj.transform.localPosition = new Vector3(child.mobility_childPartsList_childParts_position_X,
								                                                         child.mobility_childPartsList_childParts_position_Y,
								                                                         child.mobility_childPartsList_childParts_position_Z);
								recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
								                                                              child.mobility_childPartsList_childParts_rotation_Y,
								                                                              child.mobility_childPartsList_childParts_rotation_Z);
							}
						}
					}
				}
				// If no pattern matched, ModuleCenter is still parentless and is destroyed here
				// together with any other parentless "Module"-tagged object.
				FindCollapseObject(ModuleCenter);
			}
		}
#endregion

		// The true argument includes inactive objects. Every GameObject in the mobilmo that
		// carries any Joint component is deactivated.
		Joint[] jointParents = mobilmo.transform.GetComponentsInChildren<Joint>(true);
		for(int i = 0; i < jointParents.Length; i++) {
			jointParents[i].gameObject.SetActive(false);	
		}
		
		// Resets the temporary lookup names: each Parts' second child back to "Child" and each
		// Leap's first child back to "Roll". Objects deactivated above are skipped because this
		// search ignores inactive objects.
		foreach (Transform partsObject in mobilmo.GetComponentsInChildren<Transform>()) {
			if(partsObject.GetComponent<Parts>()) {
				partsObject.GetComponent<Parts>().transform.GetChild(1).name = "Child";
			}
			if(partsObject.name == "Leap") {
				partsObject.transform.GetChild(0).name = "Roll";
			}
		}

		// In MYPAGE, m_CoreObj first gets the whole root. The next block replaces it with the core
		// part unless isTouchRecoredObject is set.
		if(SceneManager.Instance.m_SceneType == eSCENETYPE.MYPAGE) {
			PlayerMobilmoManager.Instance.m_CoreObj = mobilmo;
		}

		if(!isTouchRecoredObject) {
			PlayerMobilmoManager.Instance.m_MobilmoObj = mobilmo;
			PlayerMobilmoManager.Instance.m_CoreObj = m_CreObj;
			PlayerMobilmoManager.Instance.playerMobilmo = mobilmo.GetComponent<Mobilmo>();
			// Hands control to the Mobilmo component once PlayerMobilmoManager holds the new root
			// and core.
			PlayerMobilmoManager.Instance.playerMobilmo.ChangeWorldMobilmo();		
		}

		// The saved start point is used only when a main mobility exists and all three coordinates
		// are nonzero; e.g. (0, 5, 3) is ignored because X is 0. The same vector is also stored as
		// m_vSavePos.
		if(ApiUserManager.Instance.mainMobilityId != 0 && ApiUserManager.Instance.startPositionX != 0 && ApiUserManager.Instance.startPositionY != 0 && ApiUserManager.Instance.startPositionZ != 0 && isTouchRecoredObject == false) {
			PlayerMobilmoManager.Instance.m_vSavePos = mobilmo.transform.localPosition = new Vector3(ApiUserManager.Instance.startPositionX, ApiUserManager.Instance.startPositionY, ApiUserManager.Instance.startPositionZ);
		}

		// Each active Module gets its default animation after placement.
		foreach (Transform moduleTra in mobilmo.GetComponentsInChildren<Transform>()) {
			if (moduleTra.GetComponent<Module>()) {
				moduleTra.GetComponent<Module>().SetDefaultAnim();
			}
		}

		// In WORLD or MINIGAME_PLAY the mobilmo moves to the planet, counters reset, actions are
		// mapped and a nearmob request follows outside the tutorial.
		if(SceneManager.Instance.m_SceneType == eSCENETYPE.WORLD || SceneManager.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY) {
			StartCoroutine(MyPageManager.Instance.MobilityToWorld(false));
			CameraManager.Instance.InitSceneCamera(SceneManager.Instance.m_SceneType);

			// Both module counters return to zero so the next build starts from zero.
			m_moduleCount = 0;
			CreateManager.Instance.modCnt = 0;
			
			if(isTouchRecoredObject == false) {
				PlayerMobilmoManager.Instance.playerMobilmo = mobilmo.GetComponent<Mobilmo>();
			}

			// Parenting to the planet happens after MobilityToWorld has been started and the
			// camera initialised.
			mobilmo.transform.parent = WorldManager.Instance.m_Planet;

			if(isTouchRecoredObject == false) {
				worldMobilmoObj = mobilmo;	
			}

			// Actions are mapped on PlayerMobilmoManager's current mobilmo. When
			// isTouchRecoredObject is true, that is the mobilmo assigned earlier, not the one just
			// built.
			reSettingMobilmoAction(PlayerMobilmoManager.Instance.m_MobilmoObj, json, PlayerMobilmoManager.Instance.playerMobilmo);

			// In the tutorial only the loading screen is closed; otherwise the nearmob request is
			// sent, whose response presumably feeds recordingRecreateMobility.
			if (TutorialManager.Instance.m_bIsTutorial) {
				UIManager.Instance.SetLoading(false);				
			}else {	
				if(isTouchRecoredObject == false) {
					ApiNearmobManager.Instance.GetNearmobResponse();
				}
			}
		}

		// On MyPage, actions are mapped onto the player's Mobilmo and the root is exposed as
		// mobilityObject.
		if(SceneManager.Instance.m_SceneType == eSCENETYPE.MYPAGE) {
			reSettingMobilmoAction(PlayerMobilmoManager.Instance.playerMobilmo.gameObject, json, PlayerMobilmoManager.Instance.playerMobilmo);
			PlayerMobilmoManager.Instance.mobilityObject = mobilmo;
			m_moduleCount = 0;
		}

	}
	
	//画像化したオブジェクト再復元用
	public IEnumerator reCreateMyMobilmo (string json, bool isRader) {

		// Builds every mobility of a GetMyMobilityModel list. For MyPage (isRader false) they are
		// placed under a new MyMobilmoArea and recorded as MyPageMobilmoItem entries; for the
		// radar they are placed in ApiRaderManager slots with a looping animation. Counters and
		// the part-name set are reset here, once per call.
		m_moduleCount = 0;
		mobilityCnt = 0;
		partsNameAL.Clear();

		//////--outResponse--//////

		var wwwData = MiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
		GetMyMobilityModel _getMyMobilityModel = new GetMyMobilityModel();
		_getMyMobilityModel.DeSerialize(wwwData);

		// The count is overwritten only outside the BILMO_RADER scene, before the list is padded.
		if (SceneManager.Instance.m_SceneType != eSCENETYPE.BILMO_RADER) {
			m_mobilmoCount = 0;
			m_mobilmoCount = _getMyMobilityModel._myMobility_itemModel_list.Count;
		}

		// This is the model's own list, so the padding below also changes
		// _myMobility_itemModel_list.
		List<MyMobilityItemsModel> mobilityList = _getMyMobilityModel._myMobility_itemModel_list;
        if (!isRader) {
            // Pads to at least three entries by putting the last entry first and the first entry
            // last: [A] becomes [A,A,A] and [A,B] becomes [B,A,B,A]. An empty list throws at
            // mobilityList[0].
            if (mobilityList.Count <
                3) {//AlbumMovRenderで動画撮影時に画像切り替え時のスキンチェンジのタイミングとレティクルを当てたアニメーション再生タイミングを司るイベントにコルーチンを使用しているためMobilityが3つ以上必要
                MyMobilityItemsModel temp_model_first = mobilityList[0];

                MyMobilityItemsModel temp_model_last = mobilityList[mobilityList.Count - 1];

                mobilityList.Insert(0, temp_model_last);
                mobilityList.Add(temp_model_first);
            }

            // A fresh area object is created on every non-radar call.
            myMobilmoArea = new GameObject("MyMobilmoArea");
        }
        foreach (MyMobilityItemsModel itemModel in mobilityList) {
			// 1-based position of this entry, used for SelectNo and radar slots.
			mobilityCnt++;
            if (!isRader) {
                // The shared user-name label shows each entry's creator in turn, so after the loop
                // it shows the last one.
                ApiUserManager.Instance._userNameText.text = itemModel.myMobility_items_createdUser_Name;
            }

			#region [モビリモ生成部分]
			//モビリモ本体格納用のオブジェクトを生成
			GameObject mobilmo = new GameObject("Mobilmo");
			// Radar mobilmos have no area object here; they are reparented to the radar area
			// later.
			if (!isRader) {
				mobilmo.transform.parent = myMobilmoArea.transform;
			}
			// Built while inactive. The radar branch activates it at the end; MyPage mobilmos are
			// left inactive here.
			mobilmo.SetActive(false);
			//生成したオブジェクトへのコンポーネント追加
			Rigidbody mobilmoRigid = mobilmo.AddComponent<Rigidbody>();
			// Unlike the other builders, this root body is kinematic.
			mobilmoRigid.isKinematic = true;
			mobilmoRigid.useGravity = false;
            Mobilmo m_mobilimo = mobilmo.AddComponent<Mobilmo>();
			FixedJoint mobilFixed = mobilmo.AddComponent<FixedJoint>();
			//データセット
			mobilmo.GetComponent<Mobilmo>().mobilmoId = itemModel.myMobility_items_Mobility_Id;
			mobilmo.GetComponent<Mobilmo>().mobilityName = itemModel.myMobility_items_name;
			mobilmo.GetComponent<Mobilmo>().m_userName = itemModel.myMobility_items_createdUser_Name;
			mobilmo.GetComponent<Mobilmo>().m_userRank = itemModel.myMobility_items_createdUser_Rank;
			mobilmo.GetComponent<Mobilmo>().createdUserId = itemModel.myMobility_items_createdUser_Id;

			foreach (var prized in itemModel.myMobility_prized_list) {
				int apiPrizedMasterId = Convert.ToInt32(prized);
				mobilmo.GetComponent<Mobilmo>().PrizedMasterIdList.Add(apiPrizedMasterId);
			}

			// The tally restarts for each mobility; the core adds the first count just below.
			m_iPartsCount = 0;

			//コアデータ生成部分
			GameObject ChildObj = new GameObject("ChildObj0");
			// ChildObj is reused later for each part holder, so after the core it no longer refers
			// to "ChildObj0".
			ChildObj.transform.parent = mobilmo.transform;

            // This builder sets no "PartsNone" flag and no physics material on the core.
            GameObject m_CreObj = Instantiate(Resources.Load("Parts/" + itemModel.myMobility_items_corePartsName)) as GameObject;
            m_iPartsCount++;

			Material coreMat = m_CreObj.GetComponent<MeshRenderer>().material;
			coreMat.EnableKeyword("_EMISSION");
			coreMat.SetColor("_Color", Color.gray);
			coreMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[itemModel.myMobility_items_coreParts_Color]);
			coreMat.SetFloat("_Metallic", 0.7f);
			coreMat.SetFloat ("_Glossiness", 0.4f);

			m_CreObj.transform.parent = ChildObj.transform;
			m_CreObj.transform.localScale = new Vector3 (itemModel.myMobility_items_coreParts_Scale_X, itemModel.myMobility_items_coreParts_Scale_Y, itemModel.myMobility_items_coreParts_Scale_Z);
			m_CreObj.GetComponent<Parts>().m_bIsConnect = true;

			//コアRigidBodyの生成と設定
			if(!m_CreObj.GetComponent<Rigidbody>()) {
				Rigidbody コアRigidBody = m_CreObj.AddComponent<Rigidbody>();
				コアRigidBody.isKinematic = true;
				コアRigidBody.useGravity = false;
				コアRigidBody.collisionDetectionMode = CollisionDetectionMode.Continuous;
				mobilFixed.connectedBody = コアRigidBody;
			}

			// Same entry order and lookup as reCreateMobilmo, but plain parts get no pivot bodies
			// or try block, and cleanup runs after every part.
			foreach (GetMyMobilityChildPartsListModel child in itemModel._myMobility_childParts_list) {

				if(child.myMobility_childPartsList_parts_Type == "Parts") {
					// These assignments go to the fields, not to locals.
					ChildObj = new GameObject("ChildObj");
					ChildObj.name = ChildObj.name + child.myMobility_childPartsList_childParts_Id;
					childPartsObj = Instantiate(Resources.Load("Parts/" + child.myMobility_childPartsList_childParts_Name)) as GameObject;
					// Counts a part prefab name only the first time it appears in this call.
					if(partsNameAL.Count == 0 || partsNameAL.IndexOf(child.myMobility_childPartsList_childParts_Name) == -1) {
						partsNameAL.Add(child.myMobility_childPartsList_childParts_Name);
						m_iPartsCount++;
					}
					childPartsObj.transform.parent = ChildObj.transform;
					childPartsObj.GetComponent<Parts>().mobilityId = itemModel.myMobility_items_Mobility_Id;

					childPartsObj.GetComponent<Parts>().mobilityName = itemModel.myMobility_items_name;
					float childPartsScaleX = child.myMobility_childPartsList_childParts_scale_X;
					float childPartsScaleY = child.myMobility_childPartsList_childParts_scale_Y;
					float childPartsScaleZ = child.myMobility_childPartsList_childParts_scale_Z;
					childPartsObj.transform.localScale = new Vector3 (childPartsScaleX, childPartsScaleY, childPartsScaleZ);
					childPartsObj.transform.GetChild(1).name = "Child" + child.myMobility_childPartsList_childParts_Id;
					Material ChildMat = childPartsObj.GetComponent<MeshRenderer>().material;
					ChildMat.EnableKeyword("_EMISSION");
					ChildMat.SetColor("_Color", Color.gray);
					ChildMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[child.myMobility_childPartsList_childParts_Color]);
					ChildMat.SetFloat("_Metallic", 0.7f);
					ChildMat.SetFloat ("_Glossiness", 0.4f);	
					// Center and Leap use the fields; Roll is a local.
					childPartsObj.GetComponent<Parts>().rollId = child.myMobility_childPartsList_parentParts_Id;

					ChildCenter = new GameObject("Center");
					ChildCenter.transform.parent = ChildObj.transform;

					ChildLeap = new GameObject("Leap");
					ChildLeap.transform.parent = ChildCenter.transform;

					GameObject ChildRoll = new GameObject("Roll");
					ChildRoll.transform.parent = ChildLeap.transform;
					ChildRoll.transform.localPosition = Vector3.zero;
					ChildRoll.transform.localEulerAngles  = Vector3.zero;
					ChildRoll.name = "Roll" + child.myMobility_childPartsList_parentParts_Id;

					// Joint index on the parent part.
					int parentPartsJointNo = child.myMobility_childPartsList_parentPartsJoint_No;
					Transform[] partsTra = mobilmo.GetComponentsInChildren<Transform>();
					foreach(Transform partsObject in partsTra) {
						// Same name-based parent search and pivot placement as reCreateMobilmo.
						if(partsObject.name == child.myMobility_childPartsList_parentParts_Name) {
							ChildObj.transform.parent = partsObject.gameObject.transform;
							ChildObj.transform.position = partsObject.gameObject.transform.parent.transform.FindChild("Joint").GetChild(parentPartsJointNo).transform.position;
							ChildObj.transform.localPosition = Vector3.zero;
							ChildObj.transform.localEulerAngles = Vector3.zero;
							childPartsObj.transform.localPosition = 
								new Vector3(child.myMobility_childPartsList_childParts_position_X,  
											child.myMobility_childPartsList_childParts_position_Y,  				
											child.myMobility_childPartsList_childParts_position_Z);


							childPartsObj.transform.localRotation = 
								Quaternion.Euler(child.myMobility_childPartsList_childParts_rotation_X,
												 child.myMobility_childPartsList_childParts_rotation_Y, 
												 child.myMobility_childPartsList_childParts_rotation_Z);

							Transform childPartsJointTransform = childPartsObj.transform.FindChild("Joint").GetChild(child.myMobility_childPartsList_childPartsJoint_No).transform;
							Transform parentPartsJointTransform = partsObject.gameObject.transform.parent.transform.FindChild("Joint").GetChild(child.myMobility_childPartsList_parentPartsJoint_No).transform;

							ChildCenter.transform.position = childPartsJointTransform.position;
							ChildCenter.transform.up = parentPartsJointTransform.up;

							ChildLeap.transform.position = childPartsJointTransform.position;
							ChildLeap.transform.localRotation = 
								Quaternion.Euler(child.myMobility_childPartsList_childLeap_rotation_X, 
												 child.myMobility_childPartsList_childLeap_rotation_Y, 
												 child.myMobility_childPartsList_childLeap_rotation_Z);


							ChildRoll.transform.localRotation = 
								Quaternion.Euler(child.myMobility_childPartsList_childRoll_rotation_X,
												 child.myMobility_childPartsList_childRoll_rotation_Y,
												 child.myMobility_childPartsList_childRoll_rotation_Z);
						}
					}
					// Destroys the holder if no parent matched and it stayed at scene root.
					FindCollapseObject(ChildObj);
					// Runs after every plain part, not only on failure.
					DeleteAllPartsWreckage();
				}

				// Module entries: the JSON source depends on isRader, and the attach search
				// differs from reCreateMobilmo.
				if (child.myMobility_childPartsList_parts_Type == "Module") {
					ModuleManager.Instance.moduleScale = new Vector3 (child.myMobility_childPartsList_module_scale_X,
					                                                  child.myMobility_childPartsList_module_scale_Y,
					                                                  child.myMobility_childPartsList_module_scale_Z);

					// Reuses the ModuleCenter field for this module's pivot chain.
					ModuleCenter = null;

					ModuleCenter = new GameObject("ModuleCenter");
					ModuleCenter.tag = ("Module");
					GameObject ModuleLeap = new GameObject("ModuleLeap");
					ModuleLeap.tag = ("Module");
					ModuleLeap.transform.parent = ModuleCenter.transform;
					ModuleLeap.transform.localPosition = Vector3.zero;
					ModuleLeap.transform.localEulerAngles = Vector3.zero;
					
					GameObject ModuleRoll = new GameObject("ModuleRoll");
					ModuleRoll.tag = ("Module");
					ModuleRoll.transform.parent = ModuleLeap.transform;
					ModuleRoll.transform.localPosition = Vector3.zero;
					ModuleRoll.transform.localEulerAngles = Vector3.zero;

					ModuleManager moduleMgr = ModuleManager.Instance;

					string moduleJson = string.Empty;
					// Negative ids -1 to -8 select defualtModuleJsons[0] to [7].
					if (child.myMobility_childPartsList_module_Id < 0) {
						if(child.myMobility_childPartsList_module_Id == -1) {
							moduleJson = moduleMgr.defualtModuleJsons[0];
						}
						if(child.myMobility_childPartsList_module_Id == -2) {
							moduleJson = moduleMgr.defualtModuleJsons[1];
						}
						if(child.myMobility_childPartsList_module_Id == -3) {
							moduleJson = moduleMgr.defualtModuleJsons[2];
						}
						if(child.myMobility_childPartsList_module_Id == -4) {
							moduleJson = moduleMgr.defualtModuleJsons[3];
						}
						if(child.myMobility_childPartsList_module_Id == -5) {
							moduleJson = moduleMgr.defualtModuleJsons[4];
						}
						if(child.myMobility_childPartsList_module_Id == -6) {
							moduleJson = moduleMgr.defualtModuleJsons[5];
						}
						if(child.myMobility_childPartsList_module_Id == -7) {
							moduleJson = moduleMgr.defualtModuleJsons[6];
						}
						if(child.myMobility_childPartsList_module_Id == -8) {
							moduleJson = moduleMgr.defualtModuleJsons[7];
						}
					}
					else if (child.myMobility_childPartsList_module_Id > 0 && isRader) {
						// Only the radar path may download a positive module id; MyPage reads
						// PlayerPrefs directly.
						ApiModuleManager.Instance.getModuleJson = string.Empty;
						if (PlayerPrefs.HasKey(child.myMobility_childPartsList_module_Id.ToString())) {
							moduleJson = PlayerPrefs.GetString(child.myMobility_childPartsList_module_Id.ToString());
						} else {
							ApiModuleManager.Instance.GetRecreateModuleResponse(child.myMobility_childPartsList_module_Id.ToString());
							yield return new WaitUntil(() => ApiModuleManager.Instance.getModuleJson != string.Empty);
							moduleJson = ApiModuleManager.Instance.getModuleJson;
						}
					} else if (!isRader) {
						// Reached for id 0 or a positive id when not on radar.
						// PlayerPrefs.GetString returns an empty string when the key is missing,
						// e.g. id 0 reads the key "0".
						moduleJson = PlayerPrefs.GetString(child.myMobility_childPartsList_module_Id.ToString());
					}

					int parentPartsJointNo = child.myMobility_childPartsList_parentPartsJoint_No;

					// MyPage and radar pass different flags to waitCreateModuleObject.
					if (!isRader) {
						yield return StartCoroutine(moduleMgr.waitCreateModuleObject(moduleJson, true, true));
					} else {
						yield return StartCoroutine(moduleMgr.waitCreateModuleObject(moduleJson, false, true));
					}
					// The field now points at the module just built.
					recreatedModuleObj = moduleMgr._moduleObject;
					recreatedModuleObj.SetActive(true);
					recreatedModuleObj.transform.parent = ModuleRoll.transform;
					recreatedModuleObj.GetComponent<Module>().m_parentModuleNo = child.myMobility_childPartsList_parentModule_Id;
					recreatedModuleObj.GetComponent<Module>().childPartsName = child.myMobility_childPartsList_childParts_Name;
					recreatedModuleObj.GetComponent<Module>().moduleColorId = child.myMobility_childPartsList_childParts_Color;
					// The saved module scale is applied to the module object itself.
					recreatedModuleObj.transform.localScale = new Vector3 (child.myMobility_childPartsList_module_scale_X, child.myMobility_childPartsList_module_scale_Y, child.myMobility_childPartsList_module_scale_Z);
					// The module gets a kinematic, gravity-free body.
					Rigidbody recModuleRigd = recreatedModuleObj.AddComponent<Rigidbody>();
					recModuleRigd.isKinematic = true;
					recModuleRigd.useGravity = false;
					if (recreatedModuleObj.GetComponent<Module>().moduleColorId != 0) {
						foreach (Parts modulePartsMat in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
							Material ChildMat = modulePartsMat.GetComponent<MeshRenderer>().material;
							ChildMat.EnableKeyword("_EMISSION");
							ChildMat.SetColor("_Color", Color.gray);
							ChildMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[child.myMobility_childPartsList_childParts_Color]);
							ChildMat.SetFloat("_Metallic", 0.7f);
							ChildMat.SetFloat ("_Glossiness", 0.4f);	
						}
					}

					// Every module adds one to the tally, whatever its contents.
					m_iPartsCount++;
					int modulePartsCnt = 0;
					// Same reversed id list as in reCreateMobilmo, dropping the last element:
					// "5,6,7," gives ["7","6","5"].
					string[] partsIdIndex = child.myMobility_childPartsList_childParts_Id.ToString().Split(',');
					List<string> partsIdList = new List<string>();

					for (int i = partsIdIndex.Length - 1; i >= 1; i--) {
						partsIdList.Add(partsIdIndex[i-1]);
					}

					List<GameObject> modulePartsList = new List<GameObject>();
					// Parts are gathered from the module object rather than from ModuleCenter.
					foreach (Parts moduleParts in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
						if (moduleParts.GetComponent<Parts>()) {
							modulePartsList.Add(moduleParts.transform.GetChild(1).gameObject);
						}
					}

					for (int i = 0;i < modulePartsList.Count; i++) {
						// Extra Parts beyond the id count keep their names instead of throwing.
						if (i < partsIdList.Count) {
							modulePartsList[i].name = "Child" + partsIdList[i];
							modulePartsList[i].transform.parent.GetComponent<Parts>().parentNo = int.Parse(partsIdList[i]);
						}
					}
					
					// In this builder only Parts objects use the parentNo test, and only
					// transforms without Parts use the name test.
					foreach (Transform partsObject in mobilmo.GetComponentsInChildren<Transform>()) {
						if (partsObject.GetComponent<Parts>() != null) {
							// Example: parentNo 4 matches the stored name "ChildObj04".
							if("ChildObj0" + partsObject.GetComponent<Parts>().parentNo == child.myMobility_childPartsList_parentParts_Name) {
								// Here the parent module is looked for exactly two levels up. If
								// none is found, ModuleCenter is not reparented but the placement
								// values are still applied.
								if (partsObject.parent.parent.gameObject.GetComponent<Module>() != null) {
									ModuleCenter.transform.parent = partsObject.parent.parent.gameObject.GetComponent<Module>().transform.GetChild(0);
								}
								
								ModuleCenter.transform.localPosition = new Vector3(child.myMobility_childPartsList_moduleCenter_position_X,
								                                                   child.myMobility_childPartsList_moduleCenter_position_Y,
								                                                   child.myMobility_childPartsList_moduleCenter_position_Z);
								
								ModuleCenter.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childLeap_rotation_X,
								                                                        child.myMobility_childPartsList_childLeap_rotation_Y,
								                                                        child.myMobility_childPartsList_childLeap_rotation_Z);
								ModuleLeap.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleLeap_rotation_X,
								                                                      child.myMobility_childPartsList_moduleLeap_rotation_Y,
								                                                      child.myMobility_childPartsList_moduleLeap_rotation_Z);
								ModuleRoll.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleRoll_rotation_X,
								                                                      child.myMobility_childPartsList_moduleRoll_rotation_Y,
								                                                      child.myMobility_childPartsList_moduleRoll_rotation_Z);
								recreatedModuleObj.transform.localPosition = new Vector3(child.myMobility_childPartsList_childParts_position_X,
								                                                         child.myMobility_childPartsList_childParts_position_Y,
								                                                         child.myMobility_childPartsList_childParts_position_Z);
								recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childParts_rotation_X,
								                                                              child.myMobility_childPartsList_childParts_rotation_Y,
								                                                              child.myMobility_childPartsList_childParts_rotation_Z);
							}
						} else {
							// Name test for transforms that carry no Parts component.
							if (partsObject.name == child.myMobility_childPartsList_parentParts_Name) {
								// Attaching to the core "ChildObj0"; this path sets no
								// ParentParts.
								if (child.myMobility_childPartsList_parentParts_Name == mobilmo.transform.GetChild(0).name) {
									if (!partsObject.transform.parent.GetComponent<Module>()) {
										ModuleCenter.transform.parent = partsObject;
									}

									ModuleCenter.transform.localPosition = new Vector3(child.myMobility_childPartsList_moduleCenter_position_X,
								                                                   child.myMobility_childPartsList_moduleCenter_position_Y,
								                                                   child.myMobility_childPartsList_moduleCenter_position_Z);
									ModuleCenter.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childLeap_rotation_X,
							                                                        child.myMobility_childPartsList_childLeap_rotation_Y,
							                                                        child.myMobility_childPartsList_childLeap_rotation_Z);
									ModuleLeap.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleLeap_rotation_X,
							                                                      child.myMobility_childPartsList_moduleLeap_rotation_Y,
							                                                      child.myMobility_childPartsList_moduleLeap_rotation_Z);
									ModuleRoll.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleRoll_rotation_X,
							                                                      child.myMobility_childPartsList_moduleRoll_rotation_Y,
							                                                      child.myMobility_childPartsList_moduleRoll_rotation_Z);
									recreatedModuleObj.transform.localPosition = new Vector3(child.myMobility_childPartsList_childParts_position_X,
							                                                         child.myMobility_childPartsList_childParts_position_Y,
							                                                         child.myMobility_childPartsList_childParts_position_Z);
									recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childParts_rotation_X,
							                                                              child.myMobility_childPartsList_childParts_rotation_Y,
							                                                              child.myMobility_childPartsList_childParts_rotation_Z);
								}else {
									UnityEngine.Debug.LogError("#####" + child.myMobility_childPartsList_module_Id);
									// Same seven-level Module lookup as reCreateMobilmo; fewer
									// ancestors throws.
									Module parentModule = partsObject.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>();
									if (parentModule != null) {
										if(partsObject.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>().childPartsName == child.myMobility_childPartsList_parentModule_Id.ToString()) {
											//モジュールの何個目Partsにつくか
											Transform pp = partsObject.transform;
											
											if(pp.name == child.myMobility_childPartsList_parentParts_Name) {
												ModuleCenter.transform.parent = pp;	
											}

											ModuleCenter.transform.localPosition = new Vector3(child.myMobility_childPartsList_moduleCenter_position_X,
											                                                   child.myMobility_childPartsList_moduleCenter_position_Y,
											                                                   child.myMobility_childPartsList_moduleCenter_position_Z);
											ModuleCenter.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childLeap_rotation_X,
											                                                        child.myMobility_childPartsList_childLeap_rotation_Y,
											                                                        child.myMobility_childPartsList_childLeap_rotation_Z);
											ModuleLeap.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleLeap_rotation_X,
											                                                      child.myMobility_childPartsList_moduleLeap_rotation_Y,
											                                                      child.myMobility_childPartsList_moduleLeap_rotation_Z);
											ModuleRoll.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleRoll_rotation_X,
											                                                      child.myMobility_childPartsList_moduleRoll_rotation_Y,
											                                                      child.myMobility_childPartsList_moduleRoll_rotation_Z);
											recreatedModuleObj.transform.localPosition = new Vector3(child.myMobility_childPartsList_childParts_position_X,
											                                                         child.myMobility_childPartsList_childParts_position_Y,
											                                                         child.myMobility_childPartsList_childParts_position_Z);
											recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childParts_rotation_X,
											                                                              child.myMobility_childPartsList_childParts_rotation_Y,
											                                                              child.myMobility_childPartsList_childParts_rotation_Z);
										}
									}
									else {
										// No Module seven levels up: attach to the matched
										// transform and set ParentParts from three levels up.
										if (!partsObject.transform.parent.GetComponent<Module>()) {
											ModuleCenter.transform.parent = partsObject;

											if (partsObject.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>() != null) {
												recreatedModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>();
											}
										}
										ModuleCenter.transform.localPosition = new Vector3(child.myMobility_childPartsList_moduleCenter_position_X,
										                                                   child.myMobility_childPartsList_moduleCenter_position_Y,
										                                                   child.myMobility_childPartsList_moduleCenter_position_Z);
										ModuleCenter.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childLeap_rotation_X,
										                                                        child.myMobility_childPartsList_childLeap_rotation_Y,
										                                                        child.myMobility_childPartsList_childLeap_rotation_Z);
										ModuleLeap.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleLeap_rotation_X,
										                                                      child.myMobility_childPartsList_moduleLeap_rotation_Y,
										                                                      child.myMobility_childPartsList_moduleLeap_rotation_Z);
										ModuleRoll.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleRoll_rotation_X,
										                                                      child.myMobility_childPartsList_moduleRoll_rotation_Y,
										                                                      child.myMobility_childPartsList_moduleRoll_rotation_Z);
										recreatedModuleObj.transform.localPosition = new Vector3(child.myMobility_childPartsList_childParts_position_X,
										                                                         child.myMobility_childPartsList_childParts_position_Y,
										                                                         child.myMobility_childPartsList_childParts_position_Z);
										recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childParts_rotation_X,
										                                                              child.myMobility_childPartsList_childParts_rotation_Y,
										                                                              child.myMobility_childPartsList_childParts_rotation_Z);
									}
								}
							}
						}
					}
					// Removes ModuleCenter if it stayed parentless, plus any parentless
					// "Module"-tagged object.
					FindCollapseObject(ModuleCenter);
				}
			}
			#endregion

#region[Joint子要素の非アクティブ化]
			// Includes inactive objects, so Joint-bearing objects are deactivated even though the
			// root is still inactive.
			Joint[] jointParents = mobilmo.transform.GetComponentsInChildren<Joint>(true);
			for(int i = 0; i < jointParents.Length; i++) {
				jointParents[i].gameObject.SetActive(false);	
			}
        #endregion

        // The radar counter goes up for every mobility, on MyPage as well.
        ApiRaderManager.Instance.raderMobCnt++;
			// Radar placement: slot position, depth, tilt, a scale chosen from size, activation
			// and a looping animation.
			if (isRader) {

				mobilmo.GetComponent<Mobilmo>().prizedIdListCnt = itemModel.myMobility_prized_list.Count;
				mobilmo.GetComponent<Mobilmo>().m_userName = itemModel.myMobility_items_createdUser_Name;

				mobilmo.transform.parent = ApiRaderManager.Instance.raderArea;
				// Uses slot raderMobCnt - 1, e.g. the third increment uses raderAreaPos[2]. An
				// index past the slot count throws.
				mobilmo.transform.localPosition = ApiRaderManager.Instance.raderAreaPos[ApiRaderManager.Instance.raderMobCnt - 1].localPosition;
				// Depth is first set to -55 here and later set again with SetLocalPosZ(-200).
				mobilmo.transform.localPosition = new Vector3(mobilmo.transform.localPosition.x, mobilmo.transform.localPosition.y, -55.0f);

				// Every radar mobilmo gets the same fixed tilt.
				mobilmo.transform.localRotation = Quaternion.Euler(42f, 0f, 56f);

				// Scale is picked from the first Module found and the Parts count. Module x scale
				// under 3 with more than 7 Parts gives 10, under 3 with 7 or fewer gives 20, and 3
				// or more gives 6; e.g. x 2 with 9 Parts gives 10. A mobilmo without a Module
				// keeps its scale.
				if (mobilmo.GetComponentInChildren<Module>() != null) {
					if (mobilmo.GetComponentInChildren<Module>().transform.localScale.x < 3.0f) {

						if (mobilmo.GetComponentsInChildren<Parts>().Length > 7) {
							mobilmo.transform.localScale = new Vector3(10.0f, 10.0f, 10.0f);
						} else {
							mobilmo.transform.localScale = new Vector3(20.0f, 20.0f, 20.0f);
						}
					} else {
						mobilmo.transform.localScale = new Vector3(6.0f, 6.0f, 6.0f);
					}
				}

				mobilmo.transform.SetLocalPosZ(-200.0f);

				// Activated only after placement, so it appears already in position.
				mobilmo.SetActive(true);
				ApiRaderManager.Instance.raderObjList.Add(mobilmo);
				foreach(Transform partsTra in mobilmo.GetComponentsInChildren<Transform>()) {
					if(partsTra.GetComponent<Parts>()) {
						partsTra.GetComponent<Parts>().transform.GetChild(1).name = "Child";
					}
					if(partsTra.name == "Leap") {
						partsTra.transform.GetChild(0).name = "Roll";
					}
					// Radar parts with a body become dynamic once active.
					if (partsTra.GetComponent<Parts>() != null && partsTra.GetComponent<Rigidbody>() != null) {
						partsTra.GetComponent<Rigidbody>().isKinematic = false;
					}
				}

				// Animates whichever module recreatedModuleObj holds at this point, which is the
				// last module built in this call.
				if (recreatedModuleObj != null) {
					// ActionManager builds the clip from the module; it is registered under the
					// name "tesAni", set as default and looped.
					AnimationClip modelingClip = ActionManager.Instance._ModelingAnim(recreatedModuleObj.GetComponent<Module>());
					modelingClip.name = "tesAni";
					recreatedModuleObj.GetComponent<Animation>().AddClip(modelingClip, modelingClip.name);
					recreatedModuleObj.GetComponent<Animation>().clip = modelingClip;
					recreatedModuleObj.GetComponent<Animation>().wrapMode = WrapMode.Loop;

					recreatedModuleObj.GetComponent<Animation>().Play(modelingClip.name);
					recreatedModuleObj.GetComponent<Animation>().playAutomatically = false;
				}
			}

			// Records each MyPage mobilmo with a selection number.
			if(!isRader) {
				MyPageMobilmoItem item = new MyPageMobilmoItem();
				
				// The server count is used here, not the padded list length. For count 2 the
				// number cycles 1, 2, 1, 2 from a zeroed counter; since reModCnt persists between
				// calls, a later call may start mid-cycle.
				if (_getMyMobilityModel.myMobility_count == 2) {
					reModCnt++;
					if (reModCnt <= _getMyMobilityModel.myMobility_count) {
						item.SelectNo = reModCnt;
					}else {
						reModCnt = 1;
						item.SelectNo = reModCnt;
					}
				}else {
					// Any other count zeroes the counter; count 1 always gives SelectNo 1.
					reModCnt = 0;
					if (_getMyMobilityModel.myMobility_count == 1) {
						item.SelectNo = 1;
					}else {
						// Numbers run backwards: count 5 and entries 1 to 5 give 5, 4, 3, 2, 1.
						item.SelectNo = _getMyMobilityModel.myMobility_count + 1 - mobilityCnt;
					}
				}
				
				item.Obj = mobilmo;
				item.Name = itemModel.myMobility_items_name;
				item.Id = itemModel.myMobility_items_Mobility_Id;
				item.Description = itemModel.myMobility_items_description;
				item.ReactionAll = itemModel.myMobility_reaction_allcount;
				item.Prized = itemModel.myMobility_prized_list.Count;
				// Copies this mobility's tally from the counts above.
				item.UsedPartsCount = m_iPartsCount;

				foreach(var prized in itemModel.myMobility_prized_list) {
					int apiPrized = Convert.ToInt32(prized);
					item.PrizedMasterIdList.Add(apiPrized);
				}

				foreach (var reactionItem in itemModel._myMobility_reaction_items_list) {
					ReactionList reactionData = new ReactionList();
					reactionData.ReactionTypeList = reactionItem.myMobility_items_reaction_items_reactionType;
					reactionData.ReactionCount = reactionItem.myMobility_items_reaction_items_count;

					item.ReactionList.Add(reactionData);
				}

				// Items are appended, so the list keeps entries from earlier calls unless cleared
				// elsewhere.
				MyPageManager.Instance.MyMobilmoItemList.Add(item);
			}

		}

		// MyPage is marked ready and asked to show the first mobility only after the whole list is
		// built.
		if(!isRader) {
			MyPageManager.Instance.isCreatedMobility = true;
			MyPageManager.Instance.showMobilityInMyPage(0, false, true);
		}
		UIManager.Instance.SetLoading(false);

		// In the MyPage tutorial, text reading starts once building has finished.
		if(TutorialManager.Instance.m_bIsTutorial && SceneManager.Instance.m_SceneType == eSCENETYPE.MYPAGE) {
			TutorialManager.Instance.StartReadText();
		}

	}

	public IEnumerator recordingRecreateMobility (string json) {
		// Builds each nearmob item from a GetNearmobModel JSON. Each item is finished as a
		// recorded mobility placed at its recorded start pose under RecordingManager.plantObj,
		// with its recorded motions loaded and playback started. When every item is built,
		// isRecreateRecoredObjEnd is raised so Update can schedule the next refresh.
		var wwwData = MiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
		GetNearmobModel _getNearModel = new GetNearmobModel();
		_getNearModel.DeSerialize(wwwData);

		foreach (NearmobItemsModel itemModel in _getNearModel._nearmob_itemModel_list) {
			// The module count restarts for each item.
			m_recModuleCount = 0;

			string createUserId = itemModel.nearmob_items_createdUser_Id.ToString();

			// Requests the creator's user data for each item; the result is not awaited here.
			ApiUserManager.Instance.GetRecordUserResponse(createUserId);

			#region [モビリモ生成部分]
			//モビリモ本体格納用のオブジェクトを生成
			GameObject mobilmo = new GameObject("Mobilmo");

			//生成したオブジェクトへのコンポーネント追加
			Rigidbody mobilmoRigid = mobilmo.AddComponent<Rigidbody>();
			// Dynamic root without gravity, kept inactive until the build is complete.
			mobilmoRigid.isKinematic = false;
			mobilmoRigid.useGravity = false;
			Mobilmo m_mobilimo = mobilmo.AddComponent<Mobilmo>();

			// The item's mobility id goes into the shared field and into m_nearMobUserId.
			recMobilityId = itemModel.nearmob_items_Mobility_Id;
			m_mobilimo.m_nearMobUserId = recMobilityId;

			FixedJoint mobilFixed = mobilmo.AddComponent<FixedJoint>();
			mobilmo.SetActive(false);

			mobilmo.GetComponent<Mobilmo>().m_userName = itemModel.nearmob_items_createdUserName;
			// Only the prize count is stored here, not the prize ids.
			mobilmo.GetComponent<Mobilmo>().prizedIdListCnt = itemModel.nearmob_prized_list.Count;

			mobilmo.GetComponent<Mobilmo>().mobilityName = itemModel.nearmob_items_name;

			mobilmo.GetComponent<Mobilmo>().createdUserId = itemModel.nearmob_items_createdUser_Id;
			mobilmo.GetComponent<Mobilmo>().mobilmoId = itemModel.nearmob_items_Mobility_Id;
			GameObject ChildObj = new GameObject("ChildObj0");
			ChildObj.transform.parent = mobilmo.transform;


			// Same core construction as reCreateMobilmo, including the "PartsNone" flag, but
			// without the isTouchRecoredObject check.
			GameObject m_CreObj = Instantiate(Resources.Load("Parts/" + itemModel.nearmob_items_corePartsName)) as GameObject;
			if(itemModel.nearmob_items_corePartsName == "PartsNone") {
				m_mobilimo.m_bCoreNone = true;
			}

			Material coreMat = m_CreObj.GetComponent<MeshRenderer>().material;
			coreMat.EnableKeyword("_EMISSION");
			coreMat.SetColor("_Color", Color.gray);
			coreMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[itemModel.nearmob_items_coreParts_Color]);
			coreMat.SetFloat("_Metallic", 0.7f);
			coreMat.SetFloat ("_Glossiness", 0.4f);

			m_CreObj.transform.parent = ChildObj.transform;
			m_CreObj.transform.localScale = new Vector3 (itemModel.nearmob_items_coreParts_Scale_X, itemModel.nearmob_items_coreParts_Scale_Y, itemModel.nearmob_items_coreParts_Scale_Z);
			// The physics material shared by all mobilmo colliders comes from CreateManager.
			m_CreObj.GetComponent<Collider>().material = CreateManager.Instance.MobilityPhysicMaterial;
			m_CreObj.GetComponent<Parts>().m_bIsConnect = true;



			//コアRigidBodyの生成と設定
			if(!m_CreObj.GetComponent<Rigidbody>()) {
				Rigidbody コアRigidBody = m_CreObj.AddComponent<Rigidbody>();
				コアRigidBody.isKinematic = true;
				コアRigidBody.useGravity = false;
				コアRigidBody.collisionDetectionMode = CollisionDetectionMode.Continuous;
				mobilFixed.connectedBody = コアRigidBody;
			}


			// Same ordered entry walk: parts with pivot bodies and a try block, and modules under
			// their own pivot chain.
			foreach (GetNearmobChildPartsListModel child in itemModel._nearmob_childParts_list) {

				if(child.nearmob_childPartsList_partsType == "Parts") {
					ChildObj = new GameObject("ChildObj");
					ChildObj.name = ChildObj.name + child.nearmob_childPartsList_childParts_Id;
					GameObject childPartsObj = Instantiate(Resources.Load("Parts/" + child.nearmob_childPartsList_childParts_Name)) as GameObject;
					childPartsObj.transform.parent = ChildObj.transform;

					// Parts receive the nearmob mobility id from the shared field.
					childPartsObj.GetComponent<Parts>().mobilityId = recMobilityId;
					childPartsObj.GetComponent<Parts>().mobilityName = itemModel.nearmob_items_name;


					float childPartsScaleX = child.nearmob_childPartsList_childParts_scale_X;
					float childPartsScaleY = child.nearmob_childPartsList_childParts_scale_Y;
					float childPartsScaleZ = child.nearmob_childPartsList_childParts_scale_Z;
					childPartsObj.transform.localScale = new Vector3 (childPartsScaleX, childPartsScaleY, childPartsScaleZ);
					childPartsObj.transform.GetChild(1).name = "Child" + child.nearmob_childPartsList_childParts_Id;
					Material ChildMat = childPartsObj.GetComponent<MeshRenderer>().material;
					ChildMat.EnableKeyword("_EMISSION");
					ChildMat.SetColor("_Color", Color.gray);
					ChildMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[child.nearmob_childPartsList_childParts_Color]);
					ChildMat.SetFloat("_Metallic", 0.7f);
					ChildMat.SetFloat ("_Glossiness", 0.4f);	
					childPartsObj.GetComponent<Parts>().rollId = child.nearmob_childPartsList_parentParts_Id;
					childPartsObj.GetComponent<Collider>().material = CreateManager.Instance.MobilityPhysicMaterial;
					GameObject ChildCenter = new GameObject("Center");
					ChildCenter.transform.parent = ChildObj.transform;

					GameObject ChildLeap = new GameObject("Leap");
					ChildLeap.transform.parent = ChildCenter.transform;

					GameObject ChildRoll = new GameObject("Roll");
					ChildRoll.transform.parent = ChildLeap.transform;
					ChildRoll.transform.localPosition = Vector3.zero;
					ChildRoll.transform.localEulerAngles  = Vector3.zero;
					// The Roll reference is stored before Roll is renamed; the name change does
					// not affect the reference.
					childPartsObj.GetComponent<Parts>().m_RollTrans = ChildRoll.transform;
					ChildRoll.name = "Roll" + child.nearmob_childPartsList_parentParts_Id;

					Rigidbody Center = ChildCenter.AddComponent<Rigidbody>();
					Center.isKinematic = true;
					Center.useGravity = false;

					Rigidbody Leap = ChildLeap.AddComponent<Rigidbody>();
					Leap.isKinematic = true;
					Leap.useGravity = false;

					Rigidbody Roll = ChildRoll.AddComponent<Rigidbody>();
					Roll.isKinematic = true;
					Roll.useGravity = false;

					Rigidbody partRigid = childPartsObj.gameObject.AddComponent<Rigidbody>();
					partRigid.useGravity = false;
					partRigid.collisionDetectionMode = CollisionDetectionMode.Continuous;

					int parentPartsJointNo = child.nearmob_childPartsList_parentPartsJoint_No;
					// Hierarchy snapshot taken before the holder is parented, so it cannot match
					// itself.
					Transform[] mobilmoTra = mobilmo.GetComponentsInChildren<Transform>();
					foreach(Transform partsObject in mobilmoTra) {
						if(partsObject.name == child.nearmob_childPartsList_parentParts_Name) {
							ChildObj.transform.parent = partsObject.gameObject.transform;
							ChildObj.transform.position = partsObject.gameObject.transform.parent.transform.FindChild("Joint").GetChild(parentPartsJointNo).transform.position;
							ChildObj.transform.localPosition = Vector3.zero;
							ChildObj.transform.localEulerAngles = Vector3.zero;
							childPartsObj.transform.localPosition = 
								new Vector3(child.nearmob_childPartsList_childParts_position_X,  
										child.nearmob_childPartsList_childParts_position_Y,  				
									 	child.nearmob_childPartsList_childParts_position_Z);


							childPartsObj.transform.localRotation = 
								Quaternion.Euler(child.nearmob_childPartsList_childParts_rotation_X,
											 child.nearmob_childPartsList_childParts_rotation_Y, 
											 child.nearmob_childPartsList_childParts_rotation_Z);

							Transform childPartsJointTransform = childPartsObj.transform.FindChild("Joint").GetChild(child.nearmob_childPartsList_childPartsJoint_No).transform;
							Transform parentPartsJointTransform = partsObject.gameObject.transform.parent.transform.FindChild("Joint").GetChild(child.nearmob_childPartsList_parentPartsJoint_No).transform;

							ChildCenter.transform.position = childPartsJointTransform.position;
							ChildCenter.transform.up = parentPartsJointTransform.up;

							ChildLeap.transform.position = childPartsJointTransform.position;
							ChildLeap.transform.localRotation = 
								Quaternion.Euler(child.nearmob_childPartsList_childLeap_rotation_X, 
												 child.nearmob_childPartsList_childLeap_rotation_Y, 
												 child.nearmob_childPartsList_childLeap_rotation_Z);


							ChildRoll.transform.localRotation = 
								Quaternion.Euler(child.nearmob_childPartsList_childRoll_rotation_X,
											 child.nearmob_childPartsList_childRoll_rotation_Y,
											 child.nearmob_childPartsList_childRoll_rotation_Z);
						}
					}




					// Recomputes pivots from the Parts joint lists; a missing parent makes the
					// first line throw and runs the cleanup in the catch.
					try{
						childPartsObj.GetComponent<Parts>().parentJoint = ChildObj.transform.parent.parent.GetComponent<Parts>().m_PartsJointList[child.nearmob_childPartsList_parentPartsJoint_No].transform;
						ChildCenter.transform.position = childPartsObj.GetComponent<Parts>().m_PartsJointList[child.nearmob_childPartsList_childPartsJoint_No].transform.position;
						ChildCenter.transform.up = childPartsObj.GetComponent<Parts>().parentJoint.up;
						ChildLeap.transform.position = childPartsObj.GetComponent<Parts>().m_PartsJointList[child.nearmob_childPartsList_childPartsJoint_No].transform.position;
						ChildLeap.transform.localEulerAngles = Vector3.zero;

					}
					catch {
						DeleteAllPartsWreckage();
					}
				}

				if (child.nearmob_childPartsList_partsType == "Module") {
					ModuleManager.Instance.moduleScale = new Vector3 (child.nearmob_childPartsList_module_scale_X,
					                                                  child.nearmob_childPartsList_module_scale_Y,
					                                                  child.nearmob_childPartsList_module_scale_Z);
					
					// Unlike the other builders, this ModuleCenter is not tagged "Module". The
					// roll pivot created below is also named "ModuleLeap".
					GameObject reModuleCenter = new GameObject("ModuleCenter");
					string moduleJson = string.Empty;
					GameObject ModuleLeap = new GameObject("ModuleLeap");
					ModuleLeap.tag = ("Module");
					ModuleLeap.transform.parent = reModuleCenter.transform;
					ModuleLeap.transform.localPosition = Vector3.zero;
					ModuleLeap.transform.localEulerAngles = Vector3.zero;
					
					GameObject ModuleRoll = new GameObject("ModuleLeap");
					ModuleRoll.tag = ("Module");
					ModuleRoll.transform.parent = ModuleLeap.transform;
					ModuleRoll.transform.localPosition = Vector3.zero;
					ModuleRoll.transform.localEulerAngles = Vector3.zero;

					ModuleManager moduleMgr = ModuleManager.Instance;
					
					// Joint index on the parent part used when linking the module's joint child.
					int parentPartsJointNo = child.nearmob_childPartsList_parentPartsJoint_No;
					// Negative ids -1 to -8 select defualtModuleJsons[0] to [7]; other values at
					// or below zero leave an empty string.
					if (child.nearmob_childPartsList_module_Id < 0){
						if(child.nearmob_childPartsList_module_Id == -1) {
							moduleJson = moduleMgr.defualtModuleJsons[0];
						}
						if(child.nearmob_childPartsList_module_Id == -2) {
							moduleJson = moduleMgr.defualtModuleJsons[1];
						}
						if(child.nearmob_childPartsList_module_Id == -3) {
							moduleJson = moduleMgr.defualtModuleJsons[2];
						}
						if(child.nearmob_childPartsList_module_Id == -4) {
							moduleJson = moduleMgr.defualtModuleJsons[3];
						}
						if(child.nearmob_childPartsList_module_Id == -5) {
							moduleJson = moduleMgr.defualtModuleJsons[4];
						}
						if(child.nearmob_childPartsList_module_Id == -6) {
							moduleJson = moduleMgr.defualtModuleJsons[5];
						}
						if(child.nearmob_childPartsList_module_Id == -7) {
							moduleJson = moduleMgr.defualtModuleJsons[6];
						}
						if(child.nearmob_childPartsList_module_Id == -8) {
							moduleJson = moduleMgr.defualtModuleJsons[7];
						}
					}
					else if (child.nearmob_childPartsList_module_Id > 0) {
						// Clear the shared result first so an old value cannot end the wait.
						ApiModuleManager.Instance.getModuleJson = string.Empty;
						if (PlayerPrefs.HasKey(child.nearmob_childPartsList_module_Id.ToString())) {
							moduleJson = PlayerPrefs.GetString(child.nearmob_childPartsList_module_Id.ToString());
						} else {
							ApiModuleManager.Instance.GetRecreateModuleResponse(child.nearmob_childPartsList_module_Id.ToString());
							yield return new WaitUntil(() => ApiModuleManager.Instance.getModuleJson != string.Empty);
							moduleJson = ApiModuleManager.Instance.getModuleJson;
						}
					}
					// Waits for ModuleManager to finish building before reading its _moduleObject.
					yield return StartCoroutine(moduleMgr.waitCreateModuleObject(moduleJson, false, true));
					m_recModuleCount++;

					// If the built object is missing or has no Module, the catch removes the
					// parentless pivot chain, closes loading and clears isChangingMypage, and the
					// loop continues.
					try {
						//-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-
						recoredModuleObj = moduleMgr._moduleObject;

						recoredModuleObj.transform.localPosition = new Vector3(0, 0, 0);
						recoredModuleObj.SetActive(true);
						recoredModuleObj.transform.parent = ModuleRoll.transform;
						recoredModuleObj.GetComponent<Module>().m_moduleId = child.nearmob_childPartsList_module_Id.ToString();
						recoredModuleObj.GetComponent<Module>().m_moduleAnimId = child.nearmob_childPartsList_module_Id.ToString() + child.nearmob_childPartsList_childParts_Name;
						recoredModuleObj.GetComponent<Module>().m_ModuleObj = recoredModuleObj;
						recoredModuleObj.GetComponent<Module>().m_parentModuleNo = child.nearmob_childPartsList_parentModule_Id;
						recoredModuleObj.GetComponent<Module>().childPartsName = child.nearmob_childPartsList_childParts_Name;
						recoredModuleObj.GetComponent<Module>().ParentMobilmo = m_mobilimo;
						recoredModuleObj.GetComponent<Module>().moduleColorId = child.nearmob_childPartsList_childParts_Color;
						recoredModuleObj.transform.localScale = new Vector3 (child.nearmob_childPartsList_module_scale_X, child.nearmob_childPartsList_module_scale_Y, child.nearmob_childPartsList_module_scale_Z);
						if (recoredModuleObj.GetComponent<Module>().moduleColorId != 0) {
							foreach (Parts modulePartsMat in recoredModuleObj.GetComponentsInChildren<Parts>()) {
								Material ChildMat = modulePartsMat.GetComponent<MeshRenderer>().material;
								ChildMat.EnableKeyword("_EMISSION");
								ChildMat.SetColor("_Color", Color.gray);
								ChildMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[child.nearmob_childPartsList_childParts_Color]);
								ChildMat.SetFloat("_Metallic", 0.7f);
								ChildMat.SetFloat ("_Glossiness", 0.4f);

								modulePartsMat.m_parentMobilmoId = m_mobilimo.mobilmoId;
							}
						}
					}
					catch {
						// reModuleCenter is still parentless at this point, so FindCollapseObject
						// destroys it.
						FindCollapseObject(reModuleCenter);
						UIManager.Instance.SetLoading(false);
						MyPageManager.Instance.isChangingMypage = false;
					}
					
					// Guards the id-list renaming: ids fewer than Parts throw into the same
					// cleanup as above.
					try {
						int modulePartsCnt = 0;
						// Reversed id list with the last element dropped: "5,6,7," gives
						// ["7","6","5"].
						string[] partsIdIndex = child.nearmob_childPartsList_childParts_Id.ToString().Split(',');
						List<string> partsIdList = new List<string>();
						for (int i = partsIdIndex.Length - 1; i >= 1; i--) {
							partsIdList.Add(partsIdIndex[i-1]);
						}

						List<GameObject> modulePartsList = new List<GameObject>();
						foreach (Transform modulePartsTra in reModuleCenter.GetComponentsInChildren<Transform>()) {
							if (modulePartsTra.GetComponent<Parts>()) {
								modulePartsList.Add(modulePartsTra.GetChild(1).gameObject);
							}
						}
								
						// Renames the Parts found under reModuleCenter, which includes the module
						// now hung under ModuleRoll.
						for (int i = 0;i < modulePartsList.Count; i++) { 
							modulePartsList[i].name = "Child" + partsIdList[i];
							modulePartsList[i].transform.parent.GetComponent<Parts>().parentNo = int.Parse(partsIdList[i]);
						}
					}
					catch {
						FindCollapseObject(reModuleCenter);
						UIManager.Instance.SetLoading(false);
						MyPageManager.Instance.isChangingMypage = false;
					}
					
					// Same attach search as reCreateMobilmo; this module's saved offsets use the
					// module_Center, module_leap and module_Roll fields.
					foreach (Transform partsObject in mobilmo.GetComponentsInChildren<Transform>()) {
						if (partsObject.GetComponent<Parts>() != null) {
							// Example: parentNo 4 matches the stored name "ChildObj04".
							if("ChildObj0" + partsObject.GetComponent<Parts>().parentNo == child.nearmob_childPartsList_parentParts_Name) {

								// The parent module is looked for two levels up. The joint linking
								// below runs whether or not ModuleCenter was reparented.
								if (partsObject.parent.parent.gameObject.GetComponent<Module>() != null) {
									
									reModuleCenter.transform.parent = partsObject.parent.parent.gameObject.GetComponent<Module>().transform.GetChild(0);
									if (partsObject.transform.GetComponent<Parts>() != null) {
										recoredModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.GetComponent<Parts>();
									}
								}

								// Reading reModuleCenter.transform.parent throws when nothing was
								// reparented above.
								foreach(Parts moduleChildParts in recoredModuleObj.GetComponentsInChildren<Parts>()) {
									GameObject childObj = moduleChildParts.transform.parent.gameObject;
									if(childObj.name == child.nearmob_childPartsList_jointChildParts_Name) {
										childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = reModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
										recoredModuleObj.GetComponent<Module>().JointChildParts = childObj.GetChild(0).transform;
									}
								}
								// Module placement after the parentNo match.
								reModuleCenter.transform.localPosition = new Vector3(child.nearmob_childPartsList_module_Center_X,
								                                                   child.nearmob_childPartsList_module_Center_Y,
								                                                   child.nearmob_childPartsList_module_Center_Z);
								
								reModuleCenter.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_childLeap_rotation_X,
								                                                        child.nearmob_childPartsList_childLeap_rotation_Y,
								                                                        child.nearmob_childPartsList_childLeap_rotation_Z);
								ModuleLeap.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_module_leap_X,
								                                                      child.nearmob_childPartsList_module_leap_Y,
								                                                      child.nearmob_childPartsList_module_leap_Z);
								ModuleRoll.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_module_Roll_X,
								                                                      child.nearmob_childPartsList_module_Roll_Y,
								                                                      child.nearmob_childPartsList_module_Roll_Z);
								recoredModuleObj.transform.localPosition = new Vector3(child.nearmob_childPartsList_childParts_position_X,
								                                                         child.nearmob_childPartsList_childParts_position_Y,
								                                                         child.nearmob_childPartsList_childParts_position_Z);
								recoredModuleObj.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_childParts_rotation_X,
								                                                              child.nearmob_childPartsList_childParts_rotation_Y,
								                                                              child.nearmob_childPartsList_childParts_rotation_Z);
							}
						}
						
						// A Parts object that matched the parentNo test above can also match by
						// name here.
						if (partsObject.name == child.nearmob_childPartsList_parentParts_Name) {
							if (child.nearmob_childPartsList_parentParts_Name == mobilmo.transform.GetChild(0).name) {
								if (!partsObject.transform.parent.GetComponent<Module>()) {
									reModuleCenter.transform.parent = partsObject;
									if (partsObject.transform.GetChild(0).GetComponent<Parts>() != null) {
										recoredModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.GetChild(0).GetComponent<Parts>();
									}
									foreach (Parts moduleChildParts in recoredModuleObj.GetComponentsInChildren<Parts>()) {
										GameObject childObj = moduleChildParts.transform.parent.gameObject;
										if(childObj.name == child.nearmob_childPartsList_jointChildParts_Name) {
											childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = reModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
											recoredModuleObj.GetComponent<Module>().JointChildParts = childObj.GetChild(0).transform;
										}
									}
								}
								reModuleCenter.transform.localPosition = new Vector3(child.nearmob_childPartsList_module_Center_X,
								                                                   child.nearmob_childPartsList_module_Center_Y,
								                                                   child.nearmob_childPartsList_module_Center_Z);
								reModuleCenter.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_childLeap_rotation_X,
								                                                        child.nearmob_childPartsList_childLeap_rotation_Y,
								                                                        child.nearmob_childPartsList_childLeap_rotation_Z);
								ModuleLeap.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_module_leap_X,
								                                                      child.nearmob_childPartsList_module_leap_Y,
								                                                      child.nearmob_childPartsList_module_leap_Z);
								ModuleRoll.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_module_Roll_X,
							    	                                               child.nearmob_childPartsList_module_Roll_Y,
							        	                                           child.nearmob_childPartsList_module_Roll_Z);
								recoredModuleObj.transform.localPosition = new Vector3(child.nearmob_childPartsList_childParts_position_X,
							     	                                                child.nearmob_childPartsList_childParts_position_Y,
							          	                                           child.nearmob_childPartsList_childParts_position_Z);
								recoredModuleObj.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_childParts_rotation_X,
								                                                              child.nearmob_childPartsList_childParts_rotation_Y,
								                                                              child.nearmob_childPartsList_childParts_rotation_Z);
							}else {
								// Seven-level Module lookup; fewer ancestors throws.
								Module parentModule = partsObject.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>();
								if (parentModule != null) {
									if(partsObject.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>().childPartsName == child.nearmob_childPartsList_parentModule_Id.ToString()) {
										//モジュールの何個目Partsにつくか
										Transform pp = partsObject.transform;
										
										if(pp.name == child.nearmob_childPartsList_parentParts_Name) {
											reModuleCenter.transform.parent = pp;	
										}
										
										if (pp.parent.parent.parent.GetChild(0).GetComponent<Parts>() != null) {
											recoredModuleObj.GetComponent<Module>().ParentParts = pp.parent.parent.parent.GetChild(0).GetComponent<Parts>();
										}

										foreach(Parts moduleChildParts in recoredModuleObj.GetComponentsInChildren<Parts>()) {
											GameObject childObj = moduleChildParts.transform.parent.gameObject;
											if(childObj.name == child.nearmob_childPartsList_jointChildParts_Name) {
												if (reModuleCenter.transform.parent.parent.parent.parent.GetChild(0) != null) {
													childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = reModuleCenter.transform.parent.parent.parent.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
												}
												recoredModuleObj.GetComponent<Module>().JointChildParts = childObj.GetChild(0).transform;
											}
										}
										reModuleCenter.transform.localPosition = new Vector3(child.nearmob_childPartsList_module_Center_X,
										                                                   child.nearmob_childPartsList_module_Center_Y,
										                                                   child.nearmob_childPartsList_module_Center_Z);
										reModuleCenter.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_childLeap_rotation_X,
										                                                        child.nearmob_childPartsList_childLeap_rotation_Y,
										                                                        child.nearmob_childPartsList_childLeap_rotation_Z);
										ModuleLeap.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_module_leap_X,
										                                                      child.nearmob_childPartsList_module_leap_Y,
										                                                      child.nearmob_childPartsList_module_leap_Z);
										ModuleRoll.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_module_Roll_X,
										                                                      child.nearmob_childPartsList_module_Roll_Y,
										                                                      child.nearmob_childPartsList_module_Roll_Z);
										recoredModuleObj.transform.localPosition = new Vector3(child.nearmob_childPartsList_childParts_position_X,
										                                                         child.nearmob_childPartsList_childParts_position_Y,
										                                                         child.nearmob_childPartsList_childParts_position_Z);
										recoredModuleObj.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_childParts_rotation_X,
										                                                              child.nearmob_childPartsList_childParts_rotation_Y,
										                                                              child.nearmob_childPartsList_childParts_rotation_Z);
									}
								}
								else {
									// Attach to the matched transform unless its parent is a
									// Module.
									if (!partsObject.transform.parent.GetComponent<Module>()) {
										reModuleCenter.transform.parent = partsObject;

										if (partsObject.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>() != null) {
											recoredModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>();
										}

										foreach(Parts moduleChildParts in recoredModuleObj.GetComponentsInChildren<Parts>()) {
											GameObject childObj = moduleChildParts.transform.parent.gameObject;
											if(childObj.name == child.nearmob_childPartsList_jointChildParts_Name) {
												childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = reModuleCenter.transform.parent.parent.parent.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
												recoredModuleObj.GetComponent<Module>().JointChildParts = childObj.GetChild(0).transform;
											}
										}
									}
									reModuleCenter.transform.localPosition = new Vector3(child.nearmob_childPartsList_module_Center_X,
									                                                   child.nearmob_childPartsList_module_Center_Y,
									                                                   child.nearmob_childPartsList_module_Center_Z);
									reModuleCenter.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_childLeap_rotation_X,
									                                                        child.nearmob_childPartsList_childLeap_rotation_Y,
									                                                        child.nearmob_childPartsList_childLeap_rotation_Z);
									ModuleLeap.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_module_leap_X,
									                                                      child.nearmob_childPartsList_module_leap_Y,
									                                                      child.nearmob_childPartsList_module_leap_Z);
									ModuleRoll.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_module_Roll_X,
									                                                      child.nearmob_childPartsList_module_Roll_Y,
									                                                      child.nearmob_childPartsList_module_Roll_Z);
									recoredModuleObj.transform.localPosition = new Vector3(child.nearmob_childPartsList_childParts_position_X,
									                                                         child.nearmob_childPartsList_childParts_position_Y,
									                                                         child.nearmob_childPartsList_childParts_position_Z);
									recoredModuleObj.transform.localRotation = Quaternion.Euler(child.nearmob_childPartsList_childParts_rotation_X,
									                                                              child.nearmob_childPartsList_childParts_rotation_Y,
									                                                              child.nearmob_childPartsList_childParts_rotation_Z);
								}
							}
						}
					}

					// Marks the most recent module as recorded; on a later item it may still refer
					// to an earlier item's module.
					if (recoredModuleObj != null) {	
						recoredModuleObj.GetComponent<Module>().recModule = true;
					}

					// Every Parts under this module is flagged as belonging to a nearmob mobilmo.
					foreach(Parts moduleChildParts in reModuleCenter.GetComponentsInChildren<Parts>()) {
						moduleChildParts.GetComponent<Parts>().nearmobObjectName = "NearObject";
						moduleChildParts.GetComponent<Parts>().nearMobool = true;
						
						// Parts whose holder is named "ChildObj0" get their parent joint. It comes
						// from the first child of reModuleCenter's parent when that child has
						// Parts, otherwise from four levels above that parent.
						if(moduleChildParts.transform.parent.name == "ChildObj0") {
							if (reModuleCenter.transform.parent != null) {
								if (reModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>() != null) {
									moduleChildParts.GetComponent<Parts>().actionPartsParentJoint = reModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[child.nearmob_childPartsList_parentPartsJoint_No].transform;
								}
								else {
									// If that transform has no Parts, the next line throws.
									Parts jointParentParts = reModuleCenter.transform.parent.parent.parent.parent.GetChild(0).GetComponent<Parts>();

									moduleChildParts.GetComponent<Parts>().actionPartsParentJoint = jointParentParts.m_PartsJointList[child.nearmob_childPartsList_parentPartsJoint_No].transform;
								}
							}
						}
					}
					
					// Destroys reModuleCenter only if it never found a parent.
					FindCollapseObject(reModuleCenter);
				}
			}
			#endregion
			// Activated before names are reset, so the rename pass below reaches every active
			// object.
			mobilmo.SetActive(true);

			// Resets temporary names and writes the item's mobility name to every Parts.
			foreach(Transform childTra in mobilmo.GetComponentsInChildren<Transform>()) {
				if(childTra.GetComponent<Parts>()) {
					childTra.GetComponent<Parts>().transform.GetChild(1).name = "Child";
					childTra.GetComponent<Parts>().mobilityName = itemModel.nearmob_items_name;
				}
				if(childTra.name == "Leap") {
					childTra.transform.GetChild(0).name = "Roll";
				}
			}

			foreach (Transform moduleTra in mobilmo.GetComponentsInChildren<Transform>()) {
				if (moduleTra.GetComponent<Module>()) {
					moduleTra.GetComponent<Module>().SetDefaultAnim();
				}
			}

            #region[mobilityからビルモ]
            // Parented to the planet first; later it is moved under RecordingManager.plantObj,
            // which is its final parent.
            mobilmo.transform.parent = WorldManager.Instance.m_Planet;
            Mobilmo recMobilmoStatus = mobilmo.GetComponent<Mobilmo>();
            // Marks this mobilmo as a recorded mobility and copies the item's ids and name into
            // the component.
            recMobilmoStatus.m_bRecMobility = true;
            recMobilmoStatus.mobilmoId = itemModel.nearmob_items_Mobility_Id;
            recMobilmoStatus.mobilityName = itemModel.nearmob_items_name;
            recMobilmoStatus.createdUserId = itemModel.nearmob_items_createdUser_Id;
			//ビルモを最適化前と同じ状態に復元
			Joint[] jointParents = mobilmo.transform.GetComponentsInChildren<Joint>(true);
			// Objects with a Joint are deactivated after activation, the same state the other
			// builders produce.
			for (int i = 0; i < jointParents.Length; i++) {
				jointParents[i].gameObject.SetActive(false);
			}

			// The root and the module reference are queued for DestroyNearmobObject.
			deleteModuleList.Add(mobilmo);
			if (recoredModuleObj != null) {
			    deleteModuleList.Add(recoredModuleObj);
			}

			Transform[] partsTra = mobilmo.GetComponentsInChildren<Transform>();
			foreach(Transform partsObject in partsTra) {
				// Objects tagged "Parts" receive the nearmob metadata and the "RecMobility" layer;
				// a tagged object without a Parts component throws here.
				if(partsObject.tag == "Parts") {
					Parts partsData = partsObject.GetComponent<Parts>();

					partsData.nearMobool = true;
					partsData.mobilityId = itemModel.nearmob_items_Mobility_Id;
					partsData.mobilityName = itemModel.nearmob_items_name;
					partsData.createdUserId = itemModel.nearmob_items_createdUser_Id;
					partsObject.gameObject.layer = LayerMask.NameToLayer("RecMobility");
				}
			}
			// Called after metadata and layer are set but before the recorded pose is applied.
			m_mobilimo.ChangeWorldMobilmo();
            #endregion
            #region[RecMobilityからRec→Mobility(重複するため解体予定)]

            // The recorded motion list is rebuilt from scratch for each item.
            recMobilmoStatus.recordingMotionDataList.Clear();
            // Start position and rotation are stored as plain Vector3 values; the rotation holds
            // Euler angles.
            recMobilmoStatus.startPosition = new Vector3(itemModel.nearmob_recordedMotionList_startPoint_X, 
			                                      itemModel.nearmob_recordedMotionList_startPoint_Y,	   
			                                      itemModel.nearmob_recordedMotionList_startPoint_Z);
			recMobilmoStatus.startRotation = new Vector3(itemModel.nearmob_recordedMotionList_startRotation_X, 
                                                  itemModel.nearmob_recordedMotionList_startRotation_Y,      
		                                          itemModel.nearmob_recordedMotionList_startRotation_Z);

			// Each recorded motion becomes a recordingMotionData from its start time and motion
			// number.
			foreach (GetNearmobRecordedMotionListMotions motionData in itemModel._nearmob_recordedMotionList_motionsData) {
				recMobilmoStatus.recordingMotionDataList.Add(new RecordingManager.recordingMotionData(motionData.nearmob_recordedMotionList_motions_motionStartTime, motionData.nearmob_recordedMotionList_motions_motion_num));
			}
			
			// Action mapping needs the finished, active hierarchy, so it runs after all placement.
			SingletonMonoBehaviour<MobilmoManager>.Instance.reSettingRecMobilmoAction(mobilmo, itemModel);
 
			// Copies the current recordingJson into the first slot of mobilityJsonArray for every
			// item.
			RecordingManager.Instance.mobilityJsonArray[0] = RecordingManager.Instance.recordingJson;
			// The recorded start pose is applied in plantObj's local space, so it is set only
			// after this reparenting.
			mobilmo.transform.parent = RecordingManager.Instance.plantObj.transform;

			mobilmo.transform.localPosition = new Vector3(recMobilmoStatus.startPosition.x,
                                                          recMobilmoStatus.startPosition.y,
                                                          recMobilmoStatus.startPosition.z);
			mobilmo.transform.localRotation = Quaternion.Euler(recMobilmoStatus.startRotation.x,
			                                                   recMobilmoStatus.startRotation.y,
			                                                   recMobilmoStatus.startRotation.z);
			// Registered before playback starts so the Hide and Destroy methods can reach it.
			nearmobObjList.Add(mobilmo);
			// Starts replaying the recorded motions from the start pose just set.
			mobilmo.GetComponent<Mobilmo>().StartRecMotion();

			//現在のフレームにレコーディングしているビルモをリストに格納
			RecordingManager.Instance.RecMobilityList.Add(mobilmo);
            #endregion
        }

		// Counts against nearmobObjList, which DestroyNearmobObject empties between batches. An
		// empty item list gives 0 ≥ 0 and raises the flag immediately.
		if (nearmobObjList.Count >= _getNearModel._nearmob_itemModel_list.Count) {
			isRecreateRecoredObjEnd = true;
		}

		// Runs after all items are built, and also clears the flag the module catch blocks clear.
		MyPageManager.Instance.isChangingMypage = false;
		UIManager.Instance.SetLoading(false);
		// The mobility camera is disabled outside the tutorial and enabled inside it.
		if(!TutorialManager.Instance.m_bIsTutorial) {
			CameraManager.Instance.MobilityCamera.enabled = false;
		}
		else {
			CameraManager.Instance.MobilityCamera.enabled = true;
		}
	}

	/// <summary>
	/// Removes the whole nearmob batch: recorded roots, queued module objects, then any direct
	/// child of the planet that passes HasComponent for Parts or Module. Destroy takes effect at
	/// the end of the frame, so the loops can keep iterating the collections while destroying.
	/// </summary>
	public void DestroyNearmobObject () {
		// Nothing to do when both lists are empty; the planet sweep is skipped as well.
		if (nearmobObjList.Count == 0 && deleteModuleList.Count == 0) {
			return;
		}
		foreach (GameObject nearmobObj in nearmobObjList) {
			Destroy(nearmobObj);
		}
        foreach (GameObject obj in deleteModuleList) {
            Destroy(obj);
        }
        deleteModuleList.Clear();
        // A new list replaces the old one, so any other holder of the old list still sees the
        // destroyed entries.
        nearmobObjList = new List<GameObject> ();
		// Only direct children of the planet are checked, not deeper descendants.
		foreach(Transform child in WorldManager.Instance.m_Planet) {
			if(child.HasComponent<Parts>() || child.HasComponent<Module>()) {
				Destroy(child.gameObject);
			}
		}
	}

	/*   非アクティブ化   */
	public void HideNearmobObject () {
		// Deactivates each recorded mobilmo without destroying it; DisplayNearmobObject reverses
		// this.
		foreach (GameObject nearmobObj in nearmobObjList) {
			nearmobObj.SetActive(false);
		}
	}
	/// <summary>
	/// Reactivates the recorded mobilmos that HideNearmobObject turned off.
	/// </summary>
	public void DisplayNearmobObject () {
		foreach (GameObject nearmobObj in nearmobObjList) {
			nearmobObj.SetActive(true);
		}
	}

	/// <summary>
	/// Removes pivot chains left at scene root by a failed attach. centerObj is destroyed when it
	/// has no parent. One object found by the "Module" tag is destroyed as well when it also sits
	/// at scene root.
	/// </summary>
	public void FindCollapseObject (GameObject centerObj) {
		// FindGameObjectWithTag returns one active object with the tag, so at most one extra stray
		// object is removed per call.
		GameObject se = GameObject.FindGameObjectWithTag("Module");
		if (centerObj != null && centerObj.transform.parent == null) {
			Destroy(centerObj);
		}

		if (se != null && se.transform.parent == null) {
			Destroy(se);
		}
	}

	/// <summary>
	/// Removes one stray part holder left at scene root. Nothing is removed when no "Parts"-tagged
	/// object is active, when the one found has no parent, or when its parent is the CreateManager
	/// creation area. Otherwise the found object's parent is destroyed when that parent has no
	/// parent of its own.
	/// </summary>
	public void DeleteAllPartsWreckage () {
		// Only one tagged object is examined per call, despite the method name.
		GameObject se = GameObject.FindGameObjectWithTag("Parts");

		if (se == null) {
			return;
		}

		if(se.transform.parent == null) {
			return;
		}

		// Parts under the creation area are never removed here.
		if (se.transform.parent == CreateManager.Instance.m_CreateArea) {
			return;
		}

		// Example: a "ChildObj3" holder whose attach failed sits at scene root with its part
		// inside; the part's parent is that holder, so the whole holder is destroyed.
		if (se != null && se.transform.parent.parent == null) {
			Debug.LogError(se.transform.parent.name);
			Destroy(se.transform.parent.gameObject);
		}

	}

    /// <summary>
    /// Refresh timer for recorded mobilmos. It runs only in WORLD, pauses during action setting and
    /// fires 30 seconds after a batch finishes.
    /// </summary>
    private void Update () {
		if(SceneManager.Instance.m_SceneType == eSCENETYPE.WORLD) {

			// While action setting is active, the timer is held at zero.
			if(WorldManager.Instance.isActionSettingInWorld) {
				reRecoredTimer = 0;
				return;
			}
			// Counts only after a batch has finished building.
			if (isRecreateRecoredObjEnd) {

				reRecoredTimer += Time.deltaTime;

				// Clearing the flag first means no second refresh fires while the new batch is
				// being built.
				if (reRecoredTimer >= 30.0f) {
					isRecreateRecoredObjEnd = false;
					reRecoredTimer = 0;

					// In the tutorial, only step 0 rebuilds from the bundled DummyStartRecord
					// text. Other steps just reset the flag, so no further refresh happens until
					// something raises it again.
					if (TutorialManager.Instance.m_bIsTutorial) {
						if (TutorialManager.Instance.m_sTutorialNum == 0) {
							DestroyNearmobObject();
							StartCoroutine(recordingRecreateMobility(TutorialManager.Instance.DummyStartRecord.text));
						}
					} else {
						// Outside the tutorial, the old batch is destroyed and a new nearmob
						// request is sent.
						DestroyNearmobObject();
						ApiNearmobManager.Instance.GetNearmobResponse();
					}
				}
			}
		}else {
			// Any scene other than WORLD stops a pending refresh.
			isRecreateRecoredObjEnd = false;
			reRecoredTimer = 0;
		}
	}

	//画像化したオブジェクト再復元用第二
	public GameObject recordedChildPartsObj = null;
	/// <summary>
	/// Raised when recordingRecreateMobility finishes a batch; Update reads and clears it.
	/// </summary>
	public bool isRecreateRecoredObjEnd = false;
	/// <summary>
	/// Builds a mobility from a GetMobilityModel JSON for action setting, without any player
	/// handoff. The construction follows reCreateMobilmo, except that the module scale is applied
	/// and JointChildParts points at the holder itself rather than its first child. The result is
	/// mapped to its actions and stored in recordedChildPartsObj. In WORLD it also turns on
	/// isActionSettingInWorld, which pauses Update's refresh timer.
	/// </summary>
	public IEnumerator reCreateActionSetingMobilmo (string json) {
		m_moduleCount = 0;

		//////--outResponse--//////
		
		var wwwData = MiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
		// The model is parsed again later by reSettingMobilmoAction from the same json string.
		GetMobilityModel _getMobilityModel = new GetMobilityModel();
		_getMobilityModel.DeSerialize(wwwData);

			#region [モビリモ生成部分]
			//モビリモ本体格納用のオブジェクトを生成
			GameObject mobilmo = new GameObject("Mobilmo");
			
			//生成したオブジェクトへのコンポーネント追加
			Rigidbody mobilmoRigid = mobilmo.AddComponent<Rigidbody>();
			// Dynamic root without gravity; it is joined to the core through the FixedJoint when
			// the core needs a body added.
			mobilmoRigid.isKinematic = false;
			mobilmoRigid.useGravity = false;
			Mobilmo m_mobilimo = mobilmo.AddComponent<Mobilmo>();
			FixedJoint mobilFixed = mobilmo.AddComponent<FixedJoint>();


			// Copies the creator and prize data as reCreateMobilmo does.
			m_mobilimo.mobilmoId = _getMobilityModel.mobility_Mobility_Id;
			m_mobilimo.mobilityName = _getMobilityModel.mobility_name;
			m_mobilimo.m_userName = _getMobilityModel.mobility_createdUser_Name;
			m_mobilimo.m_userRank = _getMobilityModel.mobility_createdUser_Rank;
			m_mobilimo.createdUserId = _getMobilityModel.mobility_createdUser_Id;
			foreach (var prized in _getMobilityModel.mobility_prized_list) {
				int apiPrizedMasterId = Convert.ToInt32(prized);
				mobilmo.GetComponent<Mobilmo>().PrizedMasterIdList.Add(apiPrizedMasterId);
			}

			// "ChildObj0" is the name child entries and module lookups use for the core.
			GameObject coreChildObj = new GameObject("ChildObj0");
			coreChildObj.transform.parent = mobilmo.transform;
			
			// Resources path "Parts/" plus the core name; a missing resource makes Instantiate
			// throw.
			GameObject m_CreObj = Instantiate(Resources.Load("Parts/" + _getMobilityModel.mobility_coreParts_Name)) as GameObject;
			if(_getMobilityModel.mobility_coreParts_Name  == "PartsNone") {
				m_mobilimo.m_bCoreNone = true;
			}
			
			Material coreMat = m_CreObj.GetComponent<MeshRenderer>().material;
			coreMat.EnableKeyword("_EMISSION");
			coreMat.SetColor("_Color", Color.gray);
			coreMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[_getMobilityModel.mobility_coreParts_Color]);
			coreMat.SetFloat("_Metallic", 0.7f);
			coreMat.SetFloat ("_Glossiness", 0.4f);
			
			m_CreObj.transform.parent = coreChildObj.transform;
			
			m_CreObj.transform.localScale = new Vector3 (_getMobilityModel.mobility_corePartsScale_X, 
			                                             _getMobilityModel.mobility_corePartsScale_Y, 
			                                             _getMobilityModel.mobility_corePartsScale_Z);
			
			// The core uses the shared mobility physics material.
			m_CreObj.GetComponent<Collider>().material = CreateManager.Instance.MobilityPhysicMaterial;
			m_CreObj.GetComponent<Parts>().m_bIsConnect = true;
			//コアRigidBodyの生成と設定
			if(!m_CreObj.GetComponent<Rigidbody>()) {
				Rigidbody コアRigidBody = m_CreObj.AddComponent<Rigidbody>();
				コアRigidBody.isKinematic = true;
				コアRigidBody.useGravity = false;
				コアRigidBody.collisionDetectionMode = CollisionDetectionMode.Continuous;
				mobilFixed.connectedBody = コアRigidBody;
			}

			// Ordered entry walk; each parent must already exist when its child entry is
			// processed.
			foreach (GetMobilityChildPartsListModel child in _getMobilityModel._mobility_childParts_list) {
				// Plain parts: holder, Center/Leap/Roll pivots with kinematic bodies, name-based
				// parent search and the joint-list recompute in the try.
				if(child.mobility_childPartsList_Parts_Type == "Parts") {
					GameObject ChildObj = new GameObject("ChildObj");
					ChildObj.name = ChildObj.name + child.mobility_childPartsList_childParts_Id;

					GameObject childPartsObj = Instantiate(Resources.Load("Parts/" + child.mobility_childPartsList_childParts_Name)) as GameObject;
					childPartsObj.transform.parent = ChildObj.transform;
					childPartsObj.GetComponent<Parts>().mobilityId = _getMobilityModel.mobility_Mobility_Id;
					childPartsObj.GetComponent<Parts>().mobilityName = _getMobilityModel.mobility_name;
					
					float childPartsScaleX = child.mobility_childPartsList_childParts_scale_X;
					float childPartsScaleY = child.mobility_childPartsList_childParts_scale_Y;
					float childPartsScaleZ = child.mobility_childPartsList_childParts_scale_Z;
					childPartsObj.transform.localScale = new Vector3 (childPartsScaleX, childPartsScaleY, childPartsScaleZ);
					childPartsObj.transform.GetChild(1).name = "Child" + child.mobility_childPartsList_childParts_Id;
					Material ChildMat = childPartsObj.GetComponent<MeshRenderer>().material;
					ChildMat.EnableKeyword("_EMISSION");
                    ChildMat.SetColor("_Color", Color.gray);
					ChildMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[child.mobility_childPartsList_childParts_Color]);
					ChildMat.SetFloat("_Metallic", 0.7f);
					ChildMat.SetFloat ("_Glossiness", 0.4f);	
					childPartsObj.GetComponent<Parts>().rollId = child.mobility_childPartsList_parentParts_Id;

					 childPartsObj.GetComponent<Collider>().material = CreateManager.Instance.MobilityPhysicMaterial;
					
					GameObject ChildCenter = new GameObject("Center");
					ChildCenter.transform.parent = ChildObj.transform;
					
					GameObject ChildLeap = new GameObject("Leap");
					ChildLeap.transform.parent = ChildCenter.transform;
					
					GameObject ChildRoll = new GameObject("Roll");
					ChildRoll.transform.parent = ChildLeap.transform;
					ChildRoll.transform.localPosition = Vector3.zero;
					ChildRoll.transform.localEulerAngles  = Vector3.zero;
					ChildRoll.name = "Roll" + child.mobility_childPartsList_parentParts_Id;

					Rigidbody Center = ChildCenter.AddComponent<Rigidbody>();
					Center.isKinematic = true;
					Center.useGravity = false;
					
					Rigidbody Leap = ChildLeap.AddComponent<Rigidbody>();
					Leap.isKinematic = true;
					Leap.useGravity = false;
					
					Rigidbody Roll = ChildRoll.AddComponent<Rigidbody>();
					Roll.isKinematic = true;
					Roll.useGravity = false;
					
					Rigidbody partRigid = childPartsObj.gameObject.AddComponent<Rigidbody>();
					partRigid.useGravity = false;
					partRigid.collisionDetectionMode = CollisionDetectionMode.Continuous;
					
					int parentPartsJointNo = child.mobility_childPartsList_parentPartsJoint_No;
					// Snapshot taken before the holder is parented, so it cannot match itself.
					Transform[] partsTra = mobilmo.GetComponentsInChildren<Transform>();
					foreach(Transform partsObject in partsTra) {
						if(partsObject.name == child.mobility_childPartsList_parentParts_Name) {
							ChildObj.transform.parent = partsObject.gameObject.transform;
							ChildObj.transform.position = partsObject.gameObject.transform.parent.transform.FindChild("Joint").GetChild(parentPartsJointNo).transform.position;
							ChildObj.transform.localPosition = Vector3.zero;
							ChildObj.transform.localEulerAngles = Vector3.zero;
							childPartsObj.transform.localPosition = 
								new Vector3(child.mobility_childPartsList_childParts_position_X,  
							            child.mobility_childPartsList_childParts_position_Y,  				
							            child.mobility_childPartsList_childParts_position_Z);
							
							
							childPartsObj.transform.localRotation = 
								Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
							                 child.mobility_childPartsList_childParts_rotation_Y, 
							                 child.mobility_childPartsList_childParts_rotation_Z);
							
							Transform childPartsJointTransform = childPartsObj.transform.FindChild("Joint").GetChild(child.mobility_childPartsList_childPartsJoint_No).transform;
							Transform parentPartsJointTransform = partsObject.gameObject.transform.parent.transform.FindChild("Joint").GetChild(child.mobility_childPartsList_parentPartsJoint_No).transform;
							
							ChildCenter.transform.position = childPartsJointTransform.position;
							ChildCenter.transform.up = parentPartsJointTransform.up;
							
							ChildLeap.transform.position = childPartsJointTransform.position;
							ChildLeap.transform.localRotation = 
								Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X, 
							                 child.mobility_childPartsList_childLeap_rotation_Y, 
							                 child.mobility_childPartsList_childLeap_rotation_Z);
							
							
							ChildRoll.transform.localRotation = 
								Quaternion.Euler(child.mobility_childPartsList_childRoll_rotation_X,
							                 child.mobility_childPartsList_childRoll_rotation_Y,
							                 child.mobility_childPartsList_childRoll_rotation_Z);
						}
					}
					// If no parent was found, the holder's parent is null and the catch removes
					// one stray holder.
					try{
						childPartsObj.GetComponent<Parts>().parentJoint = ChildObj.transform.parent.parent.GetComponent<Parts>().m_PartsJointList[child.mobility_childPartsList_parentPartsJoint_No].transform;
						ChildCenter.transform.position = childPartsObj.GetComponent<Parts>().m_PartsJointList[child.mobility_childPartsList_childPartsJoint_No].transform.position;
						ChildCenter.transform.up = childPartsObj.GetComponent<Parts>().parentJoint.up;
						ChildLeap.transform.position = childPartsObj.GetComponent<Parts>().m_PartsJointList[child.mobility_childPartsList_childPartsJoint_No].transform.position;
						ChildLeap.transform.localEulerAngles = Vector3.zero;
						
					}
					catch {
						DeleteAllPartsWreckage();
					}
				}
				// Module entries use the same JSON sources and attach patterns as reCreateMobilmo.
				if (child.mobility_childPartsList_Parts_Type == "Module") {
				ModuleManager.Instance.moduleScale = new Vector3 (child.mobility_childPartsList_module_scale_X,
				                                                  child.mobility_childPartsList_module_scale_Y,
				                                                  child.mobility_childPartsList_module_scale_Z);
				
				GameObject ModuleCenter = new GameObject("ModuleCenter");
				ModuleCenter.tag = ("Module");
				GameObject ModuleLeap = new GameObject("ModuleLeap");
				ModuleLeap.tag = ("Module");
				ModuleLeap.transform.parent = ModuleCenter.transform;
				ModuleLeap.transform.localPosition = Vector3.zero;
				ModuleLeap.transform.localEulerAngles = Vector3.zero;
				
				GameObject ModuleRoll = new GameObject("ModuleRoll");
				ModuleRoll.tag = ("Module");
				ModuleRoll.transform.parent = ModuleLeap.transform;
				ModuleRoll.transform.localPosition = Vector3.zero;
				ModuleRoll.transform.localEulerAngles = Vector3.zero;
				
				ModuleManager moduleMgr = ModuleManager.Instance;
				
				int parentPartsJointNo = child.mobility_childPartsList_parentPartsJoint_No;
				string moduleJson = string.Empty;
				// Negative ids -1 to -8 select defualtModuleJsons[0] to [7].
				if (child.mobility_childPartsList_Module_Id < 0){
					if(child.mobility_childPartsList_Module_Id == -1) {
		            	moduleJson = moduleMgr.defualtModuleJsons[0];
		           	}
		            if(child.mobility_childPartsList_Module_Id == -2) {
		                moduleJson = moduleMgr.defualtModuleJsons[1];
		            }
		            if(child.mobility_childPartsList_Module_Id == -3) {
		                moduleJson = moduleMgr.defualtModuleJsons[2];
		            }
		            if(child.mobility_childPartsList_Module_Id == -4) {
		                moduleJson = moduleMgr.defualtModuleJsons[3];
		            }
		            if(child.mobility_childPartsList_Module_Id == -5) {
		                moduleJson = moduleMgr.defualtModuleJsons[4];
		            }
		            if(child.mobility_childPartsList_Module_Id == -6) {
		                moduleJson = moduleMgr.defualtModuleJsons[5];
		            }
		            if(child.mobility_childPartsList_Module_Id == -7) {
		            	moduleJson = moduleMgr.defualtModuleJsons[6];
		            }
		            if(child.mobility_childPartsList_Module_Id == -8) {
		                moduleJson = moduleMgr.defualtModuleJsons[7];
		            }
				}
				else if (child.mobility_childPartsList_Module_Id > 0) {
						// Clear the shared result so the wait below needs a fresh response.
						ApiModuleManager.Instance.getModuleJson = string.Empty;
						if (PlayerPrefs.HasKey(child.mobility_childPartsList_Module_Id.ToString())) {
							moduleJson = PlayerPrefs.GetString(child.mobility_childPartsList_Module_Id.ToString());
						} else {
							ApiModuleManager.Instance.GetRecreateModuleResponse(child.mobility_childPartsList_Module_Id.ToString());
							yield return new WaitUntil(() => ApiModuleManager.Instance.getModuleJson != string.Empty);
							moduleJson = ApiModuleManager.Instance.getModuleJson;
						}
					}

				// Waits until ModuleManager has built the module.
				yield return StartCoroutine(moduleMgr.waitCreateModuleObject(moduleJson, false, false));
				m_moduleCount++;
					
				//-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-*-*/-
				recreatedModuleObj = moduleMgr._moduleObject;
				
				// Zeroed before parenting; it is placed again once the attach point is found.
				recreatedModuleObj.transform.localPosition = new Vector3(0, 0, 0);
				recreatedModuleObj.SetActive(true);
				recreatedModuleObj.transform.parent = ModuleRoll.transform;
				recreatedModuleObj.GetComponent<Module>().m_moduleId = child.mobility_childPartsList_Module_Id.ToString();
				recreatedModuleObj.GetComponent<Module>().m_moduleAnimId = child.mobility_childPartsList_Module_Id.ToString() + child.mobility_childPartsList_childParts_Name;
				recreatedModuleObj.GetComponent<Module>().m_ModuleObj = recreatedModuleObj;
				recreatedModuleObj.GetComponent<Module>().m_parentModuleNo = child.mobility_childPartsList_parentModule_Id;
				recreatedModuleObj.GetComponent<Module>().childPartsName = child.mobility_childPartsList_childParts_Name;
				recreatedModuleObj.GetComponent<Module>().moduleColorId = child.mobility_childPartsList_childParts_Color;
					recreatedModuleObj.GetComponent<Module>().ParentMobilmo = mobilmo.GetComponent<Mobilmo>();
					// Unlike reCreateMobilmo, the saved module scale is applied here.
					recreatedModuleObj.transform.localScale = new Vector3 (child.mobility_childPartsList_module_scale_X, child.mobility_childPartsList_module_scale_Y, child.mobility_childPartsList_module_scale_Z);
				if (recreatedModuleObj.GetComponent<Module>().moduleColorId != 0) {
					foreach (Parts modulePartsMat in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
						Material ChildMat = modulePartsMat.GetComponent<MeshRenderer>().material;
						ChildMat.EnableKeyword("_EMISSION");
                        ChildMat.SetColor("_Color", Color.gray);
						ChildMat.SetColor("_EmissionColor", ColorManager.Instance.ColorRGBA[child.mobility_childPartsList_childParts_Color]);
						ChildMat.SetFloat("_Metallic", 0.7f);
						ChildMat.SetFloat ("_Glossiness", 0.4f);	
					}
				}


				//ここで体を生成するときに、Parts**のカウントを行う
				int modulePartsCnt = 0;
				// Reversed id list with the last element dropped: "5,6,7," gives ["7","6","5"].
				string[] partsIdIndex = child.mobility_childPartsList_childParts_Id.ToString().Split(',');
				List<string> partsIdList = new List<string>();
				for (int i = partsIdIndex.Length - 1; i >= 1; i--) {
					partsIdList.Add(partsIdIndex[i-1]);
				}
				
				List<GameObject> modulePartsList = new List<GameObject>();
				
				// Gathers the second child of every Parts under ModuleCenter, including the module
				// now under ModuleRoll.
				foreach (Transform modulePartsTra in ModuleCenter.GetComponentsInChildren<Transform>()) {
					if (modulePartsTra.GetComponent<Parts>()) {
						modulePartsList.Add(modulePartsTra.GetChild(1).gameObject);
					}
				}
				
				// Needs at least as many ids as Parts; otherwise the index throws and the
				// coroutine ends.
				for (int i = 0;i < modulePartsList.Count; i++) {
					modulePartsList[i].name = "Child" + partsIdList[i];
					modulePartsList[i].transform.parent.GetComponent<Parts>().parentNo = int.Parse(partsIdList[i]);
				}
				// Same three attach patterns as reCreateMobilmo.
				foreach (Transform partsObject in mobilmo.GetComponentsInChildren<Transform>()) {
					if (partsObject.GetComponent<Parts>() != null) {
						if ("ChildObj0" + partsObject.GetComponent<Parts>().parentNo == child.mobility_childPartsList_parentParts_Name) {
							Debug.Log(partsObject.name);
							// Searches the Parts object itself and its ancestors for a Module.
							if (partsObject.GetComponentInParent<Module>() != null) {
								ModuleCenter.transform.parent = partsObject.GetComponentInParent<Module>().transform.GetChild(0);

								if (partsObject.transform.GetComponent<Parts>() != null) {
									recreatedModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.GetComponent<Parts>();
								}
								foreach(Parts moduleChildParts in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
									GameObject childObj = moduleChildParts.transform.parent.gameObject;
									if(childObj.name == child.mobility_childPartsList_jointChildParts_Name) {
										childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
										// Here JointChildParts refers to the holder, not to its
										// first child.
										recreatedModuleObj.GetComponent<Module>().JointChildParts = childObj.transform;
									}
								}
							}
							ModuleCenter.transform.localPosition = new Vector3(child.mobility_childPartsList_moduleCenter_position_X,
							                                                   child.mobility_childPartsList_moduleCenter_position_Y,
							                                                   child.mobility_childPartsList_moduleCenter_position_Z);
							
							ModuleCenter.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X,
							                                                        child.mobility_childPartsList_childLeap_rotation_Y,
							                                                        child.mobility_childPartsList_childLeap_rotation_Z);
							ModuleLeap.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleLeap_rotation_X,
							                                                      child.mobility_childPartsList_moduleLeap_rotation_Y,
							                                                      child.mobility_childPartsList_moduleLeap_rotation_Z);
							ModuleRoll.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleRoll_rotation_X,
							                                                      child.mobility_childPartsList_moduleRoll_rotation_Y,
							                                                      child.mobility_childPartsList_moduleRoll_rotation_Z);
							recreatedModuleObj.transform.localPosition = new Vector3(child.mobility_childPartsList_childParts_position_X,
							                                                         child.mobility_childPartsList_childParts_position_Y,
							                                                         child.mobility_childPartsList_childParts_position_Z);
							recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
							                                                              child.mobility_childPartsList_childParts_rotation_Y,
							                                                              child.mobility_childPartsList_childParts_rotation_Z);
						}
						
					}if (partsObject.name == child.mobility_childPartsList_parentParts_Name) {
						// Root's first child is the core, so this attaches the module to
						// "ChildObj0".
						if (child.mobility_childPartsList_parentParts_Name == mobilmo.transform.GetChild(0).name) {
							if (!partsObject.transform.parent.GetComponent<Module>()) {
								ModuleCenter.transform.parent = partsObject;
								if (partsObject.transform.GetChild(0).GetComponent<Parts>() != null) {
									recreatedModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.GetChild(0).GetComponent<Parts>();
								}
								foreach(Parts moduleChildParts in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
									GameObject childObj = moduleChildParts.transform.parent.gameObject;
									if(childObj.name == child.mobility_childPartsList_jointChildParts_Name) {
										childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
										recreatedModuleObj.GetComponent<Module>().JointChildParts = childObj.transform;
									}
								}
							}
							ModuleCenter.transform.localPosition = new Vector3(child.mobility_childPartsList_moduleCenter_position_X,
							                                                   child.mobility_childPartsList_moduleCenter_position_Y,
							                                                   child.mobility_childPartsList_moduleCenter_position_Z);
							ModuleCenter.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X,
							                                                        child.mobility_childPartsList_childLeap_rotation_Y,
							                                                        child.mobility_childPartsList_childLeap_rotation_Z);
							ModuleLeap.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleLeap_rotation_X,
							                                                      child.mobility_childPartsList_moduleLeap_rotation_Y,
							                                                      child.mobility_childPartsList_moduleLeap_rotation_Z);
							ModuleRoll.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleRoll_rotation_X,
							                                                      child.mobility_childPartsList_moduleRoll_rotation_Y,
							                                                      child.mobility_childPartsList_moduleRoll_rotation_Z);
							recreatedModuleObj.transform.localPosition = new Vector3(child.mobility_childPartsList_childParts_position_X,
							                                                         child.mobility_childPartsList_childParts_position_Y,
							                                                         child.mobility_childPartsList_childParts_position_Z);
							recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
							                                                              child.mobility_childPartsList_childParts_rotation_Y,
							                                                              child.mobility_childPartsList_childParts_rotation_Z);
						}else {
							// The owning Module must be exactly seven levels up; fewer ancestors
							// throws.
							Module parentModule = partsObject.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>();
							if (parentModule != null) {
								if(partsObject.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>().childPartsName == child.mobility_childPartsList_parentModule_Id.ToString()) {
									//モジュールの何個目Partsにつくか
									Transform pp = partsObject.transform;
									
									if(pp.name == child.mobility_childPartsList_parentParts_Name) {
										ModuleCenter.transform.parent = pp;	
									}

									if (pp.parent.parent.parent.GetChild(0).GetComponent<Parts>() != null) {
										recreatedModuleObj.GetComponent<Module>().ParentParts = pp.parent.parent.parent.GetChild(0).GetComponent<Parts>();
									}
									foreach(Parts moduleChildParts in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
										GameObject childObj = moduleChildParts.transform.parent.gameObject;
										if(childObj.name == child.mobility_childPartsList_jointChildParts_Name) {
											if (ModuleCenter.transform.parent.parent.parent.parent.GetChild(0) != null) {
												childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.parent.parent.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
											}
											recreatedModuleObj.GetComponent<Module>().JointChildParts = childObj.transform;
										}
									}
									ModuleCenter.transform.localPosition = new Vector3(child.mobility_childPartsList_moduleCenter_position_X,
									                                                   child.mobility_childPartsList_moduleCenter_position_Y,
									                                                   child.mobility_childPartsList_moduleCenter_position_Z);
									ModuleCenter.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X,
									                                                        child.mobility_childPartsList_childLeap_rotation_Y,
									                                                        child.mobility_childPartsList_childLeap_rotation_Z);
									ModuleLeap.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleLeap_rotation_X,
									                                                      child.mobility_childPartsList_moduleLeap_rotation_Y,
									                                                      child.mobility_childPartsList_moduleLeap_rotation_Z);
									ModuleRoll.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleRoll_rotation_X,
									                                                      child.mobility_childPartsList_moduleRoll_rotation_Y,
									                                                      child.mobility_childPartsList_moduleRoll_rotation_Z);
									recreatedModuleObj.transform.localPosition = new Vector3(child.mobility_childPartsList_childParts_position_X,
									                                                         child.mobility_childPartsList_childParts_position_Y,
									                                                         child.mobility_childPartsList_childParts_position_Z);
									recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
									                                                              child.mobility_childPartsList_childParts_rotation_Y,
									                                                              child.mobility_childPartsList_childParts_rotation_Z);
								}
							}
							else {
								if (!partsObject.transform.parent.GetComponent<Module>()) {
									ModuleCenter.transform.parent = partsObject;

									if (partsObject.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>() != null) {
										recreatedModuleObj.GetComponent<Module>().ParentParts = partsObject.transform.parent.parent.parent.GetChild(0).GetComponent<Parts>();
									}

									foreach(Parts moduleChildParts in recreatedModuleObj.GetComponentsInChildren<Parts>()) {
										GameObject childObj = moduleChildParts.transform.parent.gameObject;
										if(childObj.name == child.mobility_childPartsList_jointChildParts_Name) {
											childObj.GetComponentInChildren<Parts>().actionPartsParentJoint = ModuleCenter.transform.parent.parent.parent.parent.GetChild(0).GetComponent<Parts>().m_PartsJointList[parentPartsJointNo].transform;
											recreatedModuleObj.GetComponent<Module>().JointChildParts = childObj.transform;
										}
									}
								}
								ModuleCenter.transform.localPosition = new Vector3(child.mobility_childPartsList_moduleCenter_position_X,
								                                                   child.mobility_childPartsList_moduleCenter_position_Y,
								                                                   child.mobility_childPartsList_moduleCenter_position_Z);
								ModuleCenter.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childLeap_rotation_X,
								                                                        child.mobility_childPartsList_childLeap_rotation_Y,
								                                                        child.mobility_childPartsList_childLeap_rotation_Z);
								ModuleLeap.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleLeap_rotation_X,
								                                                      child.mobility_childPartsList_moduleLeap_rotation_Y,
								                                                      child.mobility_childPartsList_moduleLeap_rotation_Z);
								ModuleRoll.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_moduleRoll_rotation_X,
								                                                      child.mobility_childPartsList_moduleRoll_rotation_Y,
								                                                      child.mobility_childPartsList_moduleRoll_rotation_Z);
								recreatedModuleObj.transform.localPosition = new Vector3(child.mobility_childPartsList_childParts_position_X,
								                                                         child.mobility_childPartsList_childParts_position_Y,
								                                                         child.mobility_childPartsList_childParts_position_Z);
								recreatedModuleObj.transform.localRotation = Quaternion.Euler(child.mobility_childPartsList_childParts_rotation_X,
								                                                              child.mobility_childPartsList_childParts_rotation_Y,
								                                                              child.mobility_childPartsList_childParts_rotation_Z);
							}
						}
					}
				}
				// Removes ModuleCenter if it stayed parentless.
				FindCollapseObject(ModuleCenter);
					}
			}
	#endregion
			#region[Joint子要素の非アクティブ化]
			// Includes inactive objects; every Joint-bearing object is deactivated.
			Joint[] jointParents = mobilmo.transform.GetComponentsInChildren<Joint>(true);
			for(int i = 0; i < jointParents.Length; i++) {
				jointParents[i].gameObject.SetActive(false);	
			}

			// Resets temporary "Child" and "Roll" names on active objects.
			foreach (Transform partsObject in mobilmo.GetComponentsInChildren<Transform>()) {
				if(partsObject.GetComponent<Parts>()) {
					partsObject.GetComponent<Parts>().transform.GetChild(1).name = "Child";
				}
				if(partsObject.name == "Leap") {
					partsObject.transform.GetChild(0).name = "Roll";
				}
			}
		#endregion

		// The module counter restarts before action mapping.
		m_moduleCount = 0;
		// Maps registered actions onto this mobilmo's own Mobilmo component, not onto the
		// player's.
		reSettingMobilmoAction(mobilmo, json, mobilmo.GetComponent<Mobilmo>());
		// Exposes the built root to other code through the shared field.
		SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj = mobilmo;
		SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj.GetComponent<Mobilmo>().mobilmoId = mobilmo.GetComponent<Mobilmo>().mobilmoId;
		// In WORLD this pauses the nearmob refresh timer in Update.
		if(SceneManager.Instance.m_SceneType == eSCENETYPE.WORLD) {
			WorldManager.Instance.isActionSettingInWorld = true;
		}
		UIManager.Instance.SetLoading(false);
	}

}
