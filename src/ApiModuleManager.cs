/*
 * Sends module create, delete and fetch requests to the server with BestHTTP and applies each
 * response to the other singleton managers. Creating a module runs as a chain: ModuleNewRequest
 * flattens newModuleChildPartsDic into JSON, SendModuleNewRequest posts it, the callback stores
 * the returned id in moduleId and asks ApiModuleMotionManager to post the motions, and that
 * callback calls GetModuleResponse to fetch and rebuild the saved module. Fetched module JSON is
 * cached in PlayerPrefs under the module id string, and GetMyModuleResponse reads that cache
 * before asking the server for the modules it lacks. Each callback clears the loading indicator on
 * an HTTP status of 400 or more and shows the network error dialog when the request state is
 * Error.
 */
using UnityEngine;
using BestHTTP;
using System;
using System.Text;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Other managers reach this through SingletonMonoBehaviour&lt;ApiModuleManager&gt;.Instance, and
/// its public fields carry state from a request to its callback.
/// </summary>
public class ApiModuleManager : SingletonMonoBehaviour<ApiModuleManager>
{
	/// <summary>
	/// Last body built by ModuleNewRequest. It is only reassigned when the parts list is non-empty,
	/// so an empty build leaves the previous body in place, though SendModuleNewRequest then sends
	/// nothing.
	/// </summary>
	[HideInInspector]
	public string moduleNewJson;
	
	/// <summary>
	/// Body of the most recent delete request, holding only the module id.
	/// </summary>
	[HideInInspector]
	public string moduleDelJson;

    /// <summary>
    /// Raw JSON text of the last successful fetch through GetModuleResponse or
    /// GetRecreateModuleResponse.
    /// </summary>
    [HideInInspector]
    public string getModuleJson;

    /// <summary>
    /// Id the server returned for the last created module. ModuleMotionSerialization and the
    /// motion-create callback both read it, so it must be set before SendMotionsNewRequest runs.
    /// </summary>
    [SerializeField]
    public int moduleId = 0;

    /// <summary>
    /// Scratch list rebuilt from newModuleChildPartsDic on each ModuleNewRequest and cleared after
    /// a successful create.
    /// </summary>
    [HideInInspector]
    public List<GetModuleChildPartsList> newModuleChildPartslist = new List<GetModuleChildPartsList>();

    /// <summary>
    /// Child parts of the module being built. Only the values are sent; the string keys never reach
    /// the server. Cleared after a successful create.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, GetModuleChildPartsList> newModuleChildPartsDic = new Dictionary<string, GetModuleChildPartsList>();

    /// <summary>
    /// Ids from the items entry of the my-module response, replaced on each successful fetch.
    /// </summary>
    public List<object> myModuleIdList = new List<object>();

    [HideInInspector]
    public List<GetModuleChildPartsList> _values = new List<GetModuleChildPartsList>();

	/**
	 * データのやり取りを行うJsonを生成する
	 * @param
	 */
	public void ModuleNewRequest(){

        // Rebuilt from scratch each call so that entries removed from the dictionary do not linger
        // from an earlier build.
        newModuleChildPartslist.Clear();
        foreach (KeyValuePair<string, GetModuleChildPartsList> dic in newModuleChildPartsDic)
        {
            newModuleChildPartslist.Add(dic.Value);
        }

        // With no parts, no JSON is produced. The Serialization constructor reads the core object,
        // color, user and copied mobility id from other managers at this moment, so
        // CreateManager.m_Core must still exist here.
        if (newModuleChildPartslist.Count != 0)
        {
            moduleNewJson = JsonUtility.ToJson(new Serialization<GetModuleChildPartsList>(newModuleChildPartslist));

            Debug.LogError(moduleNewJson);
        }
	}


    /**
	 * Jsonに乗っかったModule新規作成Requestを発行
	 * @param
	 */
    public void SendModuleNewRequest()
    {
        // ModuleNewRequest must run first: it fills the list that decides whether anything is sent
        // and produces moduleNewJson, which becomes the body.
        ModuleNewRequest();
        // Nothing to save, so only the loading indicator is cleared and no request goes out.
        if (newModuleChildPartslist.Count == 0)
        {
            SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
            return;
        }
        // The Format call fills any placeholder in the configured URL with an empty string; the
        // parts JSON travels as the raw UTF-8 POST body.
        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_MODULE_NEW_DATA), "")), HTTPMethods.Post, OnModuleRequestFinished);
        request.RawData = Encoding.UTF8.GetBytes(moduleNewJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

	/**
	 * Module新規作成Jsonのリクエスト戻り値分岐
	 * @param
	 */
	void OnModuleRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		// Request states not listed below fall through the switch and do nothing.
		switch (request.State)
		{
        case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    // The order of these steps matters. The color id is reset only after the JSON
                    // that read it was built, moduleId is stored before the motion post whose body
                    // reads it, and m_Core is destroyed last, after the module JSON has read its
                    // scale.
                    SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId = 0;
                    Debug.LogError("成功" + response.DataAsText);                   
                    SingletonMonoBehaviour<CreateManager>.Instance.ResetPartsConfigs();
                   
                    // ModuleNewModel.DeSerialize expects the response text to parse as a JSON
                    // object.
                    var deserialized = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
                    ModuleNewModel model = new ModuleNewModel();

                    //モジュールID取得
                    model.DeSerialize(deserialized);

                    //モジュールIDはモーションのリクエストでも使う
                    moduleId = model._module_new_id;

                    //モーションの情報もサーバーに飛ばす
                    SingletonMonoBehaviour<ApiModuleMotionManager>.Instance.SendMotionsNewRequest();
                    
                    // Clears the finished design: the core object, the collected parts, the
                    // selection and, if one exists, the grid object. By this point
                    // SendMotionsNewRequest has already serialized the motions and called Destroy
                    // on CreateManager.m_Module.
                    Destroy(SingletonMonoBehaviour<CreateManager>.Instance.m_Core);
                    newModuleChildPartsDic.Clear();
                    newModuleChildPartslist.Clear();
                    SingletonMonoBehaviour<CreateManager>.Instance.SelectPartsReset();
                    if (SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj != null)
                    {
                        Destroy(SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj);
                    }
                }
                else
                {
                    // A status of 400 or more leaves the editor state as it was and only stops the
                    // loading indicator.
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                return;
			// A transport failure shows the network error dialog; this branch does not call
			// SetLoading itself.
			case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                return;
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
	
	/**
	 * Jsonに乗っかったModule削除Requestを発行
	 * @param
	 */
	public void SendModuleDelRequest( int moduleId){
		
        // The parameter shadows the moduleId field, so the field keeps the last created id. The id
        // goes both into the JSON body and onto the end of the URL.
        moduleDelJson = JsonUtility.ToJson(new GetModuleDelJson(moduleId));
                
		HTTPRequest request = new HTTPRequest(new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_MODULE_DEL_DATA) + string.Format("{0}", moduleId)), HTTPMethods.Post, OnModuleDelRequestFinished);
		request.RawData = Encoding.UTF8.GetBytes(moduleDelJson);
		// Sent through SendMobilioDelApiHearToServer rather than the SendHeaerApiToServer used by
		// the other requests here.
		SingletonMonoBehaviour<APIManager>.Instance.SendMobilioDelApiHearToServer(request);
    }
	
	/**
	 * Module削除Jsonのリクエスト戻り値分岐
	 * @param
	 */
	void OnModuleDelRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		switch (request.State)
		{
        case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);
                    // Cleanup works from ModuleManager.selectModuleId, not from the id passed to
                    // SendModuleDelRequest, so the selection must still name the deleted module
                    // when the response arrives.
                    SingletonMonoBehaviour<ModuleManager>.Instance.DeleteAllActionPartsInActionPartsPanel();
                    // Drops the module JSON cached under the id string.
                    PlayerPrefs.DeleteKey(SingletonMonoBehaviour<ModuleManager>.Instance.selectModuleId.ToString());
                    
                    // The loop finds the dictionary key equal to the selected id's string, and the
                    // entry is removed after the loop rather than inside it, because changing a
                    // Dictionary while enumerating it throws.
                    var delDicKey = string.Empty;
                    foreach (var module_dic in SingletonMonoBehaviour<ModuleManager>.Instance.moduleDic)
                    {
                        if (module_dic.Key == SingletonMonoBehaviour<ModuleManager>.Instance.selectModuleId.ToString())
                        {
                            delDicKey = module_dic.Key;
                        }
                    }
                    SingletonMonoBehaviour<ModuleManager>.Instance.moduleDic.Remove(delDicKey);
                    // Reset only after the PlayerPrefs key and the dictionary entry were removed
                    // using the old value.
                    SingletonMonoBehaviour<ModuleManager>.Instance.selectModuleId = 0;
                    
                    // The UI then returns to the action parts panel with the list menu button
                    // hidden.
                    SingletonMonoBehaviour<MyPageManager>.Instance.openActionPartsPanel();
                    SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.ACTIONPARTSPANEL);
                    SingletonMonoBehaviour<ModuleManager>.Instance.HideActionPartsListMenuButton();
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                return;
			case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                return;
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

    /**
	 * Module を取得するAPIRequest生成
	 * @return
	 */
    public void GetModuleResponse(string moduleId)
    {
        // The id is appended directly to the API URL, and the callback does the caching and
        // rebuild. It is called for each uncached id from OnMyModuleRequestFinished and after the
        // motion post succeeds.
        HTTPRequest request = new HTTPRequest(new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MODULE_DATA) 
            + string.Format("{0}", moduleId)), HTTPMethods.Get, OnGetModuleRequestFinished);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /**
	 * Module を取得するAPIrResponse取得
	 * @return
	 */
    void OnGetModuleRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);
                    // The raw text is kept before parsing, so getModuleJson holds it even when the
                    // id check below returns early.
                    getModuleJson = response.DataAsText;

                    var deserialized = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
                    GetModuleModel model = new GetModuleModel();
                    model.DeSerialize(deserialized);
                    // A module id of 0 ends handling here, with no caching, rebuild or scene
                    // change.
                    if (model.module_Id == 0)
                    {
                        return;
                    }
                    
                    // Only the first copy is cached; a later response for an id already stored
                    // does not overwrite PlayerPrefs.
                    if (!PlayerPrefs.HasKey(model.module_Id.ToString()))
                    {
                        PlayerPrefs.SetString(model.module_Id.ToString(), response.DataAsText);
                    }
                    

                    // Started after the PlayerPrefs write above, and run on this component rather
                    // than on ModuleManager.
                    StartCoroutine(SingletonMonoBehaviour<ModuleManager>.Instance.reCreateModule(model.module_Id.ToString()));

        			// メニューを開いている状態では更新が入らないので、
        			// タイトル画面へ戻らせてから更新する
        			if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION) {
                        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MYPAGE);
                        SingletonMonoBehaviour<MyPageManager>.Instance.pressCreateBackButton(2);
        			}
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                return;
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                return;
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
    /// <summary>
    /// Top-level body of the module create request. The field initializers run when the object is
    /// constructed, so it captures whatever the managers hold at that moment; a null m_Core or an
    /// empty corePartsName array throws during construction.
    /// </summary>
    [System.Serializable]
    public class Serialization<T>
    {
        [SerializeField]
        int corePartsId;

        [SerializeField]
        string moduleParentPartsChildName;

        [SerializeField]
        float moduleRotationX;

        [SerializeField]
        float moduleRotationY;

        [SerializeField]
        float moduleRotationZ;

        /// <summary>
        /// The only field the constructor sets; it holds the same list instance that
        /// ModuleNewRequest built.
        /// </summary>
        [SerializeField]
        List<T> childPartsList;

        [SerializeField]
        int parentId = SingletonMonoBehaviour<RecordingManager>.Instance.copyedMobilityId;

        [SerializeField]
        int corePartsColor = SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId;

        [SerializeField]
        float corePartsScaleX = SingletonMonoBehaviour<CreateManager>.Instance.m_Core.transform.localScale.x;

        [SerializeField]
        float corePartsScaleY = SingletonMonoBehaviour<CreateManager>.Instance.m_Core.transform.localScale.y;

        [SerializeField]
        float corePartsScaleZ = SingletonMonoBehaviour<CreateManager>.Instance.m_Core.transform.localScale.z;

        [SerializeField]
        string corePartsName = SingletonMonoBehaviour<CreateManager>.Instance.corePartsName[0];

        [SerializeField]
        int createdUserId = SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId;

        public Serialization(List<T> target)
        {
            childPartsList = target;
        }

        public List<T> ToList() { return childPartsList; }
    }
	
    /*
	 * [用途]モジュールを保存する時のPost
	 */

    [System.Serializable]
    public class GetModuleChildPartsList
	{
        /// <summary>
        /// One child part and how it attaches to its parent: joint numbers on both sides,
        /// positions, rotations, scale and the Leap values. JsonUtility writes these public fields
        /// under their own names, so renaming one changes the JSON the server receives.
        /// </summary>
        [SerializeField]
        public int parentPartsJointNo;

        [SerializeField]
        public int childPartsJointNo;
        
        /// <summary>
        /// childObjPosition and childPartsPosition are separate triples. The constructor takes them
        /// in that order, right after parentPartsId.
        /// </summary>
        [SerializeField]
        public float childObjPositionX;
        
        [SerializeField]
        public float childObjPositionY;
        
        [SerializeField]
        public float childObjPositionZ;

        [SerializeField]
        public int childPartsId;

        [SerializeField]
        public string childPartsName;

        [SerializeField]
        public int childPartsColor;

        [SerializeField]
        public string parentPartsName;

        [SerializeField]
        public int parentPartsId;

        [SerializeField]
        public float childPartsPositionX;
        
        [SerializeField]
        public float childPartsPositionY;
        
        [SerializeField]
        public float childPartsPositionZ;
        
        [SerializeField]
        public float childPartsRotationX;
        
        [SerializeField]
        public float childPartsRotationY;
        
        [SerializeField]
        public float childPartsRotationZ;

        [SerializeField]
        public float childPartsScaleX;
        
        [SerializeField]
        public float childPartsScaleY;
        
        [SerializeField]
        public float childPartsScaleZ;
        
        [SerializeField]
        public float childLeapRotationX;

        [SerializeField]
        public float childLeapRotationY;

        [SerializeField]
        public float childLeapRotationZ;

        [SerializeField]
        public int LeapFixed;


		/// <summary>
		/// Argument order differs from field order: the child joint number comes before the child
		/// id, and parentPartsJointNo sits between parentPartsName and parentPartsId. Positional
		/// callers must follow this signature.
		/// </summary>
		public GetModuleChildPartsList(string childPartsName,int childPartsColor, 
                                        int childPartsJointNo
                                        , int childPartsId
                                        ,string parentPartsName
                                        , int parentPartsJointNo
                                        , int parentPartsId
                                        , float childObjPositionX, float childObjPositionY, float childObjPositionZ
                                        , float childPartsPositionX, float childPartsPositionY, float childPartsPositionZ
                                        , float childPartsRotationX,float childPartsRotationY, float childPartsRotationZ
                                        , float childPartsScaleX, float childPartsScaleY, float childPartsScaleZ
                                        , float childLeapRotationX, float childLeapRotationY, float childLeapRotationZ
                                        , int LeapFixed)
		{   
            this.childPartsName = childPartsName;
            this.childPartsColor = childPartsColor;
            this.childPartsJointNo = childPartsJointNo;
            this.childPartsId = childPartsId;
            this.parentPartsName = parentPartsName;
            this.parentPartsId = parentPartsId;
            this.parentPartsJointNo = parentPartsJointNo;
            this.childObjPositionX = childObjPositionX;
			this.childObjPositionY = childObjPositionY;
			this.childObjPositionZ = childObjPositionZ;
			this.childPartsPositionX = childPartsPositionX;
			this.childPartsPositionY = childPartsPositionY; 
			this.childPartsPositionZ = childPartsPositionZ;
			this.childPartsRotationX = childPartsRotationX;
			this.childPartsRotationY = childPartsRotationY;
			this.childPartsRotationZ = childPartsRotationZ;
			this.childPartsScaleX = childPartsScaleX;
			this.childPartsScaleY = childPartsScaleY;
			this.childPartsScaleZ = childPartsScaleZ;
			this.childLeapRotationX = childLeapRotationX;
			this.childLeapRotationY = childLeapRotationY;
			this.childLeapRotationZ = childLeapRotationZ;
			this.LeapFixed = LeapFixed;
		}
	}

    /*
	 * [用途]モジュールの削除
	 */
    public class GetModuleDelJson
    {
        /// <summary>
        /// The only field of the delete body, so the JSON holds just the id.
        /// </summary>
        public int moduleId;
        public GetModuleDelJson(int _moduleId)
        {
            this.moduleId = _moduleId;
        }
    }

    /**
	 * Module を取得するAPIRequest生成
	 * @return
	 */
    public void GetMyModuleResponse()
    {
        // No request is made when OFFLINE is set or when loginedUserId is 0.
        if( SingletonMonoBehaviour<APIManager>.Instance.OFFLINE )
            return;
        if (SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId == 0)
            return;
        // num is 100 and sort is 0. With user 42 the query becomes userId=42&num=100&sort=0, which
        // is appended straight to the API URL.
        int num = 100;
        int sortType = 0;
        int userId = SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId;
        string query = "userId=" + userId + "&num=" + num + "&sort=" + sortType;
        

            HTTPRequest request = new HTTPRequest(new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MYMODULE_DATA) + string.Format("{0}", query)), HTTPMethods.Get, OnMyModuleRequestFinished);
            Debug.LogError(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MYMODULE_DATA) + string.Format("{0}", query)));
            SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
        

    }

    /**
	 * Module を取得するAPIResponse取得
	 * @return
	 */
    void OnMyModuleRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        Debug.LogError("#####"+request.State);
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);
                    var deserialized = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
                    

                    // The items entry is taken as a list of module ids. A response without that
                    // key throws KeyNotFoundException from the indexer.
                    myModuleIdList = deserialized[DefsJsonKey.ItemData.ITEMS_INFO] as List<object>;
                    foreach (var list in myModuleIdList)
                    {
                        // Each id's string form is the PlayerPrefs key. Cached JSON goes straight
                        // into ModuleManager.moduleJsonList, while an id with nothing stored is
                        // fetched by GetModuleResponse, which caches and rebuilds that module
                        // itself.
                        var ss =  PlayerPrefs.GetString(list.ToString());
                        if (ss != string.Empty)
                        {
                            SingletonMonoBehaviour<ModuleManager>.Instance.moduleJsonList.Add(ss);
                        }
                        else
                        {

                            GetModuleResponse(list.ToString());
                        }

                    }
                    // Started right after the loop without waiting for the fetches issued above.
                    // Those modules arrive later through OnGetModuleRequestFinished.
                    StartCoroutine(SingletonMonoBehaviour<ModuleManager>.Instance.beforehandCreateModule());
                }
                else
                {
                    Debug.LogError("#####"+response.DataAsText);
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                return;
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                return;
            // Unlike the create and delete callbacks, aborted and timed-out requests here return
            // without clearing the loading indicator.
            case HTTPRequestStates.Aborted:
                return;
            case HTTPRequestStates.ConnectionTimedOut:
                return;
            case HTTPRequestStates.TimedOut:
                return;
        }
    }

    /**
	 * Module を取得するAPIRequest生成
	 * @return
	 */
    public void GetRecordedModuleResponse(string moduleId)
    {
        // Same endpoint as GetModuleResponse, but the response goes to the recorded-module
        // callback, which neither changes scene nor touches getModuleJson.
        HTTPRequest request = new HTTPRequest(new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MODULE_DATA) 
            + string.Format("{0}", moduleId)), HTTPMethods.Get, OnGetRecordModuleRequestFinished);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /**
	 * Module を取得するAPIResponse取得
	 * @return
	 */
    void OnGetRecordModuleRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    var deserialized = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
                    GetModuleModel model = new GetModuleModel();
                    model.DeSerialize(deserialized);

                    // The response is used only while RecordingManager.isGettingRecordedmodule is
                    // set, and only for an id not yet cached; otherwise it is parsed and dropped.
                    if (SingletonMonoBehaviour<RecordingManager>.Instance.isGettingRecordedmodule)
                    {
                        if (!PlayerPrefs.HasKey(model.module_Id.ToString()))
                        {
                            PlayerPrefs.SetString(model.module_Id.ToString(), response.DataAsText);
                            // Builds from the response text itself rather than from an id lookup,
                            // passing false for both flags.
                            StartCoroutine(SingletonMonoBehaviour<ModuleManager>.Instance.reCreateModuleObjectInTitle(response.DataAsText, false, false));
                        }
                    }
                    
                }
                else
                {
                    Debug.LogError("#####" + response.DataAsText);
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                return;
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                return;
            // As in the my-module callback, these states return without clearing loading.
            case HTTPRequestStates.Aborted:
                return;
            case HTTPRequestStates.ConnectionTimedOut:
                return;
            case HTTPRequestStates.TimedOut:
                return;
        }
    }

    /**
	 * Module を取得するAPIRequest生成
	 * @return
	 */
    public void GetRecreateModuleResponse(string moduleId)
    {
        // A third caller of the same module endpoint; its callback only records the raw JSON.
        HTTPRequest request = new HTTPRequest(new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MODULE_DATA) + string.Format("{0}", moduleId)), HTTPMethods.Get, OnGetRecreateModuleRequestFinished);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /**
	 * Module を取得するAPIResponse取得
	 * @return
	 */
    void OnGetRecreateModuleRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);
                    // Stores the text for later readers. This callback performs no cache write,
                    // rebuild or scene change.
                    getModuleJson = response.DataAsText;

                    var deserialized = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
                    GetModuleModel model = new GetModuleModel();
                    model.DeSerialize(deserialized);
                }
                else
                {
                    Debug.LogError("#####" + response.DataAsText);
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                return;
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                return;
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
}
