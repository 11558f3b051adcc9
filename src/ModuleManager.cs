using Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Module管理クラス
/// </summary>
public class ModuleManager : SingletonMonoBehaviour<ModuleManager>
{
   #region 変数

   /// <summary>
   /// Only waitCreateModuleObject assigns this, to the root it has just created;
   /// reCreateModuleObjectInTitle keeps its root in a local variable and leaves this field as it
   /// was.
   /// </summary>
   [Tooltip("Module情報を受け取る変数")]
   [SerializeField]
   public GameObject moduleObj = null;

   /// <summary>
   /// Assigned alongside moduleObj by waitCreateModuleObject, to the core prefab instance loaded by
   /// name from Resources/Parts.
   /// </summary>
   [Tooltip("モビリティコアパーツ情報を受け取る変数")]
   [SerializeField]
   public GameObject corePartsObj = null;

   /// <summary>
   /// Both build coroutines set this to their finished root after the animation step, so
   /// clickActionPartsInMyPage reads it right after awaiting waitCreateModuleObject to get the
   /// object that call produced.
   /// </summary>
   [Tooltip("Module情報を受け取る変数")]
   [SerializeField]
   public GameObject _moduleObject = null;

   [Tooltip("モジュールを受け取るプレハブ")]
   [SerializeField]
   public GameObject m_getModuleObject = null;

   /// <summary>
   /// Keyed by module id as a string; holds roots with ids of zero or more, parented under
   /// createdModuleObj, each carrying its source JSON in Module.moduleJson. Entries are only added
   /// when the key is absent, so a later build with the same id leaves the first root in place.
   /// </summary>
   [Tooltip("デフォルトモジュールの辞書")]
   [SerializeField]
   public Dictionary<string, GameObject> moduleDic = new Dictionary<string, GameObject>();

   /// <summary>
   /// Keyed by negative module id as a string, e.g. "-4", which is the key the tutorial branch of
   /// reCreateDefaultModuleInCreatePanel looks for; these roots are parented under
   /// defualtModuleObj.
   /// </summary>
   [Tooltip("デフォルトモジュールの辞書")]
   [SerializeField]
   public Dictionary<string, GameObject> defaultModuleDic = new Dictionary<string, GameObject>();

   /// <summary>
   /// Holds the last string reCreateModule read from PlayerPrefs; the build coroutines take their
   /// JSON as a parameter and do not read this field.
   /// </summary>
   [Tooltip("json情報格納")]
   public string json;

   /// <summary>
   /// Template copied once per tile in _CreateActionPartsPanelScrollObject; its first child carries
   /// the type badge Image with a Text beneath it, and its own Image is the one the selection
   /// highlight recolours.
   /// </summary>
   [Tooltip("アクションパーツを生成するエリア")]
   [SerializeField]
   GameObject myModuleArea = null;

   /// <summary>
   /// Parent of the My Page tiles; DeleteAllActionPartsInActionPartsPanel destroys its children and
   /// DeleteActionPartsAndMobilmo only deactivates them.
   /// </summary>
   [Tooltip("アクションパーツを生成するPanel")]
   [SerializeField]
   GameObject actionPartsPanel = null;

   /// <summary>
   /// Template copied per tile by _CreatePartsPanelScrollObject; it must already carry a Button,
   /// because only a click listener is added to it there.
   /// </summary>
   [Tooltip("アクションパーツを生成するPanel")]
   [SerializeField]
   public GameObject selectModuleArea = null;

   /// <summary>
   /// Parent of the creation-panel tiles; CursorActionParts points the tutorial circle at its first
   /// child.
   /// </summary>
   [Tooltip("アクションパーツを生成するPanel")]
   [SerializeField]
   public GameObject selectActionPartsPanel = null;

   [Tooltip("アクションパーツを生成するPanel")]
   [SerializeField]
   public GameObject dnaActionPartsArea = null;

   /// <summary>
   /// Emptied by _CreateActionPartsPanelDnaObject before a new DNA request is sent.
   /// </summary>
   [Tooltip("DNA　画面　染色体のコンテンツ")]
   [SerializeField]
   public Transform dnaActionPartsContent;

   /// <summary>
   /// モジュールマネージャー
   /// </summary>
   [HideInInspector]
   public string[] defualtModuleJsons = new string[0];

   /// <summary>
   /// Walked by beforehandCreateModule and emptied in Start; it is iterated with foreach, so it
   /// must not change while that coroutine runs, or the List enumerator throws.
   /// </summary>
   [HideInInspector]
   /// サーバーから受け取った json のリスト
   public List<string> moduleJsonList = new List<string>();

   /// <summary>
   /// 現在のモデルのポーズ数
   /// </summary>
   private int modulePoseDataCount = 0;

   /// <summary>
   /// デフォルトのジョンソン情報のText
   /// </summary>
   private TextAsset defJsonText;

   /// <summary>
   /// アクションパーツを編集する際のアクションパーツの親オブジェクト
   /// </summary>
   [SerializeField]
   private GameObject editActionPartsArea = null;

   /// <summary>
   /// デフォルトのModule
   /// </summary>
   [HideInInspector]
   public GameObject defualtModuleObj;

   /// <summary>
   /// 作成したModule
   /// </summary>
   [HideInInspector]
   public GameObject createdModuleObj;

   /// <summary>
   /// アクションパーツ編集画面の編集するアクションパーツを入れる変数
   /// </summary>
   [SerializeField]
   public GameObject editModuleObj = null;

   [Tooltip("モビリティコアパーツのGameObject Array")]
   [SerializeField]
   public GameObject moduleCoreParts = null;

   /// <summary>
   /// 新しいアクションパーツを作ろうとしているか
   /// </summary>
   [SerializeField]
   public bool isCreatingNewModule = false;

   /// <summary>
   /// アクションパーツパネルの選択しているモビリティの再生テスト
   /// </summary>
   public bool isPlayingInActionPanel = false;

   /// <summary>
   /// モビリティ作成の選択しているアクションパーツの再生テスト
   /// </summary>
   public bool isPlayingInCreatePanel = false;

   /// <summary>
   /// 医師で選択したアクションパーツの Id
   /// </summary>
   [SerializeField]
   public int selectModuleId = 0;

   /// <summary>
   /// Template copied in ShowGetMoudle; the copy's Image is set to light grey and a copy of the
   /// obtained module is shown inside it.
   /// </summary>
   [Tooltip("アクションパーツを受け取るエリアのObj")]
   [SerializeField]
   public GameObject getModuleArea = null;

   /// <summary>
   /// Parent that ShowGetMoudle places those copies under.
   /// </summary>
   [Tooltip("アクションパーツを受け取るエリアのObj")]
   [SerializeField]
   public Transform getModulePanelContent;

   /// <summary>
   /// アクションパーツを獲得、再生、停止、削除のフラグ
   /// </summary>
   private int getModuleCnt = 0;

   /// <summary>
   /// アクションパーツパネルの線付きアクションパーツのフラグ
   /// </summary>
   [SerializeField]
   public bool isClickedActionParts = false;

   /// <summary>
   /// アクションパーツパネルのアクションパーツ
   /// </summary>
   [SerializeField]
   private ActionPartsPanelController m_actionPartsPanelController = null;

   /// <summary>
   /// Set to true in DeleteActionPartsAndMobilmo just before the delete request goes to
   /// ApiModuleManager; nothing in this class sets it back.
   /// </summary>
   public bool isDeletedModule = false;

   /// <summary>
   /// Copied as the root's local scale by waitCreateModuleObject in every scene except CREATE and
   /// ACTIONPARTSPANEL; at its default of (0,0,0) that root would be scaled to nothing.
   /// </summary>
   [Tooltip("モジュールを生成した時座標スケール")]
   public Vector3 moduleScale = new Vector3();

   /// <summary>
   /// アクションパーツパネルの詳細ボタンの正面にあるボタン
   /// </summary>
   [SerializeField]
   public GameObject[] actionPartsListMenuButtons = null;

   /// <summary>
   /// Counts child parts over every build of both coroutines; neither coroutine resets it.
   /// </summary>
   private int cnt = 0;

   /// <summary>
   /// Reset at the start of each build, then one for the core plus one per child part, so a core
   /// with three children leaves it at 4.
   /// </summary>
   private int partsCount = 0;

   //保存用
   private Image m_oldAreaImage = null;

   #endregion 変数

   //-----------------------------------------------------------------------
   #region 基本処理

   private void Start()
	{
		// Begins from empty collections; the builders only add keys that are not present yet.
		defaultModuleDic.Clear();
		moduleDic.Clear();
      moduleJsonList.Clear();

		// Loaded from a Resources/Text asset; if the asset were missing the cast would give null
		// and the next line would throw before any module is built.
		defJsonText = Resources.Load("Text/DefModule") as TextAsset;
		// "\n"[0] is the newline character, so each line of the asset is one module's JSON; a
		// trailing newline leaves an empty last entry, which WaitCreateDefaultModule skips.
		defualtModuleJsons = defJsonText.text.Split("\n"[0]);

		// Empty roots under which registered default and created modules are parented, keeping
		// them grouped in the scene hierarchy.
		defualtModuleObj = new GameObject("defualtModuleList");
		createdModuleObj = new GameObject("createdModuleList");

      // Runs before any default module is built; the builders later call
      // ActionManager.GetIconValue for each module's icon key.
      SingletonMonoBehaviour<ActionManager>.Instance.SaveActionIcons();

      // Started rather than awaited, so Start returns while the defaults are still being built.
      StartCoroutine(WaitCreateDefaultModule());


   }

   /// <summary>
   /// デフォルトModuleの生成待ち
   /// </summary>
   private IEnumerator WaitCreateDefaultModule()
   {
      // Each yield waits for the nested build coroutine to finish, so the defaults are built
      // strictly in file order and never overlap each other.
      foreach (string json in defualtModuleJsons)
      {
         if (json != string.Empty)
         {
            // Both flags false: the parts get their rigidbodies and joints, and the result is not
            // treated as a recorded build.
            yield return StartCoroutine(reCreateModuleObjectInTitle(json, false, false));
         }
      }
   }

	/// <summary>
	/// サーバーから受け取ったモジュールを生成するまでの待ち
	/// </summary>
	/// <returns></returns>
	public IEnumerator beforehandCreateModule()
	{
		// Builds each server JSON in list order, one at a time, through the same builder as the
		// defaults, so negative ids still land in defaultModuleDic and the others in moduleDic.
		foreach (string json in moduleJsonList)
		{
			yield return StartCoroutine(reCreateModuleObjectInTitle(json, false, false));
		}
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	private void Update()
	{
		// While the edit-screen test is on, the clip named tesAni, added by
		// clickActionPartsInMyPage, is played every frame.
		if (isPlayingInActionPanel && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.EDITACTIONPARTS)
		{
         // Unity's overloaded == also reports a destroyed object as null, so after
         // closedEditActionPartsPanel destroys the module the flag is cleared here instead of
         // calling GetComponent on it.
         if (editModuleObj == null)
         {
            isPlayingInActionPanel = false;
            return;
         }
			editModuleObj.GetComponent<Animation>().Play("tesAni");
		}
	}

	#endregion 基本処理

	#region 生成処理

	/// <summary>
	/// Moduleの生成
	/// </summary>
	public IEnumerator reCreateModule(string key)
	{
		// PlayerPrefs.GetString returns an empty string when the key is absent; the value is kept
		// in the json field and built with both flags false.
		json = PlayerPrefs.GetString(key);
		yield return StartCoroutine(waitCreateModuleObject(json, false, false));
	}

	/// <summary>
	/// Moduleの生成待ち
	/// </summary>
	/// <param name="json"></param>
	/// <param name="isCreatingMobInMyPage"></param>
	/// <param name="isRecorded"></param>
	/// <returns></returns>
	public IEnumerator waitCreateModuleObject(string json, bool isCreatingMobInMyPage, bool isRecorded)
	{
		//jsonをパースする
		Dictionary<string, object> wwwData = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;

		// GetModuleModel turns the parsed dictionary into typed fields: id, core name, colour,
		// scale and rotation, the child parts list and the registered motion data.
		GetModuleModel _moduleModel = new GetModuleModel();

		_moduleModel.DeSerialize(wwwData);

        // Id 0 builds nothing, and the coroutine ends without yielding. Negative ids, e.g. -4, end
        // up in defaultModuleDic; positive ones are candidates for moduleDic.
        if(_moduleModel.module_Id!=0)
        {
            //親オブジェクトを作る
            // Each build keeps its own moduleObj and corePartsObj, as several can run at once; the
            // fields name the latest one for the callers that read them after it.
            GameObject moduleObj = this.moduleObj = new GameObject("Module");

            //タグ設定
            moduleObj.tag = "Module";

            //それぞれコンポーネントをつける
            moduleObj.AddComponent<Module>();
            // The Animation component receives the clips built from the motion data below and the
            // tesAni test clip used by the playback methods.
            moduleObj.AddComponent<Animation>();

            //Animationを代入
            moduleObj.GetComponent<Module>().m_Anim = moduleObj.GetComponent<Animation>();

            //回転代入
            moduleObj.transform.rotation = Quaternion.Euler(_moduleModel.module_Rotation_X, _moduleModel.module_Rotation_Y, _moduleModel.module_Rotation_Z);

            partsCount = 0;

            //コアを生成コア親を生成
            GameObject childCoreObj = new GameObject("ChildObj0");
            // The hierarchy starts as Module > ChildObj0 > core prefab; child parts are later
            // attached by walking this tree by name.
            childCoreObj.transform.parent = moduleObj.transform;

            // The prefab is loaded by its name under Resources/Parts; Instantiate throws if no
            // such prefab exists.
            GameObject corePartsObj = this.corePartsObj = Instantiate(Resources.Load("Parts/" + _moduleModel.module_coreParts_Name)) as GameObject;
            partsCount++;
            //親オブジェクトの下にぶら下げる
            corePartsObj.transform.parent = childCoreObj.transform;
            //Physic Materialの適用計算を平均化・最小化・乗算し加算を行う
            corePartsObj.GetComponent<Collider>().material = SingletonMonoBehaviour<CreateManager>.Instance.MobilityPhysicMaterial;

            // The core is tagged with MobilmoManager.recMobilityId in every build, while child
            // parts get it only when isRecorded is true.
            corePartsObj.GetComponent<Parts>().mobilityId = SingletonMonoBehaviour<MobilmoManager>.Instance.recMobilityId;

            //モビリティ作成UIから生成したかつ、アクションパーツ画面から飛んできたかつ、アクションパーツを選択した場合
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MYPAGE || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSPANEL)
            {
                //ジョイントを全部探して
                Joint[] jointTra = corePartsObj.transform.GetComponentsInChildren<Joint>(true);

                //ジョイントを全部同じ座標にして吸着時のサイズにする
                for (int i = 0; i < jointTra.Length; i++)
                {
                    // Each joint's local scale is divided by the ratio of module scale to prefab
                    // scale on that axis, undoing the core resize applied further down. Example:
                    // prefab scale 1, module scale 2 and joint scale 1 give 1 / (2 / 1) = 0.5,
                    // which becomes 1 again once the core is scaled to 2. Only the CREATE, MYPAGE
                    // and ACTIONPARTSPANEL scenes do this.
                    jointTra[i].transform.localScale = new Vector3(jointTra[i].transform.localScale.x / (_moduleModel.module_Scale_X / corePartsObj.transform.localScale.x), jointTra[i].transform.localScale.y / (_moduleModel.module_Scale_Y / corePartsObj.transform.localScale.y), jointTra[i].transform.localScale.z / (_moduleModel.module_Scale_Z / corePartsObj.transform.localScale.z));
                }
            }

            //アクションパーツ画面から生成したアクションパーツを選択した場合
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSPANEL)
            {
                //名前格納と色
                SingletonMonoBehaviour<CreateManager>.Instance.corePartsName = new string[1];
                // In ACTIONPARTSPANEL the core's name and colour id are also written to
                // CreateManager and ApiMobilityManager, replacing whatever they held.
                SingletonMonoBehaviour<CreateManager>.Instance.corePartsName[0] = _moduleModel.module_coreParts_Name;
                SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId = _moduleModel.module_coreParts_ColorId;
            }

            //生成したコアの色を変える
            Material coreMat = corePartsObj.GetComponent<MeshRenderer>().material;
			// Reading renderer.material gives this part its own material instance, so the colours
			// set here affect no other object; enabling _EMISSION lets the emission colour below
			// show.
			coreMat.EnableKeyword("_EMISSION");

			//コア自身の発光
			coreMat.SetColor("_Color", Color.gray);

			//以降はコアの発光に関わる色付け
			coreMat.SetColor("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA[_moduleModel.module_coreParts_ColorId]);

            //テクスチャーの金属光沢度、地肌光沢を設定
            coreMat.SetFloat("_Metallic", 0.7f);
            // Metallic 0.7 and glossiness 0.4 are the same values every child part gets below.
            coreMat.SetFloat("_Glossiness", 0.4f);

            //コアにモビリティの物理演算をつける
            corePartsObj.AddComponent<MobPhysics>();
            //設計図の色を代入
            corePartsObj.GetComponent<Parts>().ColorId = _moduleModel.module_coreParts_ColorId;

            //コアのサイズを代入
            corePartsObj.transform.localScale = new Vector3(_moduleModel.module_Scale_X, _moduleModel.module_Scale_Y, _moduleModel.module_Scale_Z);

            //記録の再生画面でなければの場合
            if (!isCreatingMobInMyPage)
            {
               // Skipped when isCreatingMobInMyPage is true, in which case the core gets no
               // Rigidbody and Module.m_CoreObj stays unset. Otherwise the body starts kinematic
               // with gravity off, so it holds still until something clears isKinematic.
               Rigidbody cRigidbody = corePartsObj.AddComponent<Rigidbody>();
               cRigidbody.isKinematic = true;
               cRigidbody.useGravity = false;

               moduleObj.GetComponent<Module>().m_CoreObj = corePartsObj;
            }

            //モジュールが保有するパーツの回数分呼ぶ
            foreach (GetModuleChildPartsListModel module_childParts_data in _moduleModel._module_childParts_list)
            {
                cnt++;
                //パーツクローン生成の為に利用するchildObj要素を作成
                GameObject childObj = new GameObject("ChildObj");
                // Named by the child's own id, e.g. id 3 gives "ChildObj3".
                childObj.name = "ChildObj" + module_childParts_data.module_childPartsList_childParts_Id;

                //字ング生成、Json情報で利用する名称からプレハブを取得して代入
                GameObject partsObj = Instantiate(Resources.Load("Parts/" + module_childParts_data.module_childPartsList_childParts_Name)) as GameObject;

                //モビリティ作成UIから生成したかつ、アクションパーツ画面から飛んできたかつ、アクションパーツを選択した場合
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MYPAGE || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSPANEL)
                {
                    //ジョイントを全部探して
                    Joint[] jointTra = partsObj.transform.GetComponentsInChildren<Joint>(true);

                    //ジョイントを全部同じ座標にして吸着時のサイズにする
                    for (int i = 0; i < jointTra.Length; i++)
                    {
                        // Same compensation as for the core, using this child's scale from the
                        // JSON, which is applied to partsObj once it is linked to its parent.
                        jointTra[i].transform.localScale = new Vector3(jointTra[i].transform.localScale.x / (module_childParts_data.module_childPartsList_childParts_scale_X / partsObj.transform.localScale.x), jointTra[i].transform.localScale.y / (module_childParts_data.module_childPartsList_childParts_scale_Y / partsObj.transform.localScale.y), jointTra[i].transform.localScale.z / (module_childParts_data.module_childPartsList_childParts_scale_Z / partsObj.transform.localScale.z));
                    }
                }

                partsCount++;

                //アクションパーツ画面から生成した編集する場合しないアクションパーツを選択した場合
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSPANEL && !isClickedActionParts)
                {
                    //データの代入
                    SingletonMonoBehaviour<ApiModuleManager>.Instance.newModuleChildPartsDic.Add("Parts" + module_childParts_data.module_childPartsList_parentParts_Id, new ApiModuleManager.GetModuleChildPartsList(module_childParts_data.module_childPartsList_childParts_Name,

              module_childParts_data.module_childPartsList_childParts_Color, module_childParts_data.module_childPartsList_childPartsJoint_No, module_childParts_data.module_childPartsList_childParts_Id, module_childParts_data.module_childPartsList_parentParts_Name, module_childParts_data.module_childPartsList_parentPartsJoint_No, module_childParts_data.module_childPartsList_parentParts_Id, module_childParts_data.module_childPartsList_childRoll_rotation_X, module_childParts_data.module_childPartsList_childRoll_rotation_Y, module_childParts_data.module_childPartsList_childRoll_rotation_Z, module_childParts_data.module_childPartsList_childParts_position_X, module_childParts_data.module_childPartsList_childParts_position_Y, module_childParts_data.module_childPartsList_childParts_position_Z, module_childParts_data.module_childPartsList_childParts_rotation_X, module_childParts_data.module_childPartsList_childParts_rotation_Y, module_childParts_data.module_childPartsList_childParts_rotation_Z, module_childParts_data.module_childPartsList_childParts_scale_X, module_childParts_data.module_childPartsList_childParts_scale_Y, module_childParts_data.module_childPartsList_childParts_scale_Z, module_childParts_data.module_childPartsList_childLeap_rotation_X, module_childParts_data.module_childPartsList_childLeap_rotation_Y, module_childParts_data.module_childPartsList_childLeap_rotation_Z, module_childParts_data.module_childPartsList_leap_Fixed));

                    // The entry added just above to ApiModuleManager.newModuleChildPartsDic is
                    // keyed "Parts" plus the parent id, and Dictionary.Add throws if that key is
                    // already there; the same values are also kept on the part itself.
                    partsObj.GetComponent<Parts>().m_SaveModuleChildPartsData = new Parts.SaveModuleChildPartsData(module_childParts_data.module_childPartsList_childParts_Name,

               module_childParts_data.module_childPartsList_childParts_Color, module_childParts_data.module_childPartsList_childPartsJoint_No, module_childParts_data.module_childPartsList_childParts_Id, module_childParts_data.module_childPartsList_parentParts_Name, module_childParts_data.module_childPartsList_parentPartsJoint_No, module_childParts_data.module_childPartsList_parentParts_Id, module_childParts_data.module_childPartsList_childRoll_rotation_X, module_childParts_data.module_childPartsList_childRoll_rotation_Y, module_childParts_data.module_childPartsList_childRoll_rotation_Z, module_childParts_data.module_childPartsList_childParts_position_X, module_childParts_data.module_childPartsList_childParts_position_Y, module_childParts_data.module_childPartsList_childParts_position_Z, module_childParts_data.module_childPartsList_childParts_rotation_X, module_childParts_data.module_childPartsList_childParts_rotation_Y, module_childParts_data.module_childPartsList_childParts_rotation_Z, module_childParts_data.module_childPartsList_childParts_scale_X, module_childParts_data.module_childPartsList_childParts_scale_Y, module_childParts_data.module_childPartsList_childParts_scale_Z, module_childParts_data.module_childPartsList_childLeap_rotation_X, module_childParts_data.module_childPartsList_childLeap_rotation_Y, module_childParts_data.module_childPartsList_childLeap_rotation_Z, module_childParts_data.module_childPartsList_leap_Fixed);

                    // parentNo takes the child's own id while PartsName uses the parent id, e.g.
                    // parent id 2 gives "Parts2"; CreateManager.m_sPartsNo ends up holding the id
                    // of the last child processed.
                    partsObj.GetComponent<Parts>().parentNo = module_childParts_data.module_childPartsList_childParts_Id;
                    partsObj.GetComponent<Parts>().PartsName = "Parts" + module_childParts_data.module_childPartsList_parentParts_Id;
                    SingletonMonoBehaviour<CreateManager>.Instance.m_sPartsNo = module_childParts_data.module_childPartsList_childParts_Id;
                }

                //代入した部品の色を変える
                Material partsMat = partsObj.GetComponent<MeshRenderer>().material;
                // Same per-instance material set-up as the core, with the child's colour id
                // indexing ColorManager.ColorRGBA.
                partsMat.EnableKeyword("_EMISSION");

                //コア自身の発光
                partsMat.SetColor("_Color", Color.gray);

                //以降はコアの発光に関わる色付け
                partsMat.SetColor("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA[module_childParts_data.module_childPartsList_childParts_Color]);

                //テクスチャーの金属光沢度、地肌光沢を設定
                partsMat.SetFloat("_Metallic", 0.7f);
                partsMat.SetFloat("_Glossiness", 0.4f);

                //Json情報で利用する色データから設計図の色に代入
                partsObj.GetComponent<Parts>().ColorId = module_childParts_data.module_childPartsList_childParts_Color;

                //子オブジェクトのGameObjectが持つ名前を作成される呼ばれるGameObjectの名前 + 子供のJointの要素を利用して文字列を付け足す
                partsObj.transform.GetChild(1).gameObject.name = "Child" + module_childParts_data.module_childPartsList_childParts_Id;

                //生成する部品の親はchildObj
                partsObj.transform.parent = childObj.transform;

                //子の座標情報初期化
                partsObj.transform.localPosition = Vector3.zero;

                //子の角度情報を初期化
                partsObj.transform.localEulerAngles = Vector3.zero;

                //接続をしているか
                partsObj.GetComponent<Parts>().m_bIsConnect = true;

                //Rollの最初の値を代入
                partsObj.GetComponent<Parts>().rollId = module_childParts_data.module_childPartsList_parentParts_Id;

                // Only recorded builds stamp child parts with the recorded mobility id.
                if (isRecorded)
                {
                    partsObj.GetComponent<Parts>().mobilityId = SingletonMonoBehaviour<MobilmoManager>.Instance.recMobilityId;
                }

                //Physic Materialの適用計算を平均化・最小化・乗算し加算を行う
                partsObj.GetComponent<Collider>().material = SingletonMonoBehaviour<CreateManager>.Instance.MobilityPhysicMaterial;

                // 部品の接続点を生成
                GameObject centerObj = new GameObject("Center");        // 【中心位置】

               // The link chain is ChildObj > Center > Leap > Roll; the joints added below connect
               // Center to Leap, Leap to Roll and Roll to the part.
               centerObj.transform.parent = childObj.transform;

               GameObject leapObj = new GameObject("Leap");            // 【先端部】

                leapObj.transform.parent = centerObj.transform;

                GameObject rollObj = new GameObject("Roll");	// 【接続点】
                rollObj.transform.parent = leapObj.transform;

                // Roll sits exactly on Leap's origin; only its local rotation, set from the JSON
                // once the parent is found, differs.
                rollObj.transform.localPosition = Vector3.zero;
                rollObj.transform.localEulerAngles = Vector3.zero;

                // Online, Roll carries the parent id, e.g. "Roll2"; offline it keeps the plain
                // name. The ACTIONPARTSPANEL clean-up and the playback methods rename it back to
                // "Roll".
                if (!APIManager.Instance.OFFLINE)
                {
                    rollObj.name = "Roll" + module_childParts_data.module_childPartsList_parentParts_Id;
                }

                // 部品が生成したら親とのリンクを生成
                Transform[] modTransforms = moduleObj.GetComponentsInChildren<Transform>();

                // Every transform of the module is compared with the parent part's name from the
                // JSON. No match leaves childObj at the scene root, outside the module; several
                // matches move it once per match, so the last one in hierarchy order wins.
                foreach (Transform t in modTransforms)
                {
                    if (t.name == module_childParts_data.module_childPartsList_parentParts_Name)
                    {
                        // childObj sits on the matched transform with zero offset and rotation, so
                        // the part's position, rotation and scale from the JSON are all relative
                        // to that parent.
                        childObj.transform.parent = t.gameObject.transform;

                        //下につく子の位置を初期化
                        childObj.transform.localPosition = Vector3.zero;
                        //下につく子の角度を初期化
                        childObj.transform.localEulerAngles = Vector3.zero;

                        //生成した部品の位置入れる
                        partsObj.transform.localPosition = new Vector3(module_childParts_data.module_childPartsList_childParts_position_X,
                                                                          module_childParts_data.module_childPartsList_childParts_position_Y,
                                                                          module_childParts_data.module_childPartsList_childParts_position_Z);

                        //生成した部品の角度入れる
                        partsObj.transform.localRotation = Quaternion.Euler(module_childParts_data.module_childPartsList_childParts_rotation_X,
                                                                            module_childParts_data.module_childPartsList_childParts_rotation_Y,
                                                                            module_childParts_data.module_childPartsList_childParts_rotation_Z);

                        //生成した部品の角度入れる
                        partsObj.transform.localScale = new Vector3(module_childParts_data.module_childPartsList_childParts_scale_X,
                                                                     module_childParts_data.module_childPartsList_childParts_scale_Y,
                                                                     module_childParts_data.module_childPartsList_childParts_scale_Z);

                        //生成する部品のジョイントを探してリンクする
                        Transform childJoint = partsObj.transform.FindChild("Joint").GetChild(module_childParts_data.module_childPartsList_childPartsJoint_No).transform;

                        //リンク先の親のパーツのモビリティコアからジョイント要素を探す
                        Transform parentJoint = t.gameObject.transform.parent.transform.FindChild("Joint").GetChild(module_childParts_data.module_childPartsList_parentPartsJoint_No).transform;

                        // FindChild looks for a direct child named Joint and GetChild picks the
                        // joint by number; an out-of-range number throws here, outside the try
                        // block below, and ends the build. Center then takes the child joint's
                        // world position and the parent joint's up direction.
                        centerObj.transform.position = childJoint.position;

                        centerObj.transform.up = parentJoint.up;

                        // Leap starts at the same point and then takes its saved local rotation,
                        // with Roll's saved rotation applied beneath it.
                        leapObj.transform.position = childJoint.position;

                        // 接続する子のパーツの位置に【Leap】のゲームオブジェクトを合わせる。
                        leapObj.transform.localRotation = Quaternion.Euler(
                        module_childParts_data.module_childPartsList_childLeap_rotation_X,
                        module_childParts_data.module_childPartsList_childLeap_rotation_Y,
                        module_childParts_data.module_childPartsList_childLeap_rotation_Z
                        );

                        // 移動方向  Euler → Quaternion 変換（オイラー角を回転へ）
                        rollObj.transform.localRotation = Quaternion.Euler(
                             module_childParts_data.module_childPartsList_childRoll_rotation_X,
                         module_childParts_data.module_childPartsList_childRoll_rotation_Y,
                         module_childParts_data.module_childPartsList_childRoll_rotation_Z
                         );

                    }

                }


                //打つ主人だったか
                if (!isCreatingMobInMyPage)
                {
                    //パーツにRigidbodyをつけて
                    Rigidbody partsRigidbody = partsObj.gameObject.AddComponent<Rigidbody>();
                    // All four bodies start kinematic with gravity off, so the joints below hold
                    // the shape without the parts falling; continuous collision detection is set
                    // only on the part itself.
                    partsRigidbody.isKinematic = true;
                    partsRigidbody.useGravity = false;
                    partsRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;


                    // Leap,Roll,Center にRigidbodyをつけて

                    //Centerにfixedjointのrigidbody
                    Rigidbody centerRigidbody = centerObj.AddComponent<Rigidbody>();
                    centerRigidbody.isKinematic = true;
                    centerRigidbody.useGravity = false;

                    //Leapに　configurationJointのRigidbody
                    Rigidbody leapRigidbody = leapObj.AddComponent<Rigidbody>();
                    leapRigidbody.isKinematic = true;
                    leapRigidbody.useGravity = false;

                    //Rollに　fixedjointのrigidbody
                    Rigidbody rollRigidbody = rollObj.AddComponent<Rigidbody>();
                    rollRigidbody.isKinematic = true;
                    rollRigidbody.useGravity = false;



                    //パーツに施錠がかかっているなら
                    if (module_childParts_data.module_childPartsList_leap_Fixed == 1)
                    {
                        //施錠がかかっている
                        partsObj.GetComponent<Parts>().m_bLeapFixed = true;
                    }
                    //施錠がかかっていないなら
                    else
                    {
                        //施錠がかかっていない
                        partsObj.GetComponent<Parts>().m_bLeapFixed = false;
                    }

                    //施錠がかかっているなら
                    if (partsObj.GetComponent<Parts>().m_bLeapFixed)
                    {
                        //中心にfixed jointで中心と先端のぐりぐりを固定する
                        FixedJoint cFixedJoint = centerObj.AddComponent<FixedJoint>();
                        // A leap_Fixed value of exactly 1 welds Center to Leap; any other value
                        // uses a ConfigurableJoint whose position axes are locked while its
                        // rotation axes keep their default.
                        cFixedJoint.connectedBody = leapRigidbody;
                    }
                    //施錠がかかっていないなら
                    else
                    {
                        //中心にConfigurable Jointで中心と先端のぐりぐりを固定する
                        ConfigurableJoint cConfigurableJoint = centerObj.AddComponent<ConfigurableJoint>();
                        //関連付ける物体を指定
                        cConfigurableJoint.connectedBody = leapRigidbody;
                        //移動を固定
                        cConfigurableJoint.xMotion = ConfigurableJointMotion.Locked;
                        cConfigurableJoint.yMotion = ConfigurableJointMotion.Locked;
                        cConfigurableJoint.zMotion = ConfigurableJointMotion.Locked;
                    }

                    // ぐりぐり先端で　Configurable Jointで自由にぐりぐりを動かさせる

                    ConfigurableJoint lConfigurableJoint = leapObj.AddComponent<ConfigurableJoint>();
                    //関連付ける物体を指定
                    lConfigurableJoint.connectedBody = rollRigidbody;
                    //移動を固定
                    lConfigurableJoint.xMotion = ConfigurableJointMotion.Free;
                    // Leap to Roll frees all three position axes plus angular X and Z;
                    // angularYMotion is not touched and keeps the component default.
                    lConfigurableJoint.yMotion = ConfigurableJointMotion.Free;
                    lConfigurableJoint.zMotion = ConfigurableJointMotion.Free;
                    lConfigurableJoint.angularXMotion = ConfigurableJointMotion.Free;
                    lConfigurableJoint.angularZMotion = ConfigurableJointMotion.Free;

                    // ぐりぐり挟まれている
                    FixedJoint rFixedJoint = rollObj.AddComponent<FixedJoint>();
                    //　外からの力が強すぎるなら <- 0 
                    rFixedJoint.breakForce = 40000.0f;
                    // Roll is welded to the part; force or torque beyond 40000 breaks this
                    // FixedJoint, and Unity then removes the joint from the object.
                    rFixedJoint.breakTorque = 40000.0f;

                    //当たっている部品にFixedJointを打つ
                    rFixedJoint.connectedBody = partsRigidbody;

                }

                //引っ付いている部品をparentJointとして挟む
                try
                {
                    //部品に接続している部品の回転付きjointを先端のみ受け継ぐ
                    partsObj.GetComponent<Parts>().SetRotate();

                    //接続されているそれぞれの部品にJointに接続する
                    partsObj.GetComponent<Parts>().parentJoint = childObj.transform.parent.parent.GetComponent<Parts>().m_PartsJointList[module_childParts_data.module_childPartsList_parentPartsJoint_No].transform;
                    // parentJoint comes from the Parts two levels above childObj, which owns the
                    // transform matched by name, indexed by parentPartsJoint_No; that joint and
                    // the child's own joint are both flagged as connected.
                    partsObj.GetComponent<Parts>().parentJoint.GetComponent<Joint>().m_bIsConnect = true;

                    //部品の中心位置を生成されている部品の位置に合わせる
                    centerObj.transform.position = partsObj.GetComponent<Parts>().m_PartsJointList[module_childParts_data.module_childPartsList_childPartsJoint_No].transform.position;
                    // Center is placed again from the Parts joint lists, overriding the
                    // transform-based placement done during the name search.
                    centerObj.transform.up = partsObj.GetComponent<Parts>().parentJoint.up;

                    partsObj.GetComponent<Parts>().m_PartsJointList[module_childParts_data.module_childPartsList_childPartsJoint_No].transform.GetComponent<Joint>().m_bIsConnect = true;

                }
                catch
                {
                    // Any failure in the block, e.g. childObj left without a parent so its parent
                    // is null, or a joint number past the end of m_PartsJointList, calls
                    // DeleteAllPartsWreckage, and the loop carries on with the next child.
                    SingletonMonoBehaviour<MobilmoManager>.Instance.DeleteAllPartsWreckage();
                }

                //記録の再生画面でなければの場合
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL)
                {
                    //モビリティの親を動かす
                    moduleObj.SetActive(false);
                }
            }

            //記録の再生画面でなければの場合
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.CREATE && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL)
            {
                //記録したアクションパーツのサイズを代入
                moduleObj.transform.localScale = new Vector3(moduleScale.x, moduleScale.y, moduleScale.z);
            }

            //記録の再生画面でモジュールからサイズを代入した場合
            if (SingletonMonoBehaviour<MobilmoManager>.Instance.moduleScale.x != 0 && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE)
            {

                //記録したアクションパーツのサイズを代入
                moduleObj.transform.localScale = new Vector3(1, 1, 1);
            }

            //生成した
            Transform[] partsTra = moduleObj.GetComponentsInChildren<Transform>();

            //生成した
            foreach (Transform childParts in partsTra)
            {
                // The whole tree, including the core, is retagged from Parts to Module.
                if (childParts.tag == "Parts")
                {
                    childParts.tag = "Module";
                }

                //アクションパーツ画面で選択していない場合はRollの名前を戻す
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSPANEL && !isClickedActionParts && childParts.name == "Leap")
                {
                    // Leap's first child is its Roll, so in ACTIONPARTSPANEL without a clicked
                    // part the per-id name from above is reset to "Roll".
                    childParts.GetChild(0).name = "Roll";
                }

                //該当
                if (childParts.transform.GetComponent<Parts>())
                {
                    // Once all links are made, each part's second child goes back to the plain
                    // name "Child"; the per-id names were only needed for the parent search by
                    // name.
                    childParts.GetChild(1).name = "Child";
                    childParts.transform.GetChild(1).tag = "Module";
                    childParts.transform.parent.tag = "Module";

                    // In ACTIONPARTSPANEL, parts that received a Rigidbody become non-kinematic,
                    // still without gravity, so the joints start to act on them.
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSPANEL && childParts.transform.GetComponent<Rigidbody>() != null)
                    {
                        childParts.transform.GetComponent<Rigidbody>().useGravity = false;
                        childParts.transform.GetComponent<Rigidbody>().isKinematic = false;
                    }
                }

            }

            //記録の再生画面でなければの場合
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL)
            {
                //モビリティのジョイントを見えないように
                Joint[] jointTra = moduleObj.transform.GetComponentsInChildren<Joint>(true);
                // Outside ACTIONPARTSPANEL every object carrying the Joint component is
                // deactivated; passing true also collects the ones already inactive.
                for (int i = 0; i < jointTra.Length; i++)
                {
                    jointTra[i].gameObject.SetActive(false);
                }
            }

            //記録の再生画面でなければの場合
            if (!isCreatingMobInMyPage && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL)
            {
                //渡す
                moduleObj.GetComponent<Module>().iconKey = SingletonMonoBehaviour<ActionManager>.Instance.GetIconValue(_moduleModel._module_registerMotion_Data.module_registerdMotionList_action_Id);

                // Each animated build replaces ApiModuleMotionManager.moduleAnimClip with a fresh
                // array of four empty slots.
                SingletonMonoBehaviour<ApiModuleMotionManager>.Instance.moduleAnimClip = new AnimationClip[4];

                //アクションパーツが登録しているモーションの回数分呼ぶ
                foreach (GetModuleRegisterMotionListMotionData motionData in _moduleModel._module_registerMotion_Data._module_registerMotionList_motionData)
                {
                    // MotionManager.curve is shared, so a new AnimationCurve is made for each
                    // motion before it is stored in m_AnimCurveDic; reusing one curve would put
                    // every motion's keys into the same object.
                    SingletonMonoBehaviour<MotionManager>.Instance.curve = new AnimationCurve();

                    SingletonMonoBehaviour<MotionManager>.Instance.ks = new Keyframe[motionData._module_registerMotionList_poseData.Count];

                    // modulePoseDataCount survives between motions and builds and picks one slot
                    // of ks per motion. Trace: from 0, a motion with 3 poses raises it to 1, and
                    // every pose writes ks[0] and adds its key; a second 3-pose motion moves it to
                    // 2 and uses ks[1]; a following 2-pose motion resets it to 0, then 1. The
                    // curve receives every pose's key either way, and a motion with no poses just
                    // resets and raises it.
                    if (modulePoseDataCount >= motionData._module_registerMotionList_poseData.Count)
                    {
                        modulePoseDataCount = 0;
                    }

                    modulePoseDataCount++;

                    //ポーズデータを入れるリストの数を呼ぶ
                    foreach (GetModuleRegisterMotionListPoseData poseData in motionData._module_registerMotionList_poseData)
                    {
                        //合っているか
                        if (modulePoseDataCount <= motionData._module_registerMotionList_poseData.Count)
                        {
                            //角度とポーズの時間 分節し代入
                            SingletonMonoBehaviour<MotionManager>.Instance.ks[modulePoseDataCount - 1] = new Keyframe(poseData.module_registerdMotionList_motionData_poseData_poseKeyTime, poseData.module_registerdMotionList_motionData_poseData_poseKeyValue);

                            //ポーズのキーを代入
                            SingletonMonoBehaviour<MotionManager>.Instance.curve.AddKey(SingletonMonoBehaviour<MotionManager>.Instance.ks[modulePoseDataCount - 1]);
                        }


                    }
                    // Curves are keyed by the motion's pose path; Dictionary.Add throws if two
                    // motions share a path.
                    moduleObj.GetComponent<Module>().m_AnimCurveDic.Add(motionData.module_registerdMotionList_motionData_pose_Path, SingletonMonoBehaviour<MotionManager>.Instance.curve);

                }

                // The build waits for ApiModuleMotionManager.moduleAddClip to turn the collected
                // curves into clips on this Animation. Builds with isCreatingMobInMyPage set, and
                // builds in ACTIONPARTSPANEL, skip this and only wait for the end of the frame.
                yield return StartCoroutine(SingletonMonoBehaviour<ApiModuleMotionManager>.Instance.moduleAddClip(moduleObj.GetComponent<Animation>(), moduleObj.GetComponent<Module>().m_AnimCurveDic));
            }
            else
            {
                //最後まで処理されるま待つ
                yield return new WaitForEndOfFrame();
            }
            //ID代入
            moduleObj.GetComponent<Module>().m_moduleId = _moduleModel.module_Id.ToString();

            //値が０以下だったかのチェック
            if (_moduleModel.module_Id <= 0)
            {
                // Only negative ids reach this branch, since id 0 stopped at the top, so default
                // modules get creator id 0.
                moduleObj.GetComponent<Module>().cloneModuleCreateUserId = 0;
            }
            else
            {
                // This creator id is later compared with the logged-in user to label a My Page
                // tile as ORIGINAL or CLONE.
                moduleObj.GetComponent<Module>().cloneModuleCreateUserId = _moduleModel.module_createUserId;
            }

            //モジュールを代入
            _moduleObject = moduleObj;

            //記録の再生画面で生成していない場合
            if (!isRecorded && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL && !SingletonMonoBehaviour<MobilmoManager>.Instance.isTouchRecoredObject)
            {
                //モジュールのディクション内にまだキーがないか
                if (!moduleDic.ContainsKey(_moduleModel.module_Id.ToString()) && _moduleModel.module_Id >= 0)
                {
                    // Added only for ids of zero or more, in builds that are not recorded, not in
                    // ACTIONPARTSPANEL and not while MobilmoManager.isTouchRecoredObject is set;
                    // any other root is not added here.
                    if (moduleObj != null)
                    {
                        moduleDic.Add(_moduleModel.module_Id.ToString(), moduleObj);
                        moduleObj.transform.parent = createdModuleObj.transform;
                        moduleObj.GetComponent<Module>().moduleJson = json;
                    }
                }
            }

            //デフォルトモジュールのディクション内にまだキーがないか
            if (!defaultModuleDic.ContainsKey(_moduleModel.module_Id.ToString()) && _moduleModel.module_Id < 0)
            {
                // Negative ids are registered whatever the scene or flags, unless the key exists
                // already, as when clickActionPartsInMyPage rebuilds a default module.
                moduleObj.transform.parent = defualtModuleObj.transform;
                defaultModuleDic.Add(_moduleModel.module_Id.ToString(), moduleObj);
                moduleObj.GetComponent<Module>().moduleJson = json;
            }

        }
	}

	/// <summary>
	/// モジュールが使えないけど獲得Text
	/// </summary>
	public void ShowGetMoudle(GameObject moduleObj, string moduleId, string m_json)
	{
		//WroldUI画面以外なら
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.WORLD)
		{
			// Only the WORLD scene shows the obtained-module panel.
			return;
		}

		//モジュールidマイナスなら
		if (int.Parse(moduleId) <= 0) {
			// moduleId is parsed as an int, so a non-numeric string throws here; negative ids and
			// 0 never show the panel.
			return;
		}

		//WorldManagerのGetOtherModuleIdListの値が０以下なら
		if(SingletonMonoBehaviour<RecordingManager>.Instance.getOtherModuleIdList.Count <= 0)
		{
			// An empty getOtherModuleIdList also ends the call before any UI is hidden.
			return;
		}

		//記録した部品を獲得する際に自分に存在してない場合
		if (SingletonMonoBehaviour<RecordingManager>.Instance.isGettingRecordedmodule)
		{
			//UIなくす
			SingletonMonoBehaviour<WorldManager>.Instance.Contents.gameObject.SetActive(false);

			//UIなくす
			SingletonMonoBehaviour<RecordingManager>.Instance.Controller.SetActive(false);

			//DNAのUIなくす
			SingletonMonoBehaviour<ApiDnaManager>.Instance.m_mobilmoDnaController.gameObject.SetActive(false);

			//ぼかしなくす
			foreach (GameObject dnaUI in SingletonMonoBehaviour<WorldManager>.Instance.DnaUiList)
			{
				// Every blur overlay in WorldManager.DnaUiList is hidden along with the other
				// world UI.
				dnaUI.SetActive(false);
			}

			//獲得フラグあげる
			getModuleCnt++;

			//獲得した画面で挟まれたの親のエリアとモビリティを作る
			GameObject getModuleObj = Instantiate(moduleObj);
			// The displayed object is a copy; the original moduleObj is the one registered in
			// moduleDic below.
			GameObject getModuleArea = Instantiate(this.getModuleArea);

			//色きめる
			getModuleArea.GetComponent<Image>().color = new Color(0.824f, 0.824f, 0.824f, 1f);


			// Setting transform.parent keeps world placement, which is why position and scale are
			// forced right after: the area at 1.2 and the copy at 25, both at the local origin.
			getModuleObj.transform.parent = getModuleArea.transform;
			getModuleArea.transform.parent = getModulePanelContent;

			getModuleArea.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

			getModuleArea.transform.localPosition = new Vector3(0, 0, 0);

			getModuleObj.transform.localPosition = new Vector3(0, 0, 0);

			getModuleObj.transform.localScale = new Vector3(25, 25, 25);

			//作ったアクションパーツのオブジェクトを表示する
			getModuleObj.SetActive(true);

			//手に入れたアクションパーツをモジュールのディクションに追加する
			if (!moduleDic.ContainsKey(moduleId))
			{
				// Filing the original here means that when reCreateModuleObjectInTitle calls this
				// before its own registration step, its ContainsKey check finds the id and does
				// not add it twice.
				moduleDic.Add(moduleId, moduleObj);
				moduleObj.transform.parent = createdModuleObj.transform;
				moduleObj.GetComponent<Module>().moduleJson = m_json;
			}


			//モジュールを獲得する際に使えないからテキストだけ出すオブジェクト表示
			SingletonMonoBehaviour<WorldManager>.Instance.GetModulePanel.SetActive(true);

			//カメラブラー
			SingletonMonoBehaviour<CameraManager>.Instance.SetBlur(true, 0.6f);

			//アクションパーツをゲットする際のカメラ挙動
			SingletonMonoBehaviour<CameraManager>.Instance.CreateMobilityCamera(true);

			//獲得フラグを０にもどす
			getModuleCnt = 0;

			// getModuleCnt was raised at the start of this branch and is back at 0 by now, so it
			// is never left raised after the call returns.
			SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.GetModuleEvent);
		}
	}

	#endregion 生成処理

	//-----------------------------------------------------------------------
	#region マイページ処理

	/// <summary>
	/// デフォルトのアクションパーツmyPage リストを生成
	/// </summary>
	public void reCreateDefaultModuleInMyPage()
	{
		//デフォルトのモビリティからオブジェクトを代入する
		foreach (KeyValuePair<string, GameObject> item in defaultModuleDic)
		{
			// Default tiles get the DEFAULT type, which hides the badge image and text.
			_CreateActionPartsPanelScrollObject(item.Value, eMYMODULETYPE.DEFAULT);
		}
	}

	/// <summary>
	/// myPage　アクションパーツ　リストを生成
	/// </summary>
	public IEnumerator reCreateMyModuleInMyPage()
	{
		//デフォルトのモビリティを生成
		reCreateDefaultModuleInMyPage();

		//保存しているモジュールからオブジェクトを代入する
		foreach (KeyValuePair<string, GameObject> item in moduleDic)
		{
			//オブジェクトはnullではないなら
			if (item.Value != null)
			{
				//アクションパーツのCreatorのIDがログイン情報IDと違うなら
				if (item.Value.GetComponent<Module>().cloneModuleCreateUserId != SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId)
				{
					//モジュールクローンの作成
					_CreateActionPartsPanelScrollObject(item.Value, eMYMODULETYPE.CLONE);
				}
				else
				{
					//通常のモジュール作成
					_CreateActionPartsPanelScrollObject(item.Value, eMYMODULETYPE.ORIGINAL);
				}
			}

		}

		//画面が完了描かれた後に実行
		yield return new WaitForEndOfFrame();

		//アクションパーツが100より大きいなら
		if ((moduleDic.Count + defaultModuleDic.Count) >= 100)
		{
			//赤色表示
			m_actionPartsPanelController.actionCntText.color = new Color(1f, 0f, 0f, 1f);

			//アクションパーツ数　と　所有数代入
			string modCount = (moduleDic.Count + defaultModuleDic.Count).ToString();
			// The count covers both dictionaries and is padded to three digits, e.g. 7 + 5 gives
			// "012/100". A total of 100 or more turns the text red, and larger totals are not cut,
			// so 103 shows as "103/100".
			m_actionPartsPanelController.actionCntText.text = modCount.PadLeft(3, '0') + "/100";
		}
		else
		{
			//白色表示
			m_actionPartsPanelController.actionCntText.color = new Color(1f, 1f, 1f, 1f);

			//アクションパーツ数　と　所有数代入
			string modCount = (moduleDic.Count + defaultModuleDic.Count).ToString();
			// Below 100 the same text is shown in white.
			m_actionPartsPanelController.actionCntText.text = modCount.PadLeft(3, '0') + "/100";
		}
	}

	/// <summary>
	/// アクションパーツパネルに生成したアクションパーツのobject全部破壊する
	/// </summary>
	public void DeleteAllActionPartsInActionPartsPanel()
	{
		//生成したアクションパーツがなかったらやめる
		if (actionPartsPanel.transform.childCount == 0)
		{
			return;
		}

		//生成したアクションパーツを破壊
		for (int i = 0; i < actionPartsPanel.transform.childCount; i++)
		{
			// Destroy only takes effect after the current frame's update, so childCount does not
			// shrink during the loop and every tile is reached.
			Destroy(actionPartsPanel.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// マイページ　アクションパーツをクリック
	/// </summary>
	public IEnumerator clickActionPartsInMyPage(GameObject obj)
	{
		//prefab生成&アタッチ
		yield return StartCoroutine(waitCreateModuleObject(obj.GetComponent<Module>().moduleJson, false, true));

		//編集画面にオブジェクトとして代入する
		editModuleObj = _moduleObject;

		//画面で編集できる用に造った親の画面をつける
		editModuleObj.transform.parent = editActionPartsArea.transform;

		//アクションパーツパネルで選択したモデルを表示する
		editModuleObj.SetActive(true);

		//選択したアクションパーツのidを代入する
		selectModuleId = int.Parse(editModuleObj.GetComponent<Module>().m_moduleId);

        // The loop runs on the root just built from the stored JSON with isRecorded true, which
        // keeps the rebuild out of moduleDic. Each Roll is renamed back and each part made
        // non-kinematic; GetComponent<Rigidbody>() finds a body because the build ran with
        // isCreatingMobInMyPage false.
        foreach (Transform childParts in editModuleObj.GetComponentsInChildren<Transform>())
        {
            if (childParts.name == "Leap")
            {
                childParts.transform.GetChild(0).name = "Roll";

            }
            //Jointのスクリプトがアタッチされてる場合は出現しているか？を確認
            if (childParts.transform.GetComponent<Parts>() != null)
            {
                childParts.transform.GetComponent<Rigidbody>().isKinematic = false;
            }

        }

        //アクションパーツ編集画面に代入
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.EDITACTIONPARTS);

		//アクションパーツを再生するアニメのクリップを生成
		AnimationClip TestAnim = SingletonMonoBehaviour<ActionManager>.Instance._ModelingAnim(editModuleObj.GetComponent<Module>());
		// The clip must be named tesAni, the name Update plays each frame while
		// isPlayingInActionPanel is true.
		TestAnim.name = "tesAni";

		//テストアニメを渡す
		editModuleObj.GetComponent<Animation>().AddClip(TestAnim, TestAnim.name);
		// Also made the default clip of the Animation.
		editModuleObj.GetComponent<Animation>().clip = TestAnim;

		//テストをする用
		isPlayingInActionPanel = true;
	}

	/// <summary>
	/// アクションパーツの編集するを閉じる
	/// </summary>
	public void closedEditActionPartsPanel()
	{
		// Destroy takes effect at the end of the frame; from then on Update sees editModuleObj as
		// null and clears isPlayingInActionPanel.
		Destroy(editModuleObj);
	}

	/// <summary>
	/// 削除ボタンをクリック
	/// </summary>
	public void clickDeleteActionPartsButton()
	{
		// Stays empty unless the id is found in moduleDic. The id itself is read from the first
		// child of editActionPartsArea, where clickActionPartsInMyPage parented the edited module,
		// before that module is destroyed below.
		string keyVal = string.Empty;

		//選択したアクションパーツのIdを取得
		string id = editActionPartsArea.transform.GetChild(0).GetComponent<Module>().m_moduleId;

		//サーバーに送る
		SingletonMonoBehaviour<ApiModuleManager>.Instance.SendModuleDelRequest(int.Parse(id));

		//アクションパーツ画面に戻る
		SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.ACTIONPARTSPANEL);

		//削除するアクションパーツを閉じる
		closedEditActionPartsPanel();

		//ディクションないに削除した番号があるか確認
		foreach (KeyValuePair<string, GameObject> item in moduleDic)
		{
			// The loop finds the key equal to the deleted id; only the dictionary entry is
			// removed, and the stored root under createdModuleObj is not destroyed here.
			if (item.Key == id)
			{
				keyVal = item.Key;
			}
		}

		//削除したJsonがあったら
		if (keyVal != string.Empty)
		{
			moduleDic.Remove(keyVal);
		}
	}

	#endregion マイページ処理

	//-----------------------------------------------------------------------
	#region CreatePanel処理

	/// <summary>
	/// デフォルトのアクションパーツCreatePanel リストを生成
	/// </summary>
	public void reCreateDefaultModuleInCreatePanel()
	{
		//デフォルトのモビリティからオブジェクトを代入する
		foreach (KeyValuePair<string, GameObject> item in defaultModuleDic)
		{
			//tutorialの場合はChangeModuleしか出さない
			if (item.Key == "-4" && TutorialManager.Instance.m_bIsTutorial ||
				!TutorialManager.Instance.m_bIsTutorial)
			{
				// && binds tighter than ||, so during the tutorial only key "-4" gets a tile,
				// otherwise every default does.
				_CreatePartsPanelScrollObject(item.Value);
			}
		}
	}

	/// <summary>
	/// モビリティ作成　アクションパーツを生成
	/// </summary>
	public IEnumerator reCreateMyModuleInCreatePanel()
	{
		//モジュールを作ろうとしているか
		if (!isCreatingNewModule)
		{
			//デフォルトのモビリティを生成
			reCreateDefaultModuleInCreatePanel();

			//オフラインでないなら
			if (!APIManager.Instance.OFFLINE)
			{
				//保存しているモジュールからオブジェクトを代入する
				foreach (KeyValuePair<string, GameObject> item in moduleDic)
				{
					//オブジェクトはnullではないなら
					if (item.Value != null && !TutorialManager.Instance.m_bIsTutorial)
					{
						// User modules are listed only online and outside the tutorial; with
						// isCreatingNewModule set, neither defaults nor user modules are added,
						// and only the end-of-frame wait runs.
						_CreatePartsPanelScrollObject(item.Value);
					}
				}
			}
		}

		//画面が完了描かれた後に実行
		yield return new WaitForEndOfFrame();
	}

	#endregion CreatePanel処理

	//-----------------------------------------------------------------------
	#region 基本アクションパーツ処理

	/// <summary>
	/// モビリティのラッパー
	/// </summary>
	/// <param name="obj"></param>
	public void PartsSet(GameObject obj)
	{
		// The coroutine runs on this manager, so it stops if this object is disabled or destroyed.
		StartCoroutine(SingletonMonoBehaviour<CreateManager>.Instance.ObjSelect(obj));
	}

	/// <summary>
	/// アクションパーツパネルに生成したアクションパーツのobject全部破壊する
	/// </summary>
	public void DeleteAllActionPartsInCreatePanel()
	{
		//生成したアクションパーツを破壊
		for (int i = 0; i < selectActionPartsPanel.transform.childCount; i++)
		{
			// Destroy is deferred to the end of the frame, so the loop visits every child even
			// though it destroys as it goes.
			Destroy(selectActionPartsPanel.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// MyPageの生成
	/// </summary>
	/// <param name="obj"></param>
	private void _CreateActionPartsPanelScrollObject(GameObject obj, eMYMODULETYPE moduleType)
	{
		// A Button is added at runtime to each copy, and the one click listener below is attached
		// to it.
		GameObject moduleAera = Instantiate(myModuleArea);
		moduleAera.AddComponent<Button>();
		// DEFAULT hides the badge; CLONE and ORIGINAL show the enum's TypeName text and TypeColor
		// colour.
		if (moduleType == eMYMODULETYPE.DEFAULT)
		{
			moduleAera.transform.GetChild(0).GetComponent<Image>().enabled = false;
			moduleAera.transform.GetChild(0).GetChild(0).GetComponent<Text>().enabled = false;
		}
		else
		{
			moduleAera.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = moduleType.TypeName();
			moduleAera.transform.GetChild(0).GetComponent<Image>().color = moduleType.TypeColor();
		}
		// The tile gets a copy of the stored root; m_moduleId is copied over explicitly, and the
		// copy is what the tile's buttons act on.
		GameObject actionPartsObj = Instantiate(obj);

		actionPartsObj.GetComponent<Module>().m_moduleId = obj.GetComponent<Module>().m_moduleId;
		// SetParent keeps the world position, so the local z is forced to 0 afterwards while x and
		// y stay.
		actionPartsObj.transform.SetParent(moduleAera.transform);
		moduleAera.transform.SetParent(actionPartsPanel.transform);

		moduleAera.transform.localScale = new Vector3(1, 1, 1);
		moduleAera.transform.localPosition = new Vector3(moduleAera.transform.localPosition.x, moduleAera.transform.localPosition.y, 0);

		// Scale 20 and z -110 put the copy in front of its tile.
		actionPartsObj.transform.localScale = new Vector3(20, 20, 20);
		actionPartsObj.transform.localPosition = new Vector3(0, 0, -110);

		// Builds outside ACTIONPARTSPANEL deactivate their root, so the copy must be switched on
		// to be seen.
		actionPartsObj.SetActive(true);

		// The listener captures this tile's copy and Image, so a click passes that module's id and
		// tile to GetSelectActionPartsId.
		moduleAera.GetComponent<Button>().onClick.AddListener(() => GetSelectActionPartsId(actionPartsObj.GetComponent<Module>().m_moduleId, moduleAera.GetComponent<Image>()));

		//WhitePlay Btn
		moduleAera.GetChild(1).GetComponent<Button>().onClick.AddListener(() => PlaybackActionPartsAnimationInCreatePanel(actionPartsObj, obj.GetComponent<Module>()));

		//Loading画面フラグを無くす
		SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
	}

	/// <summary>
	/// アクションパーツの選択
	/// </summary>
	/// <param name="actionPartsId"></param>
	private int GetSelectActionPartsId(string actionPartsId, Image areaImage)
	{
		// The previously chosen tile is greyed first; the menu is hidden only if a positive id was
		// selected.
		if (m_oldAreaImage != null)
		{
			m_oldAreaImage.color = new Color(0.824f, 0.824f, 0.824f, 1f);
			if (selectModuleId > 0)
			{
				//全部非表示にして
				HideActionPartsListMenuButton();
			}
		}

		//選択したアクションパーツのIdを取得
		if (selectModuleId.ToString() == actionPartsId)
		{
			//packedmode解除
			areaImage.color = new Color(0.824f, 0.824f, 0.824f, 1f);

			//接続しているのがある場合はDNA非表示
			if (selectModuleId > 0)
			{
				HideActionPartsListMenuButton();
			}

			//idをクリア
			selectModuleId = 0;
			// Clicking the selected tile again deselects it: grey, menu hidden, and 0 returned.
			return selectModuleId;
		}

		//アクションパーツのIDを取得 & パックモード
		selectModuleId = int.Parse(actionPartsId);
		areaImage.color = new Color(0, 233, 255, 90);
		// This tile becomes the one greyed by the next click. Trace: clicking id 5 selects it and
		// shows the menu; clicking 5 again deselects it; clicking a default tile such as -4
		// selects it without the menu, since only positive ids get it.
		m_oldAreaImage = areaImage;

		if (selectModuleId > 0)
		{
			//DNAを表示する
			DisplayActionPartsListMenuButton();
		}

		return selectModuleId;
	}

	/// <summary>
	/// アクションパーツパネルのアクションパーツメニューを非表示にする
	/// </summary>
	public void HideActionPartsListMenuButton()
	{
		// Switches every button in actionPartsListMenuButtons off together.
		foreach (GameObject button in actionPartsListMenuButtons)
		{
			button.SetActive(false);
		}
	}

	/// <summary>
	/// アクションパーツパネルのアクションパーツのメニューを表示にする
	/// </summary>
	public void DisplayActionPartsListMenuButton()
	{
		// Switches every button in actionPartsListMenuButtons on together.
		foreach (GameObject button in actionPartsListMenuButtons)
		{
			button.SetActive(true);
		}
	}

	#endregion 基本アクションパーツ処理

	//-----------------------------------------------------------------------
	#region DNA表示系

	public void _CreateActionPartsPanelDnaObject()
	{
		//エラー文非表示
		SingletonMonoBehaviour<ApiDnaManager>.Instance.dnaPanelText[0].enabled = false;

		//アクションパーツを選択できていない場合
		if (selectModuleId <= 0)
		{
			//エラー文表示
			SingletonMonoBehaviour<ApiDnaManager>.Instance.dnaPanelText[0].enabled = true;
			// Without a positive selection, dnaPanelText[0] is shown as the error and nothing else
			// happens.
			return;
		}

		//もしアクションパーツがクリックされたままになっているなら
		if (isClickedActionParts)
		{
			// While isClickedActionParts is set, further calls return without another request; the
			// flag is set before the request and is not cleared in this class.
			return;
		}
		isClickedActionParts = true;

		// The DNA controller is shown with its first child hidden.
		SingletonMonoBehaviour<ApiDnaManager>.Instance.m_mobilmoDnaController.gameObject.SetActive(true);

		//DNA0非表示
		SingletonMonoBehaviour<ApiDnaManager>.Instance.m_mobilmoDnaController.transform.GetChild(0).gameObject.SetActive(false);

		//DNAコンテンツに何かが入っていたら全部消す
		if (dnaActionPartsContent.childCount != 0)
		{
			for (int i = 0; i < dnaActionPartsContent.childCount; i++)
			{
				// Destroy is deferred, so all old DNA entries are removed even though the loop
				// destroys as it counts.
				Destroy(dnaActionPartsContent.GetChild(i).gameObject);
			}
		}
		//サーバーに送る
		SingletonMonoBehaviour<ApiDnaManager>.Instance.GetModuleDnaResponse(selectModuleId);

		// The request goes out for the selected id, and the panel controller then reacts to the
		// DNA button.
		m_actionPartsPanelController.ClickActionPartsPanelDnaButton();

		//色元に戻す
		m_oldAreaImage.color = new Color(0.824f, 0.824f, 0.824f, 1f);
	}

	#endregion DNA表示系

	//接続吸着用のチュートリアル
	public void CursorActionParts()
	{
		// Always the first tile in the creation panel: GetComponentInChildren finds the Module
		// copy inside it, and the tutorial circle is placed on that transform as seen through the
		// mobility camera.
		Transform t = selectActionPartsPanel.transform.GetChild(0).GetComponentInChildren<Module>().transform;

		SingletonMonoBehaviour<TutorialManager>.Instance.CircleSet(t, SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera, 0.5f, 0.8f);
	}

	//-----------------------------------------------------------------------
	#region モジュール処理

	/// <summary>
	/// モビリティ作成画面でパーツパネルに保存しているモジュールリストを生成
	/// </summary>
	/// <param name="obj"></param>
	private void _CreatePartsPanelScrollObject(GameObject obj)
	{
		// Creation-panel version of a tile: the copy sits at scale 25 in a tile pushed to z -25,
		// and clicking the tile hands the copy to CreateManager.ObjSelect through PartsSet.
		GameObject moduleArea = Instantiate(selectModuleArea);

		GameObject actionPartsObj = Instantiate(obj);

		actionPartsObj.GetComponent<Module>().m_moduleId = obj.GetComponent<Module>().m_moduleId;

		actionPartsObj.transform.SetParent(moduleArea.transform);
		moduleArea.transform.SetParent(selectActionPartsPanel.transform);

		moduleArea.transform.localScale = new Vector3(1, 1, 1);
		moduleArea.transform.localPosition = new Vector3(moduleArea.transform.localPosition.x, moduleArea.transform.localPosition.y, -25f);

		actionPartsObj.transform.localScale = new Vector3(25, 25, 25);
		actionPartsObj.transform.localPosition = new Vector3(0, 0, 0);

		// The copied root gets its own kinematic, gravity-free Rigidbody.
		Rigidbody counterBodyRigidbody = actionPartsObj.AddComponent<Rigidbody>();
		counterBodyRigidbody.isKinematic = true;
		counterBodyRigidbody.useGravity = false;

		//先にCenterの位置を再調整するよ！
		foreach (Transform child in actionPartsObj.GetComponentsInChildren<Transform>())
		{
			// Every Center in the copy is moved to the local position of the parentJoint of the
			// first Parts found under that Center's parent.
			if (child.name == "Center")
			{
				child.transform.localPosition = new Vector3(child.transform.parent.GetComponentInChildren<Parts>().parentJoint.localPosition.x, child.transform.parent.GetComponentInChildren<Parts>().parentJoint.localPosition.y, child.transform.parent.GetComponentInChildren<Parts>().parentJoint.localPosition.z);
			}
		}

		actionPartsObj.SetActive(true);

		moduleArea.GetComponent<Button>().onClick.AddListener(() => PartsSet(actionPartsObj));

		//WhitePlay Btn
		moduleArea.GetChild(0).GetComponent<Button>().onClick.AddListener(() => PlaybackActionPartsAnimationInCreatePanel(actionPartsObj, obj.GetComponent<Module>()));

        //チュートリアル|接続吸着用
        if (TutorialManager.Instance.m_bIsTutorial)
        {
            // In the tutorial each new tile aims the circle again, and it always goes to the first
            // tile.
            CursorActionParts();
        }
    }

	/// <summary>
	/// モビリティ作成画面でアクションパーツのアニメーションを再生
	/// </summary>
	/// <param name="m_moduleObj"></param>
	/// <param name="m_module"></param>
	private void PlaybackActionPartsAnimationInCreatePanel(GameObject m_moduleObj, Module m_module)
	{
		//モビリティの中にあるパーツの数分呼ぶ
		foreach (Transform childParts in m_moduleObj.GetComponentsInChildren<Transform>())
		{
			//leapがあるなら
			if (childParts.name == "Leap")
			{
				// Restores the plain Roll name, as clickActionPartsInMyPage does, and makes each
				// part's Rigidbody non-kinematic so the clip can move the linked parts.
				childParts.transform.GetChild(0).name = "Roll";
			}
			//Jointのスクリプトがアタッチされてる場合は出現しているか？を確認
			if (childParts.transform.GetComponent<Parts>() != null)
			{
				childParts.transform.GetComponent<Rigidbody>().isKinematic = false;
			}
		}

		//アクションパーツを再生するアニメのクリップを生成
		AnimationClip TestAnim = SingletonMonoBehaviour<ActionManager>.Instance._ModelingAnim(m_module);
		// Named tesAni like the edit-screen clip; ActionManager._ModelingAnim builds it from the
		// stored Module, while the tile's copy plays it.
		TestAnim.name = "tesAni";

		//テストアニメを渡す
		m_moduleObj.GetComponent<Animation>().AddClip(TestAnim, TestAnim.name);
		m_moduleObj.GetComponent<Animation>().clip = TestAnim;

		//プレイ
		m_moduleObj.GetComponent<Animation>().Play(TestAnim.name);

		//まだ自動的に再生が開始しない
		m_moduleObj.GetComponent<Animation>().playAutomatically = false;

		//テストをする用
		isPlayingInCreatePanel = true;
	}

	/// <summary>
	/// アクションパーツを削除　＆　それを使っているモビリティを削除
	/// </summary>
	public void DeleteActionParts()
	{
		//アクションパーツ---------------------
		//選択したアクションパーツがあるなら
		if (selectModuleId > 0)
		{
			// Only positive ids can be deleted; the dialog's confirm action runs
			// DeleteActionPartsAndMobilmo, so nothing changes until the user confirms.
			SingletonMonoBehaviour<UIManager>.Instance.ShowDialog(
				LocalizeKey.D000_Actionparts_Delete_Caption_Attention,
				LocalizeKey.D000_Actionparts_Delete_Info_And_Mobilmo,
				() => DeleteActionPartsAndMobilmo(),
				DIALOG_BACKGROUND_COLOR.WHITE, true, false);
		}
		//------------------------------------------

	}

	/// <summary>
	/// アクションパーツ　＆　モビリティ　削除
	/// </summary>
	private void DeleteActionPartsAndMobilmo()
	{
		//アクションパーツ字座に書き込み禁止にする
		for (int i = 0; i < actionPartsPanel.transform.childCount; i++)
		{
			// Tiles are hidden rather than destroyed while the request is pending, and the loading
			// screen is raised.
			actionPartsPanel.transform.GetChild(i).gameObject.SetActive(false);
		}

		//Loading画面フラグを出す
		SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);

		//モビリティを使っているか所持してアクションパーツもモビリティ初期化する様にする為のフラグ
		isDeletedModule = true;

		//サーバーに送る
		SingletonMonoBehaviour<ApiModuleManager>.Instance.SendModuleDelRequest(selectModuleId);
	}

	/// <summary>
	/// デフォルトModuleの生成待ち
	/// </summary>
	public IEnumerator reCreateModuleObjectInTitle(string json, bool isCreatingMobInMyPage, bool isRecorded)
	{
		//jsonをパースする
		Dictionary<string, object> wwwData = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;

		// Same pipeline as waitCreateModuleObject, with these differences: the root stays in a
		// local and the moduleObj and corePartsObj fields are left alone; joint scales are not
		// compensated; no child data goes to ApiModuleManager; after linking, Leap is placed on
		// the child joint with zero local rotation; ShowGetMoudle runs before registration; and
		// moduleScale is never applied.
		GetModuleModel _moduleModel = new GetModuleModel();

		_moduleModel.DeSerialize(wwwData);

		// Id 0 again builds nothing.
		if (_moduleModel.module_Id != 0)
		{
			//親オブジェクトを作る
			GameObject moduleObj = new GameObject("Module");

			//タグ設定
			moduleObj.tag = "Module";

			//それぞれコンポーネントをつける
			moduleObj.AddComponent<Module>();
			moduleObj.AddComponent<Animation>();

			//Animationを代入
			moduleObj.GetComponent<Module>().m_Anim = moduleObj.GetComponent<Animation>();

			//回転代入
			moduleObj.transform.rotation = Quaternion.Euler(_moduleModel.module_Rotation_X, _moduleModel.module_Rotation_Y, _moduleModel.module_Rotation_Z);

			partsCount = 0;

			//コアを生成コア親を生成
			GameObject childCoreObj = new GameObject("ChildObj0");
			childCoreObj.transform.parent = moduleObj.transform;

			// Unlike the other builder, the instance is not stored in the corePartsObj field.
			GameObject corePartsObj = Instantiate(Resources.Load("Parts/" + _moduleModel.module_coreParts_Name)) as GameObject;
			partsCount++;
			//親オブジェクトの下にぶら下げる
			corePartsObj.transform.parent = childCoreObj.transform;
			//Physic Materialの適用計算を平均化・最小化・乗算し加算を行う
			corePartsObj.GetComponent<Collider>().material = SingletonMonoBehaviour<CreateManager>.Instance.MobilityPhysicMaterial;

			corePartsObj.GetComponent<Parts>().mobilityId = SingletonMonoBehaviour<MobilmoManager>.Instance.recMobilityId;

			//アクションパーツ画面から生成したアクションパーツを選択した場合
			if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSPANEL)
			{
				//名前格納と色
				SingletonMonoBehaviour<CreateManager>.Instance.corePartsName = new string[1];
				SingletonMonoBehaviour<CreateManager>.Instance.corePartsName[0] = _moduleModel.module_coreParts_Name;
				SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId = _moduleModel.module_coreParts_ColorId;
			}

			//生成したコアの色を変える
			Material coreMat = corePartsObj.GetComponent<MeshRenderer>().material;
			// Same per-instance material and emission colour set-up as in waitCreateModuleObject.
			coreMat.EnableKeyword("_EMISSION");

			//コア自身の発光
			coreMat.SetColor("_Color", Color.gray);

			//以降はコアの発光に関わる色付け
			coreMat.SetColor("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA[_moduleModel.module_coreParts_ColorId]);

			//テクスチャーの金属光沢度、地肌光沢を設定
			coreMat.SetFloat("_Metallic", 0.7f);
			coreMat.SetFloat("_Glossiness", 0.4f);

			//コアにモビリティの物理演算をつける
			corePartsObj.AddComponent<MobPhysics>();
			//設計図の色を代入
			corePartsObj.GetComponent<Parts>().ColorId = _moduleModel.module_coreParts_ColorId;

			//コアのサイズを代入
			corePartsObj.transform.localScale = new Vector3(_moduleModel.module_Scale_X, _moduleModel.module_Scale_Y, _moduleModel.module_Scale_Z);

			//記録の再生画面でなければの場合
			if (!isCreatingMobInMyPage)
			{
				// With isCreatingMobInMyPage true the core gets no Rigidbody and m_CoreObj is left
				// unset.
				Rigidbody cRigidbody = corePartsObj.AddComponent<Rigidbody>();
				cRigidbody.isKinematic = true;
				cRigidbody.useGravity = false;

				moduleObj.GetComponent<Module>().m_CoreObj = corePartsObj;
			}

			//モジュールが保有するパーツの回数分呼ぶ
			foreach (GetModuleChildPartsListModel module_childParts_data in _moduleModel._module_childParts_list)
			{
				cnt++;
				//パーツクローン生成の為に利用するchildObj要素を作成
				GameObject childObj = new GameObject("ChildObj");
				childObj.name = "ChildObj" + module_childParts_data.module_childPartsList_childParts_Id;

				//字ング生成、Json情報で利用する名称からプレハブを取得して代入
				GameObject partsObj = Instantiate(Resources.Load("Parts/" + module_childParts_data.module_childPartsList_childParts_Name)) as GameObject;
				// Counted straight after instantiation; this builder does not rescale the prefab's
				// joints.
				partsCount++;

				//代入した部品の色を変える
				Material partsMat = partsObj.GetComponent<MeshRenderer>().material;
				partsMat.EnableKeyword("_EMISSION");

				//コア自身の発光
				partsMat.SetColor("_Color", Color.gray);

				//以降はコアの発光に関わる色付け
				partsMat.SetColor("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA[module_childParts_data.module_childPartsList_childParts_Color]);

				//テクスチャーの金属光沢度、地肌光沢を設定
				partsMat.SetFloat("_Metallic", 0.7f);
				partsMat.SetFloat("_Glossiness", 0.4f);

				//Json情報で利用する色データから設計図の色に代入
				partsObj.GetComponent<Parts>().ColorId = module_childParts_data.module_childPartsList_childParts_Color;

				//子オブジェクトのGameObjectが持つ名前を作成される呼ばれるGameObjectの名前 + 子供のJointの要素を利用して文字列を付け足す
				partsObj.transform.GetChild(1).gameObject.name = "Child" + module_childParts_data.module_childPartsList_childParts_Id;

				//生成する部品の親はchildObj
				partsObj.transform.parent = childObj.transform;

				//子の座標情報初期化
				partsObj.transform.localPosition = Vector3.zero;

				//子の角度情報を初期化
				partsObj.transform.localEulerAngles = Vector3.zero;

				//接続をしているか
				partsObj.GetComponent<Parts>().m_bIsConnect = true;

				//Rollの最初の値を代入
				partsObj.GetComponent<Parts>().rollId = module_childParts_data.module_childPartsList_parentParts_Id;

				if (isRecorded)
				{
					// Child parts are stamped with the recorded mobility id only when isRecorded
					// is true.
					partsObj.GetComponent<Parts>().mobilityId = SingletonMonoBehaviour<MobilmoManager>.Instance.recMobilityId;
				}

				//Physic Materialの適用計算を平均化・最小化・乗算し加算を行う
				partsObj.GetComponent<Collider>().material = SingletonMonoBehaviour<CreateManager>.Instance.MobilityPhysicMaterial;

				// 部品の接続点を生成
				GameObject centerObj = new GameObject("Center");        // 【中心位置】
				centerObj.transform.parent = childObj.transform;

				GameObject leapObj = new GameObject("Leap");            // 【先端部】
				leapObj.transform.parent = centerObj.transform;

				GameObject rollObj = new GameObject("Roll");            // 【接続点】
				rollObj.transform.parent = leapObj.transform;

				rollObj.transform.localPosition = Vector3.zero;
				rollObj.transform.localEulerAngles = Vector3.zero;

				// Online, Roll is named after the parent id, and nothing in this builder renames
				// it back.
				if (!APIManager.Instance.OFFLINE)
				{
					rollObj.name = "Roll" + module_childParts_data.module_childPartsList_parentParts_Id;
				}

				// 部品が生成したら親とのリンクを生成
				Transform[] modTransforms = moduleObj.GetComponentsInChildren<Transform>();

				// Parent lookup by name, as in the other builder: no match leaves childObj outside
				// the module, and with several matches the last one wins.
				foreach (Transform t in modTransforms)
				{
					if (t.name == module_childParts_data.module_childPartsList_parentParts_Name)
					{
						childObj.transform.parent = t.gameObject.transform;

						//下につく子の位置を初期化
						childObj.transform.localPosition = Vector3.zero;
						//下につく子の角度を初期化
						childObj.transform.localEulerAngles = Vector3.zero;

						//生成した部品の位置入れる
						partsObj.transform.localPosition = new Vector3(module_childParts_data.module_childPartsList_childParts_position_X,
																		  module_childParts_data.module_childPartsList_childParts_position_Y,
																		  module_childParts_data.module_childPartsList_childParts_position_Z);

						//生成した部品の角度入れる
						partsObj.transform.localRotation = Quaternion.Euler(module_childParts_data.module_childPartsList_childParts_rotation_X,
																			module_childParts_data.module_childPartsList_childParts_rotation_Y,
																			module_childParts_data.module_childPartsList_childParts_rotation_Z);

						//生成した部品の角度入れる
						partsObj.transform.localScale = new Vector3(module_childParts_data.module_childPartsList_childParts_scale_X,
																	 module_childParts_data.module_childPartsList_childParts_scale_Y,
																	 module_childParts_data.module_childPartsList_childParts_scale_Z);

						//生成する部品のジョイントを探してリンクする
						Transform childJoint = partsObj.transform.FindChild("Joint").GetChild(module_childParts_data.module_childPartsList_childPartsJoint_No).transform;

						//リンク先の親のパーツのモビリティコアからジョイント要素を探す
						Transform parentJoint = t.gameObject.transform.parent.transform.FindChild("Joint").GetChild(module_childParts_data.module_childPartsList_parentPartsJoint_No).transform;

						// As in the other builder, a joint number past the end throws here,
						// outside the try block.
						centerObj.transform.position = childJoint.position;

						centerObj.transform.up = parentJoint.up;

						leapObj.transform.position = childJoint.position;

                        // This rotation lasts only if the try block below fails before its Leap
                        // step; on success Leap's local rotation is zeroed.
                        leapObj.transform.localRotation = Quaternion.Euler(
                        module_childParts_data.module_childPartsList_childLeap_rotation_X,
                        module_childParts_data.module_childPartsList_childLeap_rotation_Y,
                        module_childParts_data.module_childPartsList_childLeap_rotation_Z
                        );

                        // 移動方向  Euler → Quaternion 変換（オイラー角を回転へ）
                        rollObj.transform.localRotation = Quaternion.Euler(
                             module_childParts_data.module_childPartsList_childRoll_rotation_X,
                             module_childParts_data.module_childPartsList_childRoll_rotation_Y,
                             module_childParts_data.module_childPartsList_childRoll_rotation_Z
                             );
                    }
				}

				//打つ主人だったか
				if (!isCreatingMobInMyPage)
				{
					//パーツにRigidbodyをつけて
					Rigidbody partsRigidbody = partsObj.gameObject.AddComponent<Rigidbody>();
					// Kinematic, gravity-free bodies and the same joint set as in
					// waitCreateModuleObject, all skipped when isCreatingMobInMyPage is true.
					partsRigidbody.isKinematic = true;
					partsRigidbody.useGravity = false;
					partsRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;


					// Leap,Roll,Center にRigidbodyをつけて

					//Centerにfixedjointのrigidbody
					Rigidbody centerRigidbody = centerObj.AddComponent<Rigidbody>();
					centerRigidbody.isKinematic = true;
					centerRigidbody.useGravity = false;

					//Leapに　configurationJointのRigidbody
					Rigidbody leapRigidbody = leapObj.AddComponent<Rigidbody>();
					leapRigidbody.isKinematic = true;
					leapRigidbody.useGravity = false;

					//Rollに　fixedjointのrigidbody
					Rigidbody rollRigidbody = rollObj.AddComponent<Rigidbody>();
					rollRigidbody.isKinematic = true;
					rollRigidbody.useGravity = false;



					//パーツに施錠がかかっているなら
					if (module_childParts_data.module_childPartsList_leap_Fixed == 1)
					{
						//施錠がかかっている
						partsObj.GetComponent<Parts>().m_bLeapFixed = true;
					}
					//施錠がかかっていないなら
					else
					{
						//施錠がかかっていない
						partsObj.GetComponent<Parts>().m_bLeapFixed = false;
					}

					//施錠がかかっているなら
					if (partsObj.GetComponent<Parts>().m_bLeapFixed)
					{
						//中心にfixed jointで中心と先端のぐりぐりを固定する
						FixedJoint cFixedJoint = centerObj.AddComponent<FixedJoint>();
						// A leap_Fixed value of 1 welds Center to Leap; other values lock only
						// position.
						cFixedJoint.connectedBody = leapRigidbody;
					}
					//施錠がかかっていないなら
					else
					{
						//中心にConfigurable Jointで中心と先端のぐりぐりを固定する
						ConfigurableJoint cConfigurableJoint = centerObj.AddComponent<ConfigurableJoint>();
						//関連付ける物体を指定
						cConfigurableJoint.connectedBody = leapRigidbody;
						//移動を固定
						cConfigurableJoint.xMotion = ConfigurableJointMotion.Locked;
						cConfigurableJoint.yMotion = ConfigurableJointMotion.Locked;
						cConfigurableJoint.zMotion = ConfigurableJointMotion.Locked;
					}

					// ぐりぐり先端で　Configurable Jointで自由にぐりぐりを動かさせる
					ConfigurableJoint lConfigurableJoint = leapObj.AddComponent<ConfigurableJoint>();
					//関連付ける物体を指定
					lConfigurableJoint.connectedBody = rollRigidbody;
					//移動を固定
					lConfigurableJoint.xMotion = ConfigurableJointMotion.Free;
					lConfigurableJoint.yMotion = ConfigurableJointMotion.Free;
					lConfigurableJoint.zMotion = ConfigurableJointMotion.Free;
					lConfigurableJoint.angularXMotion = ConfigurableJointMotion.Free;
					lConfigurableJoint.angularZMotion = ConfigurableJointMotion.Free;

					// ぐりぐり挟まれている
					FixedJoint rFixedJoint = rollObj.AddComponent<FixedJoint>();
					//　外からの力が強すぎるなら <- 0 

					rFixedJoint.breakForce = 40000.0f;
					// Same 40000 break limits on the Roll-to-part weld.
					rFixedJoint.breakTorque = 40000.0f;

					//当たっている部品にFixedJointを打つ
					rFixedJoint.connectedBody = partsRigidbody;
				}

				//引っ付いている部品をparentJointとして挟む
				try
				{
					//部品に接続している部品の回転付きjointを先端のみ受け継ぐ
					partsObj.GetComponent<Parts>().SetRotate();

					//接続されているそれぞれの部品にJointに接続する
					partsObj.GetComponent<Parts>().parentJoint = childObj.transform.parent.parent.GetComponent<Parts>().m_PartsJointList[module_childParts_data.module_childPartsList_parentPartsJoint_No].transform;
					// The parent joint is found through the Parts two levels above childObj,
					// indexed by parentPartsJoint_No; both joints are flagged connected.
					partsObj.GetComponent<Parts>().parentJoint.GetComponent<Joint>().m_bIsConnect = true;

					//部品の中心位置を生成されている部品の位置に合わせる
					centerObj.transform.position =
					partsObj.GetComponent<Parts>().m_PartsJointList[module_childParts_data.module_childPartsList_childPartsJoint_No].transform.position;
					centerObj.transform.up = partsObj.GetComponent<Parts>().parentJoint.up;

					partsObj.GetComponent<Parts>().m_PartsJointList[module_childParts_data.module_childPartsList_childPartsJoint_No].transform.GetComponent<Joint>().m_bIsConnect = true;

					// Leap moves onto the child joint's world position and its local rotation is
					// zeroed, so it no longer carries the rotation read from the JSON.
					leapObj.transform.position =
					partsObj.GetComponent<Parts>().m_PartsJointList[
					module_childParts_data.module_childPartsList_childPartsJoint_No].transform.position;

                    leapObj.transform.localEulerAngles = Vector3.zero;
                }
                catch
				{
					// On any exception the wreckage clean-up runs and the loop goes on with the
					// next child.
					SingletonMonoBehaviour<MobilmoManager>.Instance.DeleteAllPartsWreckage();
				}

				//記録の再生画面でなければの場合
				if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL)
				{
					//モビリティの親を動かす
					moduleObj.SetActive(false);
				}
			}

			//記録の再生画面でモジュールからサイズを代入した場合
			if (SingletonMonoBehaviour<MobilmoManager>.Instance.moduleScale.x != 0 && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE)
			{

				//記録したアクションパーツのサイズを代入
				moduleObj.transform.localScale = new Vector3(1, 1, 1);
			}

			//生成した
			Transform[] partsTra = moduleObj.GetComponentsInChildren<Transform>();

			//生成した
			foreach (Transform childParts in partsTra)
			{
				// Retagging matches the other builder; the Roll reset and the switch to
				// non-kinematic bodies for ACTIONPARTSPANEL are not done here.
				if (childParts.tag == "Parts")
				{
					childParts.tag = "Module";
				}



				//該当
				if (childParts.transform.GetComponent<Parts>())
				{
					// Per-id Child names are cleared once linking is over.
					childParts.GetChild(1).name = "Child";
					childParts.transform.GetChild(1).tag = "Module";
					childParts.transform.parent.tag = "Module";

				}

			}

			//記録の再生画面でなければの場合
			if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL)
			{
				//モビリティのジョイントを見えないように
				Joint[] jointTra = moduleObj.transform.GetComponentsInChildren<Joint>(true);
				// Joint objects are hidden outside ACTIONPARTSPANEL, including ones already
				// inactive.
				for (int i = 0; i < jointTra.Length; i++)
				{
					jointTra[i].gameObject.SetActive(false);
				}
			}

			//記録の再生画面でなければの場合
			if (!isCreatingMobInMyPage && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL)
			{
				//渡す
				moduleObj.GetComponent<Module>().iconKey = SingletonMonoBehaviour<ActionManager>.Instance.GetIconValue(_moduleModel._module_registerMotion_Data.module_registerdMotionList_action_Id);

				// Same curve building as in waitCreateModuleObject, sharing MotionManager's curve
				// and ks fields and this manager's modulePoseDataCount.
				SingletonMonoBehaviour<ApiModuleMotionManager>.Instance.moduleAnimClip = new AnimationClip[4];

				//アクションパーツが登録しているモーションの回数分呼ぶ
				foreach (GetModuleRegisterMotionListMotionData motionData in _moduleModel._module_registerMotion_Data._module_registerMotionList_motionData)
				{
					SingletonMonoBehaviour<MotionManager>.Instance.curve = new AnimationCurve();

					SingletonMonoBehaviour<MotionManager>.Instance.ks = new Keyframe[motionData._module_registerMotionList_poseData.Count];

					// The slot counter carries over from whichever build ran before, so the first
					// motion here need not use ks[0].
					if (modulePoseDataCount >= motionData._module_registerMotionList_poseData.Count)
					{
						modulePoseDataCount = 0;
					}

					modulePoseDataCount++;

					//ポーズデータを入れるリストの数を呼ぶ
					foreach (GetModuleRegisterMotionListPoseData poseData in motionData._module_registerMotionList_poseData)
					{
						//合っているか
						if (modulePoseDataCount <= motionData._module_registerMotionList_poseData.Count)
						{
							//角度とポーズの時間 分節し代入
							SingletonMonoBehaviour<MotionManager>.Instance.ks[modulePoseDataCount - 1] = new Keyframe(poseData.module_registerdMotionList_motionData_poseData_poseKeyTime, poseData.module_registerdMotionList_motionData_poseData_poseKeyValue);

							//ポーズのキーを代入
							SingletonMonoBehaviour<MotionManager>.Instance.curve.AddKey(SingletonMonoBehaviour<MotionManager>.Instance.ks[modulePoseDataCount - 1]);
						}
					}
					// Duplicate pose paths make Dictionary.Add throw.
					moduleObj.GetComponent<Module>().m_AnimCurveDic.Add(motionData.module_registerdMotionList_motionData_pose_Path, SingletonMonoBehaviour<MotionManager>.Instance.curve);

				}

				// Waits for the clips to be added before the id and registration are set.
				yield return StartCoroutine(SingletonMonoBehaviour<ApiModuleMotionManager>.Instance.moduleAddClip(moduleObj.GetComponent<Animation>(), moduleObj.GetComponent<Module>().m_AnimCurveDic));
			}
			else
			{
				//最後まで処理されるま待つ
				yield return new WaitForEndOfFrame();
			}
			//ID代入
			moduleObj.GetComponent<Module>().m_moduleId = _moduleModel.module_Id.ToString();

			//値が０以下だったかのチェック
			if (_moduleModel.module_Id <= 0)
			{
				// Negative ids only, since id 0 stopped at the top.
				moduleObj.GetComponent<Module>().cloneModuleCreateUserId = 0;
			}
			else
			{
				moduleObj.GetComponent<Module>().cloneModuleCreateUserId = _moduleModel.module_createUserId;
			}

			//モジュールを代入
			_moduleObject = moduleObj;
			// In WORLD, with a positive id, a non-empty getOtherModuleIdList and a recorded module
			// being obtained, this call already files the root in moduleDic, so the ContainsKey
			// check below skips it.
			ShowGetMoudle(moduleObj, _moduleModel.module_Id.ToString(), json);


			//記録の再生画面で生成していない場合
			if (!isRecorded && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL && !SingletonMonoBehaviour<MobilmoManager>.Instance.isTouchRecoredObject)
			{
				//モビリティのディクション内にキーが現在のモジュールのIDより大きいか
				if (!moduleDic.ContainsKey(_moduleModel.module_Id.ToString()) && _moduleModel.module_Id >= 0)
				{
					//空白があった場合だけ入れる
					if (moduleObj != null)
					{
						// Added only for ids of zero or more, when not recorded, not in
						// ACTIONPARTSPANEL and not while MobilmoManager.isTouchRecoredObject is
						// set; otherwise this step leaves the root out.
						moduleDic.Add(_moduleModel.module_Id.ToString(), moduleObj);
						moduleObj.transform.parent = createdModuleObj.transform;
						moduleObj.GetComponent<Module>().moduleJson = json;
					}
				}
			}

			//モジュールのディクション内にキーが現在のモジュールのIDより大きいか
			if (!defaultModuleDic.ContainsKey(_moduleModel.module_Id.ToString()) && _moduleModel.module_Id < 0)
			{

				// Defaults are parented under defualtModuleObj and stored with their JSON, unless
				// that id is already present.
				moduleObj.transform.parent = defualtModuleObj.transform;
				defaultModuleDic.Add(_moduleModel.module_Id.ToString(), moduleObj);
				moduleObj.GetComponent<Module>().moduleJson = json;
			}



		}
	}

	#endregion モジュール処理
}
