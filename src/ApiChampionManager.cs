/*
 * Loads the champion ranking for an event from the server and rebuilds each ranked mobility as a
 * GameObject hierarchy with its UI labels under the ranking content. GetChampionResponse sends the
 * GET request and turns loading on. On a success status the callback starts
 * RecreateChampionsMobility with the raw body. That coroutine builds every item in list order and
 * may pause while module JSON is created or fetched, then turns loading off. mobilityCnt and
 * rankingObjList carry rank numbering and the built objects between calls until
 * DestoryRankingMobilityObject resets the count and destroys the objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;
using MiniJSON;
using UnityEngine.UI;

/// <summary>
/// モバモチャンピオン取得API
/// </summary>
public class ApiChampionManager : SingletonMonoBehaviour<ApiChampionManager> {

	public string championJson;

	private GameObject m_CreObj; 						//コアパーツ
	private Transform[] corePastsChildTra; 				//コアパーツの子の配置
	private float childDrillerPositionX;				//子パーツの回転部Drillerの座標配置X座標
	private float childDrillerPositionY;				//子パーツの回転部Drillerの座標配置Y座標
	private float childDrillerPositionZ;				//子パーツの回転部Drillerの座標配置Z座標
	private float childCenterRotationX;					//子パーツの回転部Centerの回転X座標
	private float childCenterRotationY;					//子パーツの回転部Centerの回転Y座標
	private float childCenterRotationZ;					//子パーツの回転部Centerの回転Z座標
	private float childPartsPositionX;					//子パーツのオリジナル座標X座標
	private float childPartsPositionY;					//子パーツのオリジナル座標Y座標
	private float childPartsPositionZ;					//子パーツのオリジナル座標Z座標
	private float childPartsRotationX;					//子パーツのオリジナル回転X座標
	private float childPartsRotationY;					//子パーツのオリジナル回転Y座標
	private float childPartsRotationZ;					//子パーツのオリジナル回転Z座標
	private float childPartsScaleX;						//子パーツのオリジナルスケールX座標
	private float childPartsScaleY;						//子パーツのオリジナルスケールY座標
	private float childPartsScaleZ;						//子パーツのオリジナルスケールZ座標
	private int parentPartsJointNo;						//親パーツのジョイント番号
	private int childPartsJointNo;						//子パーツのジョイント番号

	public GameObject mobilityObject;					//モビリティー再構成時にモビリティー格納用

	private GameObject rollObj;							//子オブジェクトの回転用オブジェクト

	/// <summary>
	/// Parent for every per-item ranking object built from _mobilityPrefab.
	/// </summary>
	[SerializeField]
	Transform contentRanking;

	/// <summary>
	/// Instantiated once per champion item. It must carry MiniGameChampionsData with a non-null
	/// prizedImg. When rankNum is set it also needs children named "Frame" and "Line" with Image
	/// components.
	/// </summary>
	[SerializeField]
	GameObject _mobilityPrefab;							//モビリティ―プレハブ格納用

	/// <summary>
	/// Ranks built since the last DestoryRankingMobilityObject call. RecreateChampionsMobility
	/// never resets it, so a second load without destroying first keeps counting, e.g. the next
	/// item shows "No.13" after twelve.
	/// </summary>
	int mobilityCnt;
	/// <summary>
	/// Holds the root of each ranking object. RecreateChampionsMobility replaces it with a new
	/// list, so DestoryRankingMobilityObject reaches only the objects of the latest rebuild.
	/// </summary>
	List<GameObject> rankingObjList = new List<GameObject>();
	/// <summary>
	/// Root of the mobility currently being rebuilt. It is a field because both the child-part loop
	/// and the UI step after it use it.
	/// </summary>
	GameObject mobilmo;
	/// <summary>
	/// Scratch references for the child part or module being placed. Each child entry overwrites
	/// them.
	/// </summary>
	GameObject childPartsObj;
	GameObject ChildCenter;
	GameObject ChildLeap;
	GameObject recreatedModuleObj;		//モジュールアイテム格納用
	GameObject ModuleCenter;

	/// <summary>
	/// チャンピオンアイテムリスト 取得API
	/// </summary>
	/// <param name="eventId">Event identifier</param>
	public void GetChampionResponse(string eventId)
	{
		// The event id is appended directly after the base API string through "{0}", e.g. id 12
		// adds "12" to the end. The response goes to OnGetChampionRequestFinished.
		var request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_CHAMPION_DATA)+"{0}", eventId)), HTTPMethods.Get, OnGetChampionRequestFinished);
		// Loading is turned on after sending. It is cleared by the failure branches, or at the end
		// of RecreateChampionsMobility on success.
		APIManager.Instance.SendHeaerApiToServer(request);		//サーバーにリクエスト送信
		//ローディング開始
		UIManager.Instance.SetLoading(true);
	}

	/// <summary>
	/// チャンピオンアイテムリスト 取得API｜Result
	/// </summary>
	void OnGetChampionRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		// Only a Finished state with a status below 400 goes on to rebuild the ranking.
		switch (request.State)
		{
			// The request finished without any problem.
			case HTTPRequestStates.Finished:
				// Both 2xx and 3xx count as success here, while 404 or 500 takes the else branch.
				if (response.StatusCode < 400) 
				{
					// Loading stays on here; the coroutine turns it off once every item is built.
					Debug.LogError("成功"+response.DataAsText);

					//チャンピオンアイテムリスト 取得API｜成功
					StartCoroutine(RecreateChampionsMobility(response.DataAsText));

				}else{
					Debug.LogError ("失敗時の処理" + response.DataAsText);
					UIManager.Instance.SetLoading (false);
				}
				break;

				// The request finished with an unexpected error.
			case HTTPRequestStates.Error:
				// Only Error shows a dialog. The aborted and timed-out cases only end the loading.
				APIManager.Instance.NetWorkErrorDialog ();
				break;
				// The request aborted, initiated by the user via a RequestOptions callback
			case HTTPRequestStates.Aborted:
				// The aborted and both timeout states end loading without a retry or a message.
				UIManager.Instance.SetLoading (false);
				break;
				// Ceonnecting to the server is timed out.
			case HTTPRequestStates.ConnectionTimedOut:
				UIManager.Instance.SetLoading (false);
				break;
				// The request didn't finished in the given time.
			case HTTPRequestStates.TimedOut:
				UIManager.Instance.SetLoading (false);
				break;
		}
	}
		
	/// <summary>
	/// チャンピオンアイテムリスト 再生成
	/// </summary>
	/// <param name="json">Json.</param>
	public IEnumerator RecreateChampionsMobility(string json){
		// Also gives ApiRaderManager an empty raderObjList. Nothing in this method adds to that
		// list.
		rankingObjList = new List<GameObject>();
		ApiRaderManager.Instance.raderObjList = new List<GameObject>();

		// MiniJSON returns an object, and the "as" cast yields null when the root is not a JSON
		// object. Every model below reads from this one dictionary.
		var wwwData = Json.Deserialize(json) as Dictionary<string, object>;
		//チャンピオンアイテムリスト 取得API｜結果格納
		GetResultModel _getResultModel = new GetResultModel();
		_getResultModel.DeSerialize(wwwData);
		//チャンピオン アイテムリスト格納
		GetChampionItemModel _getChampionItemModel = new GetChampionItemModel();
		// This model's _champion_itemModel_list drives the build loop below, one ranking entry per
		// item in list order.
		_getChampionItemModel.DeSerialize(wwwData);
		//チャンピオン アイテムリスト格納
		ChampionItemModel _championItemModel = new ChampionItemModel();
		_championItemModel.DeSerialize(wwwData);
		//チャンピオンモビリティ情報
		ChampionMobilityModel _championMobilityModel = new ChampionMobilityModel();
		_championMobilityModel.DeSerialize(wwwData);
		//チャンピオンモビリティ生成情報取得用リスト
		GetChampionMobilityEncountListModel _getChampionMobilityEncountListModel = new GetChampionMobilityEncountListModel();
		_getChampionMobilityEncountListModel.DeSerialize(wwwData);

		//チャンピオンアイテムリスト 取得API｜リスト格納
		foreach(ChampionItemModel itemModel in _getChampionItemModel._champion_itemModel_list){
			
			//再現用モビリティのフレームとなるオブジェクト
			mobilmo = new GameObject("Mobilmo");
			// The root body is non-kinematic without gravity. Its FixedJoint is connected to
			// ChildObj0's kinematic body on the lines below, which forms the chain root, then
			// ChildObj0, then the core.
			var mobilmoRigid = mobilmo.AddComponent<Rigidbody> ();
			mobilmoRigid.isKinematic = false;
			mobilmoRigid.useGravity = false;
			var m_mobilimo = mobilmo.AddComponent<Mobilmo> ();
			var mobilFixed = mobilmo.AddComponent<FixedJoint>();
			mobilmo.GetComponent<Mobilmo>().mobilmoId = itemModel._champion_mobility_model.champion_mobility_id;

			//再現用中間オブジェクト
			GameObject ChildObj = new GameObject("ChildObj0");
			ChildObj.transform.parent = mobilmo.transform;
			var ChildObjRigid = ChildObj.AddComponent<Rigidbody> ();
			ChildObjRigid.isKinematic = true;
			ChildObjRigid.useGravity = false;
			var ChildObjFixed = ChildObj.AddComponent<FixedJoint>();
			mobilFixed.connectedBody = ChildObjRigid;

			//コアパーツ（生成）
			GameObject m_CreObj = Instantiate(Resources.Load("Parts/" + itemModel._champion_mobility_model.champion_mobility_core_parts_name))as GameObject;
			m_CreObj.transform.GetComponent<Renderer>().material.color = SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA[itemModel._champion_mobility_model.champion_mobility_core_parts_color];
			m_CreObj.transform.parent = ChildObj.transform;
			m_CreObj.transform.localScale = new Vector3(itemModel._champion_mobility_model.champion_mobility_core_parts_scale_x, itemModel._champion_mobility_model.champion_mobility_core_parts_scale_y, itemModel._champion_mobility_model.champion_mobility_core_parts_scale_z);
			//結合状態にする
			m_CreObj.GetComponent<Parts> ().m_bIsConnect = true;

			// A Rigidbody is added only when the prefab lacks one. When the prefab already has
			// one, this block is skipped and ChildObjFixed keeps no connected body.
			if(!m_CreObj.GetComponent<Rigidbody>()){
					var m_CreObjRigid = m_CreObj.AddComponent<Rigidbody> ();
					m_CreObjRigid.isKinematic = true;
					m_CreObjRigid.useGravity = false;
					m_CreObjRigid.collisionDetectionMode = CollisionDetectionMode.Continuous;
					ChildObjFixed.connectedBody = m_CreObjRigid;
			}

			//チャンピオンアイテムリスト 取得API｜リスト 生成モビリティ子パーツ格納
			foreach(GetChampionMobilityChildPartsListModel child in itemModel._champion_mobility_model._champion_mobility_child_parts_list){

				// Entries whose type is neither "Parts" nor "Module" are skipped. The two checks
				// are independent ifs.
				if(child.champion_childPartsList_Parts_Type == "Parts"){
					//チャンピオンモビリティのすべての子パーツを生成する子オブジェクト
					ChildObj = new GameObject("ChildObj");
					// For example, id 5 gives "ChildObj5". The part's second child is renamed
					// "Child5" below, and later entries find their parent by such names.
					ChildObj.name += child.champion_childPartsList_childParts_Id;

					childPartsObj = Instantiate(Resources.Load("Parts/"+ child.champion_childPartsList_childParts_Name))as GameObject;
					childPartsObj.transform.parent = ChildObj.transform;

					var _scaleX = child.champion_childPartsList_childParts_scale_X;
					var _scaleY = child.champion_childPartsList_childParts_scale_Y;
					var _scaleZ = child.champion_childPartsList_childParts_scale_Z;
					childPartsObj.transform.localScale = new Vector3(_scaleX, _scaleY, _scaleZ);
					childPartsObj.transform.GetChild (1).name = "Child" + child.champion_childPartsList_childParts_Id;
					childPartsObj.transform.GetComponent<Renderer>().material.color = SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA[child.champion_childPartsList_childParts_Color];
					// Records which parent part this child hangs from.
					childPartsObj.GetComponent<Parts> ().rollId = child.champion_childPartsList_parentParts_Id;

					// Builds a Center, Leap and Roll chain under ChildObj. The part itself is a
					// sibling of Center, so rotating this chain does not move the part.
					ChildCenter = new GameObject("Center");
					ChildCenter.transform.parent = ChildObj.transform;
					ChildLeap = new GameObject("Leap");
					ChildLeap.transform.parent = ChildCenter.transform;
					GameObject rollObj = new GameObject("Roll");
					rollObj.transform.parent = ChildLeap.transform;
					rollObj.transform.localPosition = Vector3.zero;
					rollObj.transform.localEulerAngles = Vector3.zero;
					rollObj.name = "Roll" +child.champion_childPartsList_parentParts_Id.ToString ();

					int parentNumber = child.champion_childPartsList_parentPartsJoint_No;
					// The array is taken before ChildObj joins mobilmo. Its parent must therefore
					// come earlier in the list, or no name matches and ChildObj stays a scene
					// root. If several transforms share the name, the last match wins.
					Transform[] parentPartsTrans = mobilmo.GetComponentsInChildren<Transform> ();
					foreach (Transform parentPartsTran in parentPartsTrans) {
						if (parentPartsTran.name == child.champion_childPartsList_parentParts_Name) {
							ChildObj.transform.parent = parentPartsTran.gameObject.transform;
							// Moves ChildObj to the world position of the parent's joint at
							// parentNumber. The Joint object is looked up on the named transform's
							// parent, and an index out of range throws.
							ChildObj.transform.position = parentPartsTran.gameObject.transform.parent.transform.FindChild ("Joint").GetChild (parentNumber).transform.position;
							ChildObj.transform.localEulerAngles = Vector3.zero;

							childPartsObj.transform.localPosition = new Vector3 (child.champion_childPartsList_childParts_position_X, child.champion_childPartsList_childParts_position_Y, child.champion_childPartsList_childParts_position_Z);
							childPartsObj.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childParts_rotation_X, child.champion_childPartsList_childParts_rotation_Y, child.champion_childPartsList_childParts_rotation_Z);

							// childDriller is the child's joint and parentDriller the matching
							// joint on the parent. Center is placed at the child joint and its up
							// axis is turned to match the parent joint's.
							Transform childDriller = childPartsObj.transform.FindChild ("Joint").GetChild (child.champion_childPartsList_childPartsJoint_No).transform;
							Transform parentDriller = parentPartsTran.gameObject.transform.parent.transform.FindChild ("Joint").GetChild (child.champion_childPartsList_parentPartsJoint_No).transform;

							ChildCenter.transform.position = childDriller.position;
							ChildCenter.transform.up = parentDriller.up;
							// Leap sits at the same world point as Center, and the stored
							// rotations are then applied locally to Leap and Roll.
							ChildLeap.transform.position = childDriller.position;
							ChildLeap.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childLeap_rotation_X, child.champion_childPartsList_childLeap_rotation_Y, child.champion_childPartsList_childLeap_rotation_Z);
							rollObj.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childRoll_rotation_X, child.champion_childPartsList_childRoll_rotation_Y, child.champion_childPartsList_childRoll_rotation_Z);
						}
					}
					// Runs for every Parts entry, whether or not a parent name matched.
					MobilmoManager.Instance.FindCollapseObject (ChildObj);
					MobilmoManager.Instance.DeleteAllPartsWreckage ();
				}
				//接合アイテムが選択されている場合
				if(child.champion_childPartsList_Parts_Type == "Module"){
					// Builds a chain of ModuleCenter, then ModuleLeap, then the module object. It
					// is positioned only after the module has been created.
					ModuleCenter = new GameObject("ModuleCenter");

					GameObject ModuleLeap = new GameObject ("ModuleLeap");
					ModuleLeap.transform.parent = ModuleCenter.transform;
					ModuleLeap.transform.localPosition = Vector3.zero;
					ModuleLeap.transform.localEulerAngles = Vector3.zero;

					ModuleManager moduleMgr = ModuleManager.Instance;
					string moduleJson = string.Empty;
					//デフォルトモジュールアイテム
					if(child.champion_childPartsList_Module_Id < 0){
						if(child.champion_childPartsList_Module_Id == -1){ moduleJson = moduleMgr.defualtModuleJsons[0];}
						if(child.champion_childPartsList_Module_Id == -2){ moduleJson = moduleMgr.defualtModuleJsons[1];}
						if(child.champion_childPartsList_Module_Id == -3){ moduleJson = moduleMgr.defualtModuleJsons[2];}
						if(child.champion_childPartsList_Module_Id == -4){ moduleJson = moduleMgr.defualtModuleJsons[3];}
						if(child.champion_childPartsList_Module_Id == -5){ moduleJson = moduleMgr.defualtModuleJsons[4];}
						if(child.champion_childPartsList_Module_Id == -6){ moduleJson = moduleMgr.defualtModuleJsons[5];}
						if(child.champion_childPartsList_Module_Id == -7){ moduleJson = moduleMgr.defualtModuleJsons[6];}
						if(child.champion_childPartsList_Module_Id == -8){ moduleJson = moduleMgr.defualtModuleJsons[7];}
					//パーツ構成情報による組み合わせ生成ジェイソン格納
					}else if(child.champion_childPartsList_Module_Id > 0){
						// The field is cleared before the request, so the WaitUntil below cannot
						// resume on a value left from an earlier request.
						ApiModuleManager.Instance.getModuleJson = string.Empty;
						// PlayerPrefs is used as a cache keyed by the id's decimal text, e.g. id
						// 42 uses key "42".
						if (PlayerPrefs.HasKey (child.champion_childPartsList_Module_Id.ToString ())) {
							moduleJson = PlayerPrefs.GetString (child.champion_childPartsList_Module_Id.ToString ());
						} else {
							ApiModuleManager.Instance.GetRecreateModuleResponse(child.champion_childPartsList_Module_Id.ToString()); 
							// There is no timeout. If getModuleJson stays empty, the coroutine
							// never resumes and loading stays on.
							yield return new WaitUntil (() => ApiModuleManager.Instance.getModuleJson != string.Empty);
							moduleJson = ApiModuleManager.Instance.getModuleJson;
						}
					}
					int parentPartsJointNo = child.champion_childPartsList_parentPartsJoint_No;
					// Waits for module creation to finish, then reads the result from
					// moduleMgr._moduleObject on the next line.
					yield return StartCoroutine(moduleMgr.waitCreateModuleObject(moduleJson, true, true));

					recreatedModuleObj = moduleMgr._moduleObject;

					recreatedModuleObj.SetActive(true);

					recreatedModuleObj.transform.parent = ModuleLeap.transform;
					recreatedModuleObj.GetComponent<Module> ().m_parentModuleNo = child.champion_childPartsList_parentModule_Id;
					//子パーツの名前をモジュールItem_id_番号
					recreatedModuleObj.GetComponent<Module> ().childPartsName = child.champion_childPartsList_childParts_Name;
					recreatedModuleObj.transform.localScale = new Vector3 (child.champion_childPartsList_module_scale_X, child.champion_childPartsList_module_scale_Y, child.champion_childPartsList_module_scale_Z);
	

					//ModuleCenterのIDをmainにし、子のidを子のModuleCenterにのIDに変更
					int modulePartsCnt = 0;
					//生成されたモジュールアイテム内のパーツにIDを割り当てる
					
					string[] partsIdIndex = (child.champion_childPartsList_childParts_Id).ToString().Split(',');
					var partsIdList = new List<string> ();
					//パーツIDのソート
					for (int i = partsIdIndex.Length - 1; i >= 1; i--) {
						partsIdList.Add (partsIdIndex[i -1]);
					}
					List<GameObject> modulePartsList = new List<GameObject>();
					//ModuleObject直下の子を全て取得（結合フラグをTrueとFalseは別）
					foreach(Transform moduleTra in ModuleCenter.GetComponentsInChildren<Transform>()){
						if (moduleTra.GetComponent<Parts> ()) {
							modulePartsList.Add (moduleTra.GetChild (1).gameObject);
						}
					}
						
					// If the module holds more parts than there are ids, partsIdList[i] throws.
					// int.Parse throws on non-numeric ids.
					for(int i = 0; i < modulePartsList.Count; i++){
						//モジュールJson内の情報の並び順=モジュールオブジェクト内のパーツ配列順で
						//ジョイント同士の計算が行われている
						modulePartsList [i].name = "Child" + partsIdList [i];
						modulePartsList [i].transform.parent.GetComponent<Parts> ().parentNo = int.Parse(partsIdList [i]);
					}

					// ModuleCenter is not yet under mobilmo, so only existing parts are tested.
					// Each match reparents ModuleCenter and reapplies every local value, so the
					// last match wins. With no match, ModuleCenter stays a scene root.
					foreach(Transform parts in mobilmo.GetComponentsInChildren<Transform>()){
						// Matches a part whose "ChildObj0"+parentNo equals the parent name, e.g.
						// parentNo 7 matches "ChildObj07". ModuleCenter then hangs from the first
						// child of the enclosing Module, which must exist or GetComponentInParent
						// returns null and the next line throws.
						if (parts.GetComponent<Parts> () != null && "ChildObj0" + parts.GetComponent<Parts> ().parentNo == child.champion_childPartsList_parentParts_Name) {
							ModuleCenter.transform.parent = parts.GetComponentInParent<Module>().transform.GetChild(0);
							ModuleCenter.transform.localPosition = new Vector3 (child.champion_childPartsList_moduleCenter_position_X, child.champion_childPartsList_moduleCenter_position_Y, child.champion_childPartsList_moduleCenter_position_Z);
							ModuleCenter.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childLeap_rotation_X, child.champion_childPartsList_childLeap_rotation_Y, child.champion_childPartsList_childLeap_rotation_Z);
							ModuleLeap.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_moduleLeap_rotation_X, child.champion_childPartsList_moduleLeap_rotation_Y, child.champion_childPartsList_moduleLeap_rotation_Z);
							recreatedModuleObj.transform.localPosition = new Vector3 (child.champion_childPartsList_childParts_position_X, child.champion_childPartsList_childParts_position_Y, child.champion_childPartsList_childParts_position_Z);
							recreatedModuleObj.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childParts_rotation_X, child.champion_childPartsList_childParts_rotation_Y, child.champion_childPartsList_childParts_rotation_Z);
						}
						if (parts.name == child.champion_childPartsList_parentParts_Name) {
							// The parent is the mobilmo's first child, ChildObj0. If that
							// transform's parent holds a Module, the parent is left unchanged, but
							// the local values are still applied.
							if(child.champion_childPartsList_parentParts_Name == mobilmo.transform.GetChild(0).name){
								if(!parts.parent.transform.GetComponent<Module>()){
								ModuleCenter.transform.parent = parts;
									}
								ModuleCenter.transform.localPosition = new Vector3 (child.champion_childPartsList_moduleCenter_position_X, child.champion_childPartsList_moduleCenter_position_Y, child.champion_childPartsList_moduleCenter_position_Z);
								ModuleCenter.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childLeap_rotation_X, child.champion_childPartsList_childLeap_rotation_Y, child.champion_childPartsList_childLeap_rotation_Z);
								ModuleLeap.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_moduleLeap_rotation_X, child.champion_childPartsList_moduleLeap_rotation_Y, child.champion_childPartsList_moduleLeap_rotation_Z);
								recreatedModuleObj.transform.localPosition = new Vector3 (child.champion_childPartsList_childParts_position_X, child.champion_childPartsList_childParts_position_Y, child.champion_childPartsList_childParts_position_Z);
								recreatedModuleObj.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childParts_rotation_X, child.champion_childPartsList_childParts_rotation_Y, child.champion_childPartsList_childParts_rotation_Z);
							}else{
								// Looks seven ancestors up for a Module. Any ancestor in that
								// chain being null throws.
								Module searchMod = parts.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>();
								if (searchMod != null) {
									// Attaches only when that module was recreated for the parent
									// module id, compared as text.
									if (searchMod.childPartsName == child.champion_childPartsList_parentModule_Id.ToString ()) {
										Transform parentPartsInModule = parts.transform;
										if (parentPartsInModule.name == child.champion_childPartsList_parentParts_Name){
											ModuleCenter.transform.parent = parentPartsInModule;
										}
										ModuleCenter.transform.localPosition = new Vector3 (child.champion_childPartsList_moduleCenter_position_X, child.champion_childPartsList_moduleCenter_position_Y, child.champion_childPartsList_moduleCenter_position_Z);
										ModuleCenter.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childLeap_rotation_X, child.champion_childPartsList_childLeap_rotation_Y, child.champion_childPartsList_childLeap_rotation_Z);
										ModuleLeap.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_moduleLeap_rotation_X, child.champion_childPartsList_moduleLeap_rotation_Y, child.champion_childPartsList_moduleLeap_rotation_Z);
										recreatedModuleObj.transform.localPosition = new Vector3 (child.champion_childPartsList_childParts_position_X, child.champion_childPartsList_childParts_position_Y, child.champion_childPartsList_childParts_position_Z);
										recreatedModuleObj.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childParts_rotation_X, child.champion_childPartsList_childParts_rotation_Y, child.champion_childPartsList_childParts_rotation_Z);
									}
								} else {
									// When no Module is found seven levels up, ModuleCenter
									// attaches directly to the named part unless that part's own
									// parent holds a Module.
									if(!parts.parent.transform.GetComponent<Module>()){
										ModuleCenter.transform.parent = parts;
									}
									Transform parentPartsInModule = parts.parent.parent.parent.transform;
									ModuleCenter.transform.localPosition = new Vector3 (child.champion_childPartsList_moduleCenter_position_X, child.champion_childPartsList_moduleCenter_position_Y, child.champion_childPartsList_moduleCenter_position_Z);
									ModuleCenter.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childLeap_rotation_X, child.champion_childPartsList_childLeap_rotation_Y, child.champion_childPartsList_childLeap_rotation_Z);
									ModuleLeap.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_moduleLeap_rotation_X, child.champion_childPartsList_moduleLeap_rotation_Y, child.champion_childPartsList_moduleLeap_rotation_Z);
									recreatedModuleObj.transform.localPosition = new Vector3 (child.champion_childPartsList_childParts_position_X, child.champion_childPartsList_childParts_position_Y, child.champion_childPartsList_childParts_position_Z);
									recreatedModuleObj.transform.localRotation = Quaternion.Euler (child.champion_childPartsList_childParts_rotation_X, child.champion_childPartsList_childParts_rotation_Y, child.champion_childPartsList_childParts_rotation_Z);
								}
							}
						}
					}
					//モビリティを動かした時にワンテンポ遅れてしまう対策
					MobilmoManager.Instance.FindCollapseObject (ModuleCenter);
				} 
			}

			//ランキングTOP12に表示するモビリティを回転させるためのオブジェクト
			GameObject rankMobility = Instantiate<GameObject> (_mobilityPrefab);
			mobilmo.transform.parent = rankMobility.transform;
			mobilmo.transform.localPosition = new Vector3 (0, 0, 0);
			// The mobility is drawn at 20 times scale inside the holder. The holder itself keeps
			// unit scale under contentRanking.
			mobilmo.transform.localScale = new Vector3 (20.0f, 20.0f, 20.0f);
			rankMobility.transform.parent = contentRanking.transform;
			rankMobility.transform.localPosition = new Vector3 (0, 0, 0);
			rankMobility.transform.localScale = new Vector3 (1f, 1f, 1f);
			rankingObjList.Add (rankMobility.gameObject);

			//チャンピオンアイテムリスト 取得API｜モビリティ情報格納
			//ランキングの各テキスト格納
			var uiText = rankMobility.GetComponent<MiniGameChampionsData> ();
			// The count is incremented only after the labels are set, so the third item with
			// mobilityCnt 2 shows "No.3".
			int rankNo = mobilityCnt + 1;
			if (uiText.rankNum != null) {
				uiText.rankNum.text = "No." + rankNo.ToString ();
				rankMobility.transform.FindChild ("Frame").GetComponent<Image>().color = GetRankColor (rankNo);
				// Ranks 4, 8 and 12 hide their "Line" image.
				if (rankNo % 4 == 0) {
					rankMobility.transform.FindChild ("Line").GetComponent<Image> ().enabled = false;
				}
			}
			if (uiText.time != null) {
				// "TimeAttack!" and "EVENT2" show the time with one decimal, e.g. 12.34 becomes
				// "12.3". "EVENT3" shows the score, and any other event leaves the prefab's text.
				if (itemModel.champion_item_event == "TimeAttack!") {
					uiText.time.text = itemModel.champion_item_time.ToString ("0.0");
				}
				if (itemModel.champion_item_event == "EVENT3") {
					uiText.time.text = itemModel.champion_item_score.ToString ();
				} 
				if (itemModel.champion_item_event == "EVENT2") {
					uiText.time.text = itemModel.champion_item_time.ToString ("0.0");
				}
				// Only the first item built since the last reset supplies the champion value shown
				// by MiniGameManager.
				if(mobilityCnt == 0){
					MiniGameManager.Instance.ResultChampionValue.text = uiText.time.text;
				}
			}
			if (uiText.mobilityName != null) {
				uiText.mobilityName.text = itemModel._champion_mobility_model.champion_mobility_name;
			}
			if (uiText.userName != null) {
				uiText.userName.text = itemModel.champion_item_user_name;
			}
			uiText.userRank = itemModel.champion_item_user_rank;
			uiText.mobilityId = itemModel._champion_mobility_model.champion_mobility_id;
			string resEmblemSt = "Emblem/";     
			// For example, rank 3 loads "Emblem/3". An unknown path makes Resources.Load return
			// null, which leaves the sprite empty.
			resEmblemSt += itemModel.champion_item_createdUser_rank;
			uiText.prizedImg.sprite = Resources.Load<Sprite> (resEmblemSt);

			mobilityCnt++;
			mobilmo.GetComponent<Mobilmo> ().mobilmoId = itemModel._champion_mobility_model.champion_mobility_id;

			//中間オブジェクトの初期ジョイント非表示
			Joint[] jointParents = m_CreObj.transform.GetComponentsInChildren<Joint> (true);
			for (int i = 0; i < jointParents.Length; i++) {
				jointParents [i].gameObject.SetActive (false);
			}

		}

		// Reached only after every item, including any waits for modules, has been built.
		UIManager.Instance.SetLoading (false);
	}

	/// <summary>
	/// Ranks 1 to 3 get their own colors. Every other value, including 0 or a negative, keeps the
	/// default.
	/// </summary>
	Color GetRankColor(int no){
		Color rankColor = SingletonMonoBehaviour<ColorManager>.Instance.ToRGB(1230555647);		//デフォルト色
		switch (no){
		case 1:
			rankColor = SingletonMonoBehaviour<ColorManager>.Instance.ToRGB(4195898111);			//メダル用のゴールド
			break;
		case 2:
			rankColor = SingletonMonoBehaviour<ColorManager>.Instance.ToRGB(4080120319);			//メダル用のシルバー
			break;
		case 3:
			rankColor = SingletonMonoBehaviour<ColorManager>.Instance.ToRGB(2201089023);			//メダル用の銅色
			break;
		}
		return rankColor;
	}

	///ランキング用モビリティを破棄
	public void DestoryRankingMobilityObject(){
		// Resets numbering so the next load starts at No.1, and the champion value with the list.
		mobilityCnt = 0;
		MiniGameManager.Instance.ResultChampionValue.text = "";
		// Destroying each holder also destroys the mobility under it. The list is not cleared, so
		// it keeps destroyed references until the next rebuild replaces it.
		foreach (var rankObj in rankingObjList) {
			Destroy (rankObj);
		}
	}

}
