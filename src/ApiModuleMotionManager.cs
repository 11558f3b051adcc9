/*
 * Turns the animation curves of the module under construction into keyframe JSON and posts them as
 * that module's motions, and rebuilds a legacy Animation clip when a module is loaded. In the
 * create flow, SendMotionsNewRequest is called after ApiModuleManager has stored the new module
 * id, because the request body captures that id; a successful post then asks ApiModuleManager to
 * fetch the saved module. On load, OnGetModuleMotionSuccess builds curves through MotionManager's
 * shared curve and ks fields, records them in m_pCurveDic1, then runs moduleAddClip on the module
 * object.
 */
using UnityEngine;
using BestHTTP;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class ApiModuleMotionManager : SingletonMonoBehaviour<ApiModuleMotionManager>{

	/// <summary>
	/// Body of the last motion post.
	/// </summary>
	[SerializeField]
	public string moduleMotionNewJson;

    /// <summary>
    /// Copied into actionId whenever a ModuleMotionSerialization is constructed.
    /// </summary>
    [SerializeField]
    public int moduleActionId;

    [HideInInspector]
    public Keyframe[] ks;

    private string path;
    private string property;

    /// <summary>
    /// moduleAddClip writes only element 0, so the array needs at least one slot before a clip is
    /// built.
    /// </summary>
    [HideInInspector]
    public AnimationClip[] moduleAnimClip;
    
    /// <summary>
    /// Set true by moduleAddClip on every run, whether or not a clip was built.
    /// </summary>
    [HideInInspector]
    public bool ischangeClip = false;
    
    /// <summary>
    /// Carried across paths and across calls of OnGetModuleMotionSuccess, and wrapped back to 1
    /// once it reaches a path's pose count.
    /// </summary>
    private int modulePoseDataCount = 0;

    [HideInInspector]
	public Dictionary<string, AnimationCurve> m_pCurveDic1 = new Dictionary<string, AnimationCurve>();

    [HideInInspector]
    public AnimationCurve curve = new AnimationCurve();

	/**
	 * データのやり取りを行うJsonを生成する
	 * @param
	 */
	public void moduleMotionNewRequest(){

		// m_Module must carry a Module component, or this throws before anything is built.
		Dictionary<string, AnimationCurve> animDic = SingletonMonoBehaviour<CreateManager>.Instance.m_Module.GetComponent<Module>().m_AnimCurveDic;
		List<GetModuleMotionsData> moduleMotionsList = new List<GetModuleMotionsData> ();



		foreach (KeyValuePair<string, AnimationCurve> moduleAnim in animDic) {

			List<GetModulePoseData> modulePoseDatalist = new List<GetModulePoseData> ();

			foreach(Keyframe key in moduleAnim.Value.keys){
				// The float passes through decimal, which keeps about seven significant digits, so
				// 1.23456789 comes back as 1.234568. NaN, infinity or a magnitude beyond the
				// decimal range throws OverflowException here.
				GetModulePoseData poseBaseItem = new GetModulePoseData(key.time,decimal.ToSingle((decimal)key.value));
				modulePoseDatalist.Add (poseBaseItem);
			}			
			// One motion entry per curve, with the dictionary key sent as posePath.
			moduleMotionsList.Add (new GetModuleMotionsData (moduleAnim.Key, modulePoseDatalist));
		}

		GetModuleMotionItemData motionBaseItem = new GetModuleMotionItemData (moduleMotionsList);

		// The wrapper reads ApiModuleManager.moduleId and moduleActionId as it is constructed.
		moduleMotionNewJson = JsonUtility.ToJson (new ModuleMotionSerialization<GetModuleMotionItemData> (motionBaseItem)); 

        Debug.LogError(moduleMotionNewJson);
		
		// Destroyed only after its curves have been copied out; Unity removes the object at the
		// end of the frame.
		Destroy (SingletonMonoBehaviour<CreateManager>.Instance.m_Module);
	}
	
	/**
	 * Jsonに乗っかったMotion新規作成Requestを発行
	 * @param
	 */
	public void SendMotionsNewRequest(){
		
		// There is no empty check: a module with no curves still posts a body with an empty motion
		// list.
		moduleMotionNewRequest ();
		HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_MODULE_MOTION_NEW_DATA), "")), HTTPMethods.Post, OnModuleMotionsRequestFinished);
		request.RawData = Encoding.UTF8.GetBytes(moduleMotionNewJson); 
		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
	}

	/**
	 * Motion新規作成Jsonのリクエスト戻り値分岐
	 * @param
	 */
	void OnModuleMotionsRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		switch (request.State)
		{
        case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    // Fetches the module just saved, using the id stored by the module-create
                    // callback.
                    SingletonMonoBehaviour<ApiModuleManager>.Instance.GetModuleResponse(SingletonMonoBehaviour<ApiModuleManager>.Instance.moduleId.ToString());
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                return;
			case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                return;
			// Aborted and timed-out requests return after clearing the loading state.
			case HTTPRequestStates.Aborted:
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
				return;
			case HTTPRequestStates.ConnectionTimedOut:
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
				return;
			case HTTPRequestStates.TimedOut:
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
				return;
		}
	}

	void Start()
	{	
		m_pCurveDic1.Clear ();
	}

    public IEnumerator OnGetModuleMotionSuccess(string json, GameObject moduleObj)
    {
        var deserialized = Json.Deserialize(json) as Dictionary<string, object>;
        GetMotionBase model = new GetMotionBase();
        model.DeSerialize(deserialized);
        foreach(var modelList in model.motionList)
        {
            foreach(var motionDataList in modelList.motionDataList)
            {                               
                // Each path gets a fresh curve and key array on MotionManager, with the array
                // sized to that path's pose count.
                SingletonMonoBehaviour<MotionManager>.Instance.curve = new AnimationCurve();
                SingletonMonoBehaviour<MotionManager>.Instance.ks = new Keyframe[motionDataList.motionData_poseData.Count];
                
                // With 3 poses and a counter of 3, the counter resets and becomes 1; with a
                // counter of 1 it becomes 2. The counter stays between 1 and the pose count, so
                // the check below holds for every pose of a non-empty path; each pose is written
                // to that one ks slot and added to the curve.
                if (modulePoseDataCount >= motionDataList.motionData_poseData.Count)
                {
                    modulePoseDataCount = 0;
                }
                modulePoseDataCount++;

                foreach (var poseData in motionDataList.motionData_poseData)
                {   
                    if (modulePoseDataCount <= motionDataList.motionData_poseData.Count)
                    {
                        SingletonMonoBehaviour<MotionManager>.Instance.ks[modulePoseDataCount - 1] = new Keyframe(poseData.motionData_poseData_poseKeyTime, poseData.motionData_poseData_poseKeyValue);
                        SingletonMonoBehaviour<MotionManager>.Instance.curve.AddKey(SingletonMonoBehaviour<MotionManager>.Instance.ks[modulePoseDataCount - 1]);
                    }
                }
                // m_pCurveDic1 is only cleared in Start, so a path loaded again in one session
                // replaces its earlier curve.
                m_pCurveDic1[motionDataList.motionData_pose_Path] = SingletonMonoBehaviour<MotionManager>.Instance.curve;
            }
            
        }

        // The clip is built from the module object's own m_AnimCurveDic together with its
        // Animation component, and this coroutine waits for that to finish.
        yield return StartCoroutine(moduleAddClip(moduleObj.GetComponent<Animation>(), moduleObj.GetComponent<Module>().m_AnimCurveDic));
    }

    public IEnumerator moduleAddClip(Animation coreAnim, Dictionary<string, AnimationCurve> animDic)
    {
        // An empty dictionary builds no clip but still sets ischangeClip.
        if(animDic.Count > 0)
        {
            moduleAnimClip[0] = new AnimationClip();
            moduleAnimClip[0].legacy = true;
            foreach (KeyValuePair<string, AnimationCurve> anims in animDic)
            {
                // Keys are split at underscores: the first part is the object path and the second
                // the property, and any later parts are ignored. Arm_localRotation.x becomes path
                // Arm with property localRotation.x on Transform. A property without local is set
                // on Parts, and a key with no underscore throws IndexOutOfRangeException.
                path = anims.Key.Split('_')[0];
                property = anims.Key.Split('_')[1];
                
                System.Type type = typeof(Transform);
                if (property.IndexOf("local") == -1)
                {
                    type = typeof(Parts);
                }
                
                moduleAnimClip[0].SetCurve(path, type, property, anims.Value);
            }
            moduleAnimClip[0].name = "AnimClip";
            // The clip is added under the name AnimClip and also made the default clip.
            coreAnim.AddClip(moduleAnimClip[0], moduleAnimClip[0].name);
            coreAnim.GetComponent<Animation>().clip = moduleAnimClip[0];
        }
        ischangeClip = true;
        yield return new WaitForEndOfFrame();
    }

	/*
	 * Module-Motion用
	 */
	[Serializable]
    public class ModuleMotionSerialization<T>
    {
        /// <summary>
        /// JSON body in which item holds the motion data next to the two ids. The id initializers
        /// run at construction, so the module id must already be stored when moduleMotionNewRequest
        /// builds it.
        /// </summary>
        [SerializeField]
        T item;

        [SerializeField]
        int moduleId = SingletonMonoBehaviour<ApiModuleManager>.Instance.moduleId;

        [SerializeField]
        int actionId = SingletonMonoBehaviour<ApiModuleMotionManager>.Instance.moduleActionId;
        
        public ModuleMotionSerialization(T target)
        {
            item = target;
        }
    }

	[System.Serializable]
	public class GetModuleMotionItemData{		
		/// <summary>
		/// Written under the field name motionData.
		/// </summary>
		[SerializeField]
		List<GetModuleMotionsData> motionData;

		public GetModuleMotionItemData(List<GetModuleMotionsData> motionData){
			this.motionData = motionData; 
		}
	}

	[System.Serializable]
	public class GetModuleMotionsData{	
		[SerializeField]
		List<GetModulePoseData> poseData;
		/// <summary>
		/// The default is replaced by the constructor's path argument.
		/// </summary>
		[SerializeField]
		string posePath = "string"; 
		public GetModuleMotionsData(string path, List<GetModulePoseData> poseData){
			posePath = path;
			this.poseData = poseData; 

		}	
	}

	[System.Serializable]
	public class GetModulePoseData{
		[SerializeField]
		public float poseKeyTime;
		[SerializeField]
		public float poseKeyValue;

		public GetModulePoseData(float keyTimer,float keyValue){
			poseKeyTime = keyTimer;
			poseKeyValue = keyValue;
		}
	}
}
