/*
 * Builds and uploads a mobilmo's action module lists as motion JSON, and downloads stored motions
 * to turn them into legacy animation clips. On upload, MotionNewRequest or its world action
 * setting twin gathers module keys from the chosen Mobilmo into nested serializable classes and
 * stores the JSON in motionNewJson, which the matching Send method then posts. On download,
 * OnGetMotionSuccess parses the reply into up to four curve dictionaries, sizes animClip and
 * raises ischangeClip and isPlaying. mobilityAddClip then builds clips from those dictionaries,
 * and changeMotion plays one by name.
 */
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;

using MiniJSON;
using System;
using System.Linq;

public class MotionManager : SingletonMonoBehaviour<MotionManager> {

	[HideInInspector]
	public float actionChangeTimer;
	/// <summary>
	/// motionJson is not used by the methods here; motionNewJson is the request body, filled by
	/// either MotionNewRequest method and read by the matching Send method right after.
	/// </summary>
	string motionJson;
	string motionNewJson;

	/// <summary>
	/// Mobility id written into every serialized request wrapper; it must be set before the wrapper
	/// is constructed, because the wrapper's field initializer reads it.
	/// </summary>
	int m_MobId;

	/// <summary>
	/// Mobilmo whose action dictionaries feed MotionNewRequest; outside the three scenes that
	/// method handles, it keeps the value from an earlier call.
	/// </summary>
	Mobilmo m_Mobilmo;

	/// <summary>
	/// Curve tables for the first four motions in the response, keyed by "path_property";
	/// OnGetMotionSuccess clears them and refills them on each download.
	/// </summary>
	[HideInInspector]
	public Dictionary<string, AnimationCurve> m_pCurveDic1 = new Dictionary<string, AnimationCurve> ();
	[HideInInspector]
	public Dictionary<string, AnimationCurve> m_pCurveDic2 = new Dictionary<string, AnimationCurve> ();
	[HideInInspector]
	public Dictionary<string, AnimationCurve> m_pCurveDic3 = new Dictionary<string, AnimationCurve> ();
	[HideInInspector]
	public Dictionary<string, AnimationCurve> m_pCurveDic4 = new Dictionary<string, AnimationCurve> ();

	[HideInInspector]
	public AnimationCurve curve = new AnimationCurve();
	[HideInInspector]
	public Keyframe[] ks ;
	[HideInInspector]
	public Animation anim = new Animation ();
	/// <summary>
	/// Scratch values that mobilityAddClip splits out of each curve key.
	/// </summary>
	string path;
	string property;
	[HideInInspector]
	public AnimationClip[] animClip;
	[HideInInspector]
	public AnimationClip[] recordingAnimClip;
	/// <summary>
	/// Update clears this whenever the active scene is not WORLD.
	/// </summary>
	[HideInInspector]
	public bool isSuccess = true;
	/// <summary>
	/// Set once downloaded motions are ready; Update clears it whenever the scene is not WORLD.
	/// </summary>
	[HideInInspector]
	public bool isPlaying = false;
	/// <summary>
	/// Counts mobilityAddClip calls; Update resets it to zero outside the WORLD scene.
	/// </summary>
	[HideInInspector]
	public int motionNum = 0;

	/// <summary>
	/// True when a clip may be switched; OnGetMotionSuccess and mobilityAddClip set it, and
	/// changeMotion drops it while a clip plays and restores it after the wait.
	/// </summary>
	[HideInInspector]
	public bool ischangeClip = false;
	/// <summary>
	/// Recorded mobilmo used by the world action setting request path.
	/// </summary>
	Mobilmo m_recMobilmo;

	public void clickActionSettingButton(){
		SendMotionsNewRequest ();
	}

	/// <summary>
	/// Resets playback state every frame while the scene is not WORLD, so after returning to WORLD
	/// a fresh motion download is needed to set isPlaying again.
	/// </summary>
	void Update(){
		if (SingletonMonoBehaviour<SceneManager> .Instance.m_SceneType != eSCENETYPE.WORLD ) {
			isSuccess = false;
			isPlaying = false;
			motionNum = 0;
		}
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD && isPlaying == true) {
			for (int i = 0; i < SingletonMonoBehaviour<RecordingManager> .Instance.recordingMotionDataList.Count; i++) {
			}
		}
	}

	/// <summary>
	/// Picks the mobilmo by scene, then serializes five groups in this order: ActionA, ActionB,
	/// ActionX, ActionY, and AllAction built from moduleList, with item ids 1 to 5.
	/// </summary>
	public void MotionNewRequest() {

		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD || SingletonMonoBehaviour < SceneManager >.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSSET ) {
			m_MobId = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo.mobilmoId;
			m_Mobilmo = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo;
		}

		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.NAME_NEW ) {
			m_MobId = SingletonMonoBehaviour<ApiMobilityManager>.Instance.createNewMobilityId;
			m_Mobilmo = SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent.GetComponent<Mobilmo> ();
		}

		//ここからA
		List<GetMotionsData> motionsDataList = new List<GetMotionsData> ();
		// Each pose pairs a 1-based ordinal as key time with the module's dictionary key as key
		// value; for example, ActionA keys 7 and 12 give (1,7) and (2,12).
		List<GetPoseData> poseDataList = new List<GetPoseData> ();
		int posei1 = 0;
		foreach (KeyValuePair<int, Module> parts in m_Mobilmo.ActionA) {
			posei1++;
			poseDataList.Add (new GetPoseData (posei1, parts.Key));
		}
		// An empty action yields a single (0,0) pose, so every group's pose list has at least one
		// entry.
		if (m_Mobilmo.ActionA.Count == 0) {
			poseDataList.Add (new GetPoseData (0, 0));
		}

		motionsDataList.Add (new GetMotionsData ("ActionA", poseDataList));
		//ここからB
		List< GetMotionsData> motionsDataList1 = new List<GetMotionsData> ();
		List<GetPoseData> poseDataList1 = new List<GetPoseData> ();
		int posei2 = 0;
		foreach (KeyValuePair<int, Module> parts in m_Mobilmo.ActionB) {
			posei2++;
			poseDataList1.Add (new GetPoseData (posei2, parts.Key));
		}
		if (m_Mobilmo.ActionB.Count == 0) {
			poseDataList1.Add (new GetPoseData (0, 0));
		}

		motionsDataList1.Add (new GetMotionsData ("ActionB", poseDataList1));
		//ここからX
		List< GetMotionsData> motionsDataList2 = new List<GetMotionsData> ();
		List<GetPoseData> poseDataList2 = new List<GetPoseData> ();
		int posei3 = 0;
		foreach (KeyValuePair<int, Module> parts in m_Mobilmo.ActionX) {
			posei3++;
			poseDataList2.Add (new GetPoseData (posei3, parts.Key));
		}
		if (m_Mobilmo.ActionX.Count == 0) {
			poseDataList2.Add (new GetPoseData (0, 0));
		}

		motionsDataList2.Add (new GetMotionsData ("ActionX", poseDataList2));
		//ここからY
		List< GetMotionsData> motionsDataList3 = new List<GetMotionsData> ();
		List<GetPoseData> poseDataList3 = new List<GetPoseData> ();
		int posei4 = 0;
		foreach (KeyValuePair<int, Module> parts in m_Mobilmo.ActionY) {
			posei4++;
			poseDataList3.Add (new GetPoseData (posei4, parts.Key));
		}
		if (m_Mobilmo.ActionY.Count == 0) {
			poseDataList3.Add (new GetPoseData (0, 0));
		}

		motionsDataList3.Add (new GetMotionsData ("ActionY", poseDataList3));
		//ここからAll
		List< GetMotionsData> motionsDataList4 = new List<GetMotionsData> ();
		List<GetPoseData> poseDataList4 = new List<GetPoseData> ();
		int posei5 = 0;
		foreach (KeyValuePair<int, Module> parts in m_Mobilmo.moduleList) {
			posei5++;
			poseDataList4.Add (new GetPoseData (posei5, parts.Key));
		}
		if (m_Mobilmo.moduleList.Count == 0) {
			poseDataList4.Add (new GetPoseData (0, 0));
		}

		motionsDataList4.Add (new GetMotionsData ("AllAction", poseDataList4));

		List<GetItemsData> getItemsDataList = new List<GetItemsData>();
		getItemsDataList.Add (new GetItemsData (1, motionsDataList));
		getItemsDataList.Add (new GetItemsData (2, motionsDataList1));
		getItemsDataList.Add (new GetItemsData (3, motionsDataList2));
		getItemsDataList.Add (new GetItemsData (4, motionsDataList3));
		getItemsDataList.Add (new GetItemsData (5, motionsDataList4));

		// The wrapper reads m_MobId while it is being constructed, which is why the id is assigned
		// at the top of this method; the JSON holds items and mobilityId.
		motionNewJson = JsonUtility.ToJson (new Serialization<GetItemsData> (getItemsDataList));
	}

	public void SendMotionsNewRequest() {
		// Rebuilds motionNewJson first, so the posted body reflects the current action
		// dictionaries; the reply goes to OnMotionsNewRequestFinished.
		MotionNewRequest ();
		
		HTTPRequest request = new HTTPRequest (
			                      new System.Uri (string.Format (WWWConst.getWWWApi (WWWConst.WWWLIST.API_POST_MOTION_NEW_DATA) )),
			                      HTTPMethods.Post, OnMotionsNewRequestFinished);
		request.RawData = System.Text.Encoding.UTF8.GetBytes(motionNewJson);
		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer (request);
	}

	void OnMotionsNewRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		// Status codes below 400 count as success; BestHTTP states other than Finished and Error
		// fall through with no action.
		switch (request.State) {
		//The request finished without any problem.
		case HTTPRequestStates .Finished:
			if (response.StatusCode < 400) {
				Debug.LogError ("成功" + response.DataAsText);

				// In the WORLD scene the reply ends here, so the my-mobility list is refreshed
				// only from other scenes.
				if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD ) {
					return;
				}
				// send MyPage
				OnGetMotionsNewSuccess (response.DataAsText);

			} else { 
				Debug.LogError ("失敗" + response.DataAsText);
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			}
			break;
		case HTTPRequestStates .Error:
			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog ();
			break;
		}
	}

	public void OnGetMotionsNewSuccess(string response) {
		SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMyMobilityResponse ();
	}


	/// <summary>
	/// Appends the mobility id directly to the motion API base URL and routes the reply to
	/// OnGetMotionRequestFinished.
	/// </summary>
	public void GetMotionResponse(string mobilityId) {
		HTTPRequest request = new HTTPRequest (
			                      new System.Uri (string.Format(WWWConst.getWWWApi (WWWConst.WWWLIST.API_GET_MOTION_DATA) + "{0}", mobilityId)),
			                      HTTPMethods.Get, OnGetMotionRequestFinished);
		SingletonMonoBehaviour<APIManager> .Instance.SendHeaerApiToServer (request);
	}

	void OnGetMotionRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		switch(request.State)
		{
			//The request finished without any problem.
			case HTTPRequestStates.Finished:
			// Only a status below 400 reaches the parser; other codes just hide the loading
			// indicator.
			if (response.StatusCode < 400) {
				OnGetMotionResponseSuccess (response.DataAsText);
			} else {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			}
			break;
		case HTTPRequestStates.Error:
			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog ();
			break;
		}
	}

	public void OnGetMotionResponseSuccess(string response) {

		OnGetMotionSuccess (response);

	}

	/// <summary>
	/// Parses the MiniJSON reply through GetMotionBase, then turns each motion data entry into one
	/// AnimationCurve keyed by its pose path, in the dictionary that matches that motion's
	/// position.
	/// </summary>
	public void OnGetMotionSuccess (string json) {
		int a = 0;
		var dict = Json.Deserialize(json) as Dictionary<string,object>;
		GetMotionBase wrapper = new GetMotionBase();
		wrapper.DeSerialize (dict);
		m_pCurveDic1.Clear ();
		m_pCurveDic2.Clear ();
		m_pCurveDic3.Clear ();
		m_pCurveDic4.Clear ();
		// i becomes the 1-based position of each motion; with six motions it runs 1 to 6, and
		// motions 5 and 6 are dropped because only positions 1 to 4 match a dictionary.
		int i = 0;
		foreach (GetMotionModel motion in wrapper.motionList) {
			if (i >= wrapper.motionList.Count) {
				i = 0;
			}
			i++;

				foreach (GetMotionDataModel data in motion.motionDataList){

				ks = new Keyframe [data.motionData_poseData.Count];
				// a walks from 1 to Count across the poses, so ks[a-1] fills in order; with three
				// poses the keys land in ks[0], ks[1] and ks[2].
				a = 0;
					foreach (GetPoseDataModel value in data.motionData_poseData) {

					if (a == data.motionData_poseData.Count) {
						a = 0;
					}

					a++;
					if (a <= data.motionData_poseData.Count) {
						ks [a - 1] = new Keyframe (
							value.motionData_poseData_poseKeyTime,
							value.motionData_poseData_poseKeyValue
						);
					}
					// The curve is rebuilt after each key, so the last build is the one kept, and
					// it holds every key of this entry.
					curve = new AnimationCurve (ks);

				}

				// Dictionary.Add throws if a pose path repeats within one motion.
				if (i == 1) {
					m_pCurveDic1.Add (data.motionData_pose_Path, curve);
				}
				if (i == 2) {
					m_pCurveDic2.Add (data.motionData_pose_Path, curve);
				}
				if (i == 3) {
					m_pCurveDic3.Add (data.motionData_pose_Path, curve);
				}
				if (i == 4) {
					m_pCurveDic4.Add (data.motionData_pose_Path, curve);
				}

			}
		}
		// Stores the Animation on the player's mobility object, creates four empty clip slots, and
		// sets the flags that let clips be built and played.
		anim = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.mobilityObject.GetComponent<Animation> ();
		animClip = new AnimationClip [4];
		ischangeClip = true;
		isPlaying = true;
	}

	/// <summary>
	/// Builds one legacy clip per non-empty curve dictionary, named AnimClip, AnimClip1, AnimClip2
	/// and AnimClip3, and adds each to coreAnim. Each block also sets coreAnim.clip, so the default
	/// clip ends up as the last non-empty dictionary's; if only the first and third are filled, it
	/// is AnimClip2.
	/// </summary>
	public void mobilityAddClip(Animation coreAnim) {
		motionNum++;
		if (m_pCurveDic1.Count > 0) {
			animClip [0] = new AnimationClip ();
			animClip [0].legacy = true;
			foreach (KeyValuePair<string, AnimationCurve> dictionaryValue in m_pCurveDic1) {
				// Keys are split on '_' and only the first two pieces are used, so a pose path
				// must not itself contain '_'. For example, "Arm_localRotation.x" gives path "Arm"
				// and property "localRotation.x", which contains "local" and so targets Transform;
				// any other property targets the Parts component.
				path = dictionaryValue.Key.Split ('_') [0];
				property = dictionaryValue.Key.Split ('_') [1];
				Type type = (property.IndexOf ("local") == -1) ? typeof(Parts) : typeof(Transform);
				animClip [0].SetCurve (path, type, property, dictionaryValue.Value);
			}
			animClip [0].name = "AnimClip";
			coreAnim.AddClip (animClip [0], animClip [0].name);

			if (coreAnim.gameObject.transform.GetComponent<Parts> ().nearmobObjectName != string.Empty) {
			}

			coreAnim.GetComponent<Animation> ().clip = animClip [0];
		}
		if (m_pCurveDic2.Count > 0) {
			animClip[1] = new AnimationClip ();
			animClip [1].legacy = true;
			foreach (KeyValuePair<string, AnimationCurve> dictionaryValue in m_pCurveDic2) {
				path = dictionaryValue.Key.Split ('_') [0];
				property = dictionaryValue.Key.Split ('_') [1];
				Type type = (property.IndexOf ("local") == -1) ? typeof(Parts) : typeof(Transform);
				animClip [1].SetCurve (path, type, property, dictionaryValue.Value);
			}
			animClip [1].name = "AnimClip1";
			coreAnim.AddClip (animClip [1], animClip [1].name);

			if (coreAnim.gameObject.transform.GetComponent<Parts> ().nearmobObjectName != string.Empty) {
			}
			coreAnim.clip = animClip [1];
		}
		if (m_pCurveDic3.Count > 0) {
			animClip[2] = new AnimationClip ();
			animClip [2].legacy = true;
			foreach (KeyValuePair<string, AnimationCurve> dictionaryValue in m_pCurveDic3) {
				path = dictionaryValue.Key.Split ('_') [0];
				property = dictionaryValue.Key.Split ('_') [1];
				Type type = (property.IndexOf ("local") == -1) ? typeof(Parts) : typeof(Transform);
				animClip [2].SetCurve (path, type, property, dictionaryValue.Value);
			}
			animClip [2].name = "AnimClip2";

			coreAnim.AddClip (animClip [2], animClip[2].name);

			if (coreAnim.gameObject.transform.GetComponent<Parts> ().nearmobObjectName != string.Empty) {
			}
			coreAnim.clip = animClip [2];
		}
		if (m_pCurveDic4.Count > 0) {
			animClip[3] = new AnimationClip ();
			animClip [3].legacy = true;
			foreach (KeyValuePair<string, AnimationCurve> dictionaryValue in m_pCurveDic4) {
				path = dictionaryValue.Key.Split ('_') [0];
				property = dictionaryValue.Key.Split ('_') [1];
				Type type = (property.IndexOf ("local") == -1) ? typeof(Parts) : typeof(Transform);
				animClip [3].SetCurve (path, type, property, dictionaryValue.Value);
			}

			animClip [3].name = "AnimClip3";

			coreAnim.AddClip (animClip [3], animClip [3].name);

			if (coreAnim.gameObject.transform.GetComponent<Parts> ().nearmobObjectName != string.Empty) {
			}
			coreAnim.clip = animClip [3];
		}
		ischangeClip = true;
	}

	/// <summary>
	/// Plays one of the clips built by mobilityAddClip, then blocks further changes for
	/// actionChangeTimer seconds. motionNum 1 to 3 picks AnimClip1 to AnimClip3, which come from
	/// the second to fourth dictionaries; 0 or anything above 3 falls back to AnimClip, so 5 plays
	/// the first dictionary's clip.
	/// </summary>
	IEnumerator changeMotion(int motionNum, float actionChangeTimer,Animation coreAnim, bool ischange) {
		AnimationClip clip = new AnimationClip ();
		string clipName = string.Empty;
		//motionNum = 0 = pCuveDic1；1=pCurveDic ２；2=pCurveDic3
		if (ischange == true) {
			// ischange is a local copy; ischangeClip mirrors it so other code sees a change in
			// progress until the wait ends.
			ischange = false;
			ischangeClip = ischange;
			if (motionNum == 0 || motionNum > 3) {
				clip = coreAnim.GetClip ("AnimClip");
			} else {
				clip = coreAnim.GetClip("AnimClip" + motionNum.ToString());
			}
			clipName = clip.name;
			coreAnim.Play (clipName);
		}
		// The flag is restored after the wait whether or not a clip was played.
		yield return new WaitForSeconds (actionChangeTimer);
		ischange = true;
		ischangeClip = ischange;
	}
	//WorldActionSetting用
	public void MotionNewRequestInWorldActionSetting() {

		// m_MobId and m_recMobilmo are taken from recordedChildPartsObj only in the WORLD scene;
		// otherwise values from an earlier call are used. The body below mirrors MotionNewRequest
		// with the InWorldActionSetting classes.
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD) {
			Debug.LogError(SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj.GetComponent<Mobilmo> ().mobilmoId);
			m_MobId = SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj.GetComponent<Mobilmo> ().mobilmoId;
			m_recMobilmo = SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj.GetComponent<Mobilmo> ();
		}

		//ここからA
		List<GetMotionsDataInWorldActionSetting> motionsDataList = new List<GetMotionsDataInWorldActionSetting> ();
		List<GetPoseDataInWorldActionSetting> poseDataList = new List<GetPoseDataInWorldActionSetting> ();
		int posei1 = 0;
		foreach (KeyValuePair<int, Module> parts in m_recMobilmo.ActionA) {
			posei1++;
			poseDataList.Add (new GetPoseDataInWorldActionSetting (posei1, parts.Key));
		}
		if (m_recMobilmo.ActionA.Count == 0) {
			poseDataList.Add (new GetPoseDataInWorldActionSetting (0, 0));
		}

		motionsDataList.Add (new GetMotionsDataInWorldActionSetting ("ActionA", poseDataList));
		//ここからB
		List< GetMotionsDataInWorldActionSetting> motionsDataList1 = new List<GetMotionsDataInWorldActionSetting> ();
		List<GetPoseDataInWorldActionSetting> poseDataList1 = new List<GetPoseDataInWorldActionSetting> ();
		int posei2 = 0;
		foreach (KeyValuePair<int, Module> parts in m_recMobilmo.ActionB) {
			posei2++;
			poseDataList1.Add (new GetPoseDataInWorldActionSetting (posei2, parts.Key));
		}
		if (m_recMobilmo.ActionB.Count == 0) {
			poseDataList1.Add (new GetPoseDataInWorldActionSetting (0, 0));
		}

		motionsDataList1.Add (new GetMotionsDataInWorldActionSetting ("ActionB", poseDataList1));
		//ここからX
		List< GetMotionsDataInWorldActionSetting> motionsDataList2 = new List<GetMotionsDataInWorldActionSetting> ();
		List<GetPoseDataInWorldActionSetting> poseDataList2 = new List<GetPoseDataInWorldActionSetting> ();
		int posei3 = 0;
		foreach (KeyValuePair<int, Module> parts in m_recMobilmo.ActionX) {
			posei3++;
			poseDataList2.Add (new GetPoseDataInWorldActionSetting(posei3, parts.Key));
		}
		if (m_recMobilmo.ActionX.Count == 0) {
			poseDataList2.Add (new GetPoseDataInWorldActionSetting (0, 0));
		}

		motionsDataList2.Add (new GetMotionsDataInWorldActionSetting ("ActionX", poseDataList2));
		//ここからY
		List< GetMotionsDataInWorldActionSetting> motionsDataList3 = new List<GetMotionsDataInWorldActionSetting> ();
		List<GetPoseDataInWorldActionSetting> poseDataList3 = new List<GetPoseDataInWorldActionSetting> ();
		int posei4 = 0;
		foreach (KeyValuePair<int, Module> parts in m_recMobilmo.ActionY) {
			posei4++;
			poseDataList3.Add (new GetPoseDataInWorldActionSetting (posei4, parts.Key));
		}
		if (m_recMobilmo.ActionY.Count == 0) {
			poseDataList3.Add (new GetPoseDataInWorldActionSetting (0, 0));
		}

		motionsDataList3.Add (new GetMotionsDataInWorldActionSetting ("ActionY", poseDataList3));
		//ここからAll
		List< GetMotionsDataInWorldActionSetting> motionsDataList4 = new List<GetMotionsDataInWorldActionSetting> ();
		List<GetPoseDataInWorldActionSetting> poseDataList4 = new List<GetPoseDataInWorldActionSetting> ();
		int posei5 = 0;
		foreach (KeyValuePair<int, Module> parts in m_recMobilmo.moduleList) {
			posei5++;
			poseDataList4.Add (new GetPoseDataInWorldActionSetting (posei5, parts.Key));
		}
		if (m_recMobilmo.moduleList.Count == 0) {
			poseDataList4.Add (new GetPoseDataInWorldActionSetting (0, 0));
		}

		motionsDataList4.Add (new GetMotionsDataInWorldActionSetting ("AllAction", poseDataList4));

		List<GetItemsDataInWorldActionSetting> getItemsDataList = new List<GetItemsDataInWorldActionSetting>();
		getItemsDataList.Add (new GetItemsDataInWorldActionSetting (1, motionsDataList));
		getItemsDataList.Add (new GetItemsDataInWorldActionSetting (2, motionsDataList1));
		getItemsDataList.Add (new GetItemsDataInWorldActionSetting (3, motionsDataList2));
		getItemsDataList.Add (new GetItemsDataInWorldActionSetting (4, motionsDataList3));
		getItemsDataList.Add (new GetItemsDataInWorldActionSetting (5, motionsDataList4));

		// Same JSON shape as MotionNewRequest produces: items plus the mobilityId read at
		// construction.
		motionNewJson = JsonUtility.ToJson (new SerializationInWorldActionSetting<GetItemsDataInWorldActionSetting> (getItemsDataList));
	}

	//WorldActionSetting用
	public void SendMotionsNewRequestInWorldActionSetting() {
		// Must run before the post so that motionNewJson holds this recorded mobilmo's actions.
		MotionNewRequestInWorldActionSetting ();

		HTTPRequest request = new HTTPRequest (
			                      new System.Uri (string.Format (WWWConst.getWWWApi (WWWConst.WWWLIST.API_POST_MOTION_NEW_DATA) )),
			                      HTTPMethods.Post, OnMotionsNewRequestFinishedInWorldActionSetting);
		request.RawData = System.Text.Encoding.UTF8.GetBytes(motionNewJson);
		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer (request);
	}
	//WorldActionSetting用
	void OnMotionsNewRequestFinishedInWorldActionSetting(HTTPRequest request, HTTPResponse response)
	{
		// A reply below 400 calls BreakModuleInActionSetting in any scene, unlike the plain upload
		// handler, which skips WORLD.
		switch (request.State) {
		//The request finished without any problem.
		case HTTPRequestStates .Finished:
			if (response.StatusCode < 400) {
				Debug.LogError ("成功" + response.DataAsText);

				SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.BreakModuleInActionSetting ();

			} else { 
				Debug.LogError ("失敗" + response.DataAsText);
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			}
			break;
		case HTTPRequestStates .Error:
			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog ();
			break;
		}
	}

	/// <summary>
	/// Top-level JSON wrapper; its mobilityId initializer reads the MotionManager singleton's
	/// m_MobId when an instance is created, so the id must be set first.
	/// </summary>
	[Serializable]
	public class Serialization<T> {
		[SerializeField]
		List<T> items;
		[SerializeField]
		int mobilityId = SingletonMonoBehaviour<MotionManager>.Instance.m_MobId;

		public Serialization(List<T> target) {
			items = target;
		}

		public List<T> ToList() {
			return items;
		}
	}

	[Serializable]
	public class GetItemsData {
		[SerializeField]
		List<GetMotionsData> motionData;

		/// <summary>
		/// The serialized item carries only motionData; groups are told apart by their order and
		/// posePath.
		/// </summary>
		public GetItemsData(int id, List<GetMotionsData> motionData) {
			this.motionData = motionData;
		}
	}

	[Serializable]
	public class GetMotionsData {
		[SerializeField]
		List<GetPoseData> poseData;
		/// <summary>
		/// The constructor always replaces this default with the group name, such as ActionA.
		/// </summary>
		[SerializeField]
		string posePath = "string";

		public GetMotionsData(string path, List<GetPoseData> poseData) {
			posePath = path;
			this.poseData = poseData;
		}
	}

	[Serializable]
	public class GetPoseData {
		/// <summary>
		/// Serialized as key time and key value; the request builders put the pose ordinal and the
		/// module key here.
		/// </summary>
		[SerializeField]
		float poseKeyTime;
		[SerializeField]
		float poseKeyValue;

		public GetPoseData(float keyTimer, float keyValue) {
			poseKeyTime = keyTimer;
			poseKeyValue = keyValue;
		}
	}

	/// <summary>
	/// Same shape as Serialization&lt;T&gt;, used by the world action setting request and reading
	/// the same shared m_MobId.
	/// </summary>
	[Serializable]
	public class SerializationInWorldActionSetting<T> {
		[SerializeField]
		List<T> items;
		[SerializeField]
		int mobilityId = SingletonMonoBehaviour<MotionManager>.Instance.m_MobId;

		public SerializationInWorldActionSetting(List<T> target) {
			items = target;
		}

		public List<T> ToList() {
			return items;
		}
	}

	[Serializable]
	public class GetItemsDataInWorldActionSetting {
		[SerializeField]
		List<GetMotionsDataInWorldActionSetting> motionData;

		public GetItemsDataInWorldActionSetting(int id, List<GetMotionsDataInWorldActionSetting> motionData) {
			this.motionData = motionData;
		}
	}

	[Serializable]
	public class GetMotionsDataInWorldActionSetting {
		[SerializeField]
		List<GetPoseDataInWorldActionSetting> poseData;
		[SerializeField]
		string posePath = "string";

		public GetMotionsDataInWorldActionSetting(string path, List<GetPoseDataInWorldActionSetting> poseData) {
			posePath = path;
			this.poseData = poseData;
		}
	}

	[Serializable]
	public class GetPoseDataInWorldActionSetting {
		[SerializeField]
		float poseKeyTime;
		[SerializeField]
		float poseKeyValue;

		public GetPoseDataInWorldActionSetting(float keyTimer, float keyValue) {
			poseKeyTime = keyTimer;
			poseKeyValue = keyValue;
		}
	}
}
