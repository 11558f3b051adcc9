/*
 * Sends a player's vehicle build (a core part plus child parts) to a web API, and handles the
 * replies for creating, deleting, renaming, fetching and awarding prizes to these builds. Each
 * public Send or Get method builds a BestHTTP request, passes it to APIManager, and names a
 * private callback. Each callback switches on the request state and passes the body to a matching
 * success or failure handler. On success these handlers change state on other singleton managers:
 * they queue module copies, clear the build lists, rebuild objects in coroutines and change
 * scenes. The create flow needs an order: newMobilityPartsList is filled by other code, then
 * clickCreatMobilityButton flattens it into newChildPartslist before the JSON is built.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;
using BestHTTP;
using MiniJSON;

/// <summary>
/// A scene singleton that holds the build being edited and the last request bodies, and routes
/// every server reply to the UI and scene managers.
/// </summary>
public class ApiMobilityManager : SingletonMonoBehaviour<ApiMobilityManager>
{
    /// <summary>
    /// Holds the JSON body of the most recent delete request and is overwritten on each
    /// SendMobilityDelRequest call.
    /// </summary>
    private string mobilityDelJson; //Mobility削除用Json
    /// <summary>
    /// Filled by MobilityNewRequest and read right after by SendMobilityNewRequest as the POST
    /// body, so the two calls must stay in that order.
    /// </summary>
    private string mobilityNewJson; //Mobility新規作成用Json
    /// <summary>
    /// Overwritten on each SendMobilityUpdateRequest call before the bytes are copied into the
    /// request.
    /// </summary>
    private string mobilityUpdateJson; //Mobilityアップデート用Json
    /// <summary>
    /// Overwritten on each SendMobilityPrizeRequest call before the bytes are copied into the
    /// request.
    /// </summary>
    private string mobilityPrizeJson; //Mobility賞品用Json

    /// <summary>
    /// Set to the raw response text in OnGetMyMobilitySuccess before that text is parsed, so it
    /// holds the body even when the list turns out to be empty.
    /// </summary>
    public string myMobilityJson; // 現在のログイン中のユーザーのmobilityのデータ

    /// <summary>
    /// Flat list that is serialized as childPartsList. It is filled only from newMobilityPartsList
    /// when the create button is pressed, and cleared in Start and after a successful create.
    /// </summary>
    [HideInInspector]
    public List<GetChildPartsList> newChildPartslist = new List<GetChildPartsList>();

    //create時組み立てたlist
    [HideInInspector]
    public Dictionary<string,GetChildPartsList> newMobilityPartsList = new Dictionary<string, GetChildPartsList>();

    /// <summary>
    /// Hidden in the Inspector and kept alongside the two part collections above.
    /// </summary>
    [HideInInspector]
    public List<GetChildPartsList> _mobilmoValues = new List<GetChildPartsList>();
    /// <summary>
    /// Read by the Serialization field initializer as the name of a new build, so it must be set
    /// before MobilityNewRequest runs.
    /// </summary>
    public string mobilityName = string.Empty;

    /// <summary>
    /// Receives the new build id parsed from the create response in OnGetMobilityNewSuccess.
    /// </summary>
    public int createNewMobilityId;

    /// <summary>
    /// Set together with getUser from the plusAction and plusUser arguments of both fetch methods.
    /// Each call overwrites the previous values.
    /// </summary>
    private bool getAction;
    private bool getUser;
    /// <summary>
    /// Copied into the corePartsColor field when a Serialization object is built. Reset to 0 after
    /// a successful create and when the fetched list is empty.
    /// </summary>
    public int corePartsColorId = 0;

    /// <summary>
    /// Empties both part collections when the component starts, so no parts from a scene load carry
    /// over into the first create request.
    /// </summary>
    private void Start()
    {
        newChildPartslist.Clear();
        newMobilityPartsList.Clear();
    }
    /// <summary>
    /// 作成画面でmobilmo作成を押したときの処理
    /// </summary>
    public void clickCreatMobilityButton()
    {
        // Selection and the pressMyPageCount flag are set before the request goes out. Value 1
        // later makes OnGetMyMobilitySuccess run its return-to-my-page branch.
        SingletonMonoBehaviour<MyPageManager>.Instance.SelectMoblityId = 0;
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.CreateMobilmoEvent);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.MODELING_COMPLETE);
        SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount = 1;

        // Copies the dictionary values in enumeration order and drops the keys. Entries appended
        // here stay until Start or OnGetMobilityNewSuccess clears the list, so the list is not
        // emptied before this loop.
        foreach (KeyValuePair<string, GetChildPartsList> values in newMobilityPartsList)
        {
            newChildPartslist.Add(values.Value);
        }

        // Serializes the flattened list and posts it. The reply arrives later in
        // OnMobilityNewRequestFinished.
        SendMobilityNewRequest();
    }

    /// <summary>
    /// Builds the create body from newChildPartslist. The Serialization constructor pulls the name,
    /// parent id, color, core scale, core name and user id from other singletons.
    /// </summary>
    public void MobilityNewRequest()
    {
        // Serialization's field initializers run here, so parentId captures copyedMobilityId
        // before the next line sets it to 0. The reset therefore only affects later requests.
        mobilityNewJson = JsonUtility.ToJson(new Serialization<GetChildPartsList>(newChildPartslist));

        SingletonMonoBehaviour<RecordingManager>.Instance.copyedMobilityId = 0;
        Debug.LogError("<createMobilmo>" + mobilityNewJson);

    }

    /// <summary>
    /// mobility新規作成
    /// </summary>
    public void SendMobilityNewRequest()
    {
        // Must run first because the next lines read mobilityNewJson, which this call fills.
        MobilityNewRequest();
        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_MOBILITY_NEW_DATA))), HTTPMethods.Post, OnMobilityNewRequestFinished);
        // The JSON text is sent as the raw UTF-8 POST body.
        request.RawData = Encoding.UTF8.GetBytes(mobilityNewJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /// <summary>
    /// レスポンス取得から結果出力まで
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    void OnMobilityNewRequestFinished(HTTPRequest request, HTTPResponse response)
    {

        // Only the Finished state carries a server response. The other states come from the
        // transport or from timeouts, and only adjust the loading indicator or show a dialog.
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                // Any status below 400 counts as success, so 1xx to 3xx replies are passed to the
                // success handler too.
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);

                    //作った後のモジュールのカラーをリセット
                    SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId = 0;

                    // The corePartsColorId reset above comes before this call, so the color is
                    // already 0 when the success handler clears the part lists.
                    OnGetMobilityNewSuccess(response.DataAsText);

                }
                else
                {
                    // A 4xx or 5xx body is parsed as an error model and logged, and loading is
                    // turned off. The part lists are not cleared on this path.
                    OnRequestFailed(response.DataAsText);
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            // The request finished with an unexpected error.
            case HTTPRequestStates.Error:
                // Only transport errors show the network dialog. Aborted and timed-out requests
                // only end the loading.
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
        }
    }

    /// <summary>
    /// mobilityNew 成功
    /// </summary>
    /// <param name="respose"></param>
    public void OnGetMobilityNewSuccess(string respose)
    {
        // The body is parsed with MiniJSON into a dictionary, and MobilityNewModel reads the new
        // id from it.
        Dictionary<string, object> N = (Json.Deserialize(respose)) as Dictionary<string, object>;
        MobilityNewModel model = new MobilityNewModel();
        model.DeSerialize(N);

        // The new build id is kept on this singleton for code that runs after creation.
        createNewMobilityId = model._mobility_new_id;

        //モジュールの数だけ取得します
        foreach (var v in newChildPartslist)
        {
            //モジュールのIDを保持します。
            SingletonMonoBehaviour<RecordingManager>.Instance.getModuleIdList.Add(v.moduleId);

            SingletonMonoBehaviour<RecordingManager>.Instance.copyedModuleId = v.moduleId; //最初の一個目は複製するIDが$0なので、直接入れてます。

            // One copy request is sent per module entry, each with that entry's moduleId. For
            // three entries with ids 4, 4 and 9, three requests go out and getModuleIdList gains
            // 4, 4, 9.
            SingletonMonoBehaviour<RecordingManager>.Instance.SendCopyModuleRequest(SingletonMonoBehaviour<RecordingManager>.Instance.copyedModuleId);
        }

        // After the copies are queued, the flow moves to action setting, resets the create
        // screen's parts and selection, and destroys the grid object if one exists.
        SingletonMonoBehaviour<MyPageManager>.Instance.SelectMoblityId = 0;

        SingletonMonoBehaviour<MotionManager>.Instance.clickActionSettingButton();

        SingletonMonoBehaviour<CreateManager>.Instance.ResetPartsConfigs();
        SingletonMonoBehaviour<CreateManager>.Instance.SelectPartsReset();
        if (SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj != null)
        {
            Destroy(SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj);
        }
        // Both collections are cleared last because the loop above still reads newChildPartslist.
        // The next creation then starts empty.
        newMobilityPartsList.Clear();
        SingletonMonoBehaviour<ApiMobilityManager>.Instance.newChildPartslist.Clear();

    }

    /// <summary>
    /// mobility削除
    /// </summary>
    /// <param name="mobilityId"></param>
    public void SendMobilityDelRequest(int mobilityId)
    {
        // The id goes both into the JSON body and onto the end of the URL. For id 15 the base
        // delete URL gets "15" appended.
        mobilityDelJson = JsonUtility.ToJson(new GetMobilityDelJson(mobilityId));

        HTTPRequest request = new HTTPRequest(new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_MOBILITY_DEL_DATA) + string.Format("{0}", mobilityId)), HTTPMethods.Post, OnMobilityDelRequestFinished);
        request.RawData = new System.Text.UTF8Encoding().GetBytes(mobilityDelJson);
        // Sent through a separate APIManager method from the other requests in this class.
        SingletonMonoBehaviour<APIManager>.Instance.SendMobilioDelApiHearToServer(request);
    }

    /// <summary>
    /// レスポンス取得から結果出力まで
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    void OnMobilityDelRequestFinished(HTTPRequest request, HTTPResponse response)
    {

        // Unlike the create callback, a 4xx or 5xx status here only logs the error and does not
        // turn off loading.
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    OnGetMobilityDelSuccess(response.DataAsText);
                }
                else
                {
                    OnRequestFailed(response.DataAsText);
                }
                break;
            // The request finished with an unexpected error. 
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
        }
    }

    /// <summary>
    /// mobilityDel 成功
    /// </summary>
    /// <param name="respose"></param>
    public void OnGetMobilityDelSuccess(string respose)
    {
        // Resets the my-page build list, then sets pressMyPageCount to 2 so OnGetMyMobilitySuccess
        // later runs its create-panel cleanup branch.
        SingletonMonoBehaviour<MyPageManager>.Instance.ResetMyMobilityInDeleteMobility();
        SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount = 2;
    }

    /// <summary>
    /// mobilityアップデート
    /// </summary>
    /// <param name="mobilityId"></param>
    public void SendMobilityUpdateRequest(int mobilityId, string name, string situation, string description)
    {
        // The four arguments are copied unchanged into GetMobilityUpdateJson, so the server gets
        // name, situation and description exactly as given.
        mobilityUpdateJson = JsonUtility.ToJson(new GetMobilityUpdateJson(mobilityId, name, situation, description));

        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_MOBILITY_UPDATE_DATA))), HTTPMethods.Post, OnMobilityUpdateRequestFinished);
        Debug.LogError(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_MOBILITY_UPDATE_DATA)));
        request.RawData = new System.Text.UTF8Encoding().GetBytes(mobilityUpdateJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }
    /// <summary>
    /// レスポンス取得から結果出力まで
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    void OnMobilityUpdateRequestFinished(HTTPRequest request, HTTPResponse response)
    {

        // Aborted and both timeout states have empty cases here, so loading is left as it is for
        // those outcomes.
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);
                    OnGetMobilityUpdateSuccess(response.DataAsText);
                }
                else
                {
                    // An error status is only logged, without parsing through OnRequestFailed, and
                    // loading is turned off.
                    Debug.LogError(response.DataAsText);
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            // The request finished with an unexpected error.
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                break;
            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                break;
            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                break;
        }
    }

    /// <summary>
    /// mobilityUpdate 成功
    /// </summary>
    /// <param name="response"></param>
    public void OnGetMobilityUpdateSuccess(string response)
    {
        // On success the name list is refreshed, the scene changes to NONE, and loading is turned
        // off, in that order.
        SingletonMonoBehaviour<MyPageManager>.Instance.ResetMyMobilityInEditMobilityName();
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.NONE);
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
    }

    /// <summary>
    /// Parses an error body with MiniJSON into ErrorModel and logs its error code. It changes no UI
    /// state, so each caller turns off loading itself where needed.
    /// </summary>
    public void OnRequestFailed(string response)
    {
        Dictionary<string, object> N = (Json.Deserialize(response)) as Dictionary<string, object>;
        ErrorModel model = new ErrorModel();
        model.DeSerialize(N);

        Debug.LogError("error" + model._error_code);

        Debug.LogError("Failed");
    }

    /// <summary>
    /// MOBILITY取得APIリクエスト
    /// </summary>
    /// <param name="mobilityId"></param>
    public void GetMobilityResponse(string mobilityId, bool plusAction, bool plusUser)
    {
        getAction = plusAction;
        getUser = plusUser;

        HTTPRequest request = new HTTPRequest(new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MOBILITY_DATA) + string.Format("{0}", mobilityId)), HTTPMethods.Get, OnGetMobilityRequestFinished);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /// <summary>
    /// レスポンス取得から結果出力まで
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    void OnGetMobilityRequestFinished(HTTPRequest request, HTTPResponse response)
    {

        // On a 2xx or 3xx status the body goes to OnGetMobilitySuccess. Other statuses are logged
        // and loading is turned off.
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("GETMobility成功" + response.DataAsText);
                    OnGetMobilitySuccess(response.DataAsText);
                }
                else
                {
                    Debug.LogError(response.DataAsText);
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            // The request finished with an unexpected error.
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
        }
    }

    /// <summary>
    /// Mobility取得成功
    /// </summary>
    /// <param name="response"></param>
    void OnGetMobilitySuccess(string response)
    { 

        // Which rebuild coroutine runs depends on WorldManager.isActionSettingInWorld. Both get
        // the raw response string, not the parsed dictionary.
        Dictionary<string, object> N = (Json.Deserialize(response)) as Dictionary<string, object>;

        if (!SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld)
        {
            // The coroutine is started on this component, so it runs under this object's lifetime
            // even though the method belongs to MobilmoManager.
            StartCoroutine(SingletonMonoBehaviour<MobilmoManager>.Instance.reCreateMobilmo(response));
        }
        else 
        {
            StartCoroutine(SingletonMonoBehaviour<MobilmoManager>.Instance.reCreateActionSetingMobilmo(response));
        }
        
    }

    /// <summary>
    /// Lists the logged-in user's builds, at most 50 (num) with sort mode 1. It turns on loading
    /// first, and loading is turned off on the failure paths or the empty-list path.
    /// </summary>
    public void GetMyMobilityResponse()
    {
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
        int userId = SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId;
        int num = 50;
        int sort = 1;
        // For userId 12 the query becomes "userId=12&num=50&sort=1" and is appended straight onto
        // the base URL.
        string _GetMyMobilityUrl = "userId=" + userId + "&num=" + num + "&sort=" + sort;
        HTTPRequest request = new HTTPRequest(new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MYMOBILITY_DATA) + string.Format("{0}", _GetMyMobilityUrl)), HTTPMethods.Get, OnGetMyMobilityRequestFinished);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /// <summary>
    /// レスポンス取得から結果出力まで
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    void OnGetMyMobilityRequestFinished(HTTPRequest request, HTTPResponse response)
    {

        // On an error status or a transport error pressMyPageCount is reset to 0, so a later
        // successful fetch won't run either post-create or post-delete branch.
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);
                    OnGetMyMobilitySuccess(response.DataAsText);
                }
                else
                {
                    OnRequestFailed(response.DataAsText);
                    SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount = 0;
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            // The request finished with an unexpected error.
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount = 0;
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
        }
    }

    /// <summary>
    /// myMobility取得 成功
    /// </summary>
    /// <param name="response"></param>
    void OnGetMyMobilitySuccess(string response)
    {
        // The existing list items are removed before the new response is parsed, so the my-page
        // list is cleared even if the count is zero.
        SingletonMonoBehaviour<MyPageManager>.Instance._DeleteMyMobilmoItemList();
        myMobilityJson = response;

        Dictionary<string, object> N = (Json.Deserialize(myMobilityJson)) as Dictionary<string, object>;
        GetMyMobilityModel model = new GetMyMobilityModel();
        model.DeSerialize(N);
        SingletonMonoBehaviour<MyPageManager>.Instance.MobilityCount = model.myMobility_count;
        Debug.LogError("Get/mymobility" + myMobilityJson);

        string mobCount = model.myMobility_count.ToString();

        // The count is zero-padded to two digits over a fixed limit of 50, which matches num in
        // the request. A count of 7 shows "07/50", while 123 stays "123/50".
        SingletonMonoBehaviour<MyPageManager>.Instance.Contents.mobilmoCntText.text = mobCount.PadLeft(2, '0') + "/" + "50";

        // With no builds the method always returns here, so the pressMyPageCount branches below
        // never run and the flag keeps its value.
        if (model.myMobility_count == 0)
        {
            // Only in the TITLE, MYPAGE, ACTIONPARTSPANEL or CREATE scene does an empty list send
            // the player into build creation with part number and color reset to 0. In other
            // scenes loading is left on.
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.TITLE || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MYPAGE || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSPANEL || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE)
            {
                SingletonMonoBehaviour<CreateManager>.Instance.m_sPartsNo = 0;
                SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId = 0;
                SingletonMonoBehaviour<CreateManager>.Instance.ChangeCreateType(CreateTypeExtensions.TypeNo( eCreateType.MOBILMO));
                SingletonMonoBehaviour<MyPageManager>.Instance.OnCreateMobilimo();
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
            }
            return;
        }

        // The rebuild coroutine starts before the scene cleanup below and runs on later frames,
        // while the cleanup runs at once in this call.
        StartCoroutine(SingletonMonoBehaviour<MobilmoManager>.Instance.reCreateMyMobilmo(response, false));

        // Value 1 is set by clickCreatMobilityButton. This branch tears down the world objects and
        // returns to my page.
        if (SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount == 1)
        {
            if (SingletonMonoBehaviour<MobilmoManager>.Instance.worldMobilmoObj != null)
            {
                Destroy(SingletonMonoBehaviour<MobilmoManager>.Instance.worldMobilmoObj);
            }
            //先にnearmobを削除する
            SingletonMonoBehaviour<MobilmoManager>.Instance.DestroyNearmobObject();

            // Children of the planet with a Parts, Mobilmo or Module component are destroyed.
            // Unity defers Destroy to the end of the frame, so the children stay in place while
            // this loop enumerates them.
            foreach (Transform child in SingletonMonoBehaviour<WorldManager>.Instance.m_Planet)
            {
                if (child.HasComponent<Parts>())
                {
                    Destroy(child.gameObject);
                }
                if (child.GetComponent<Mobilmo>())
                {
                    Destroy(child.gameObject);
                }
                if (child.GetComponent<Module>())
                {
                    Destroy(child.gameObject);
                }
            }
            Destroy(SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj);
            SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.mobilityObject = null;
            SingletonMonoBehaviour<WorldManager>.Instance.PlanetMap.SetActive(false);
            SingletonMonoBehaviour<MyPageManager>.Instance.InitPosition();
            // Both counters are reset before the scene change. The pressMyPageCount == 2 check
            // below then fails, so at most one branch runs per call.
            SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount = 0;
            SingletonMonoBehaviour<MyPageManager>.Instance.pressCnt = 0;
            SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MYPAGE);
        }

        // Value 2 is set by OnGetMobilityDelSuccess. This branch clears the core objects on the
        // create panel for the current create type, then returns to my page.
        if (SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount == 2)
        {

            SingletonMonoBehaviour<CreateManager>.Instance.modCnt = 0;

            if (SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO)
            {
                // Panel 0 holds the build core selector and panel 1 the module selector, chosen by
                // m_eCreateType.
                SingletonMonoBehaviour<MyPageManager>.Instance.createPanel[0].transform.GetComponent<CoreSelect>().DestoryAllCoreObj();
            }

            if (SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MODULE)
            {
                SingletonMonoBehaviour<MyPageManager>.Instance.createPanel[1].transform.GetComponent<CoreSelect>().DestoryAllCoreObj();
            }

            SingletonMonoBehaviour<MyPageManager>.Instance.InitPosition();
            SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount = 0;
            SingletonMonoBehaviour<MyPageManager>.Instance.pressCnt = 0;
            SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MYPAGE);
        }
    }

    /// <summary>
    /// mobility賞品送信
    /// </summary>
    /// <param name="_prizedTypeId"></param>
    /// <param name="_mobilityId"></param>
    /// <param name="_eventId"></param>
    /// <param name="_point"></param>
    /// <param name="_time"></param>
    public void SendMobilityPrizeRequest(int _prizedTypeId, int _mobilityId, int _eventId, int _point, float _time)
    {
        // The prize fields go straight into GetMobilityPrizeJson, with time kept as a float, and
        // the reply is handled by OnGetMobilityUpdateRequestFinished.
        mobilityPrizeJson = JsonUtility.ToJson(new GetMobilityPrizeJson(_prizedTypeId, _mobilityId, _eventId, _point, _time));

        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_PRIZED_DATA))), HTTPMethods.Post, OnGetMobilityUpdateRequestFinished);
        request.RawData = new System.Text.UTF8Encoding().GetBytes(mobilityPrizeJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }
    /// <summary>
    /// レスポンス取得から結果出力まで
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    void OnGetMobilityUpdateRequestFinished(HTTPRequest request, HTTPResponse response)
    {

        // On success only loading is turned off, since no response data is used. Aborted and
        // timeout states leave loading as it is.
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                else
                {
                    OnRequestFailed(response.DataAsText);
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            // The request finished with an unexpected error.
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                break;
            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                break;
            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                break;
        }
    }

    /// <summary>
    /// 記録されたmobilityのデータをラクエストする
    /// </summary>
    /// <param name="mobilityId"></param>
    public void GetRecordedMobilityResponse(string mobilityId, bool plusAction, bool plusUser)
    {
        getAction = plusAction;
        getUser = plusUser;

        HTTPRequest request = new HTTPRequest(new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MOBILITY_DATA) + string.Format("{0}", mobilityId)), HTTPMethods.Get, OnGetRecordedMobilityRequestFinished);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /// <summary>
    /// レスポンス取得から結果出力まで
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    void OnGetRecordedMobilityRequestFinished(HTTPRequest request, HTTPResponse response)
    {

        // The 4xx and 5xx path parses the error and turns off loading. Aborted and timeout states
        // do nothing.
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    SingletonMonoBehaviour<RecordingManager>.Instance.GetModuleId(response.DataAsText);
                }
                else
                {
                    OnRequestFailed(response.DataAsText);
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            // The request finished with an unexpected error.
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                break;
            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                break;
            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                break;
        }
    }

    /// <summary>
    /// Body of the create request. Every field except childPartsList is set by its initializer when
    /// the object is constructed, so the singletons and CreateManager.m_Core must exist at that
    /// moment.
    /// </summary>
    [Serializable]
    public class Serialization<T>
    {

        [SerializeField]
        private int corePartsId;
        [SerializeField]
        private List<T> childPartsList;
        /// <summary>
        /// Field initializers run in declaration order before the constructor body, so these values
        /// are the state of the singletons at the moment MobilityNewRequest runs.
        /// </summary>
        [SerializeField]
        private string name = SingletonMonoBehaviour<ApiMobilityManager>.Instance.mobilityName;
        /// <summary>
        /// Every create request sends the fixed situation "MAIN" and the fixed description text
        /// below.
        /// </summary>
        [SerializeField]
        private string situation = "MAIN";
        [SerializeField]
        private string description = "MyCar is Cool";
        [SerializeField]
        private int parentId = SingletonMonoBehaviour<RecordingManager>.Instance.copyedMobilityId;
        [SerializeField]
        private int corePartsColor = SingletonMonoBehaviour<ApiMobilityManager>.Instance.corePartsColorId;

        //コアパーツのトランスフォーム
        [SerializeField]
        private float corePartsScaleX = SingletonMonoBehaviour<CreateManager>.Instance.m_Core.transform.localScale.x;
        [SerializeField]
        private float corePartsScaleY = SingletonMonoBehaviour<CreateManager>.Instance.m_Core.transform.localScale.y;
        [SerializeField]
        private float corePartsScaleZ = SingletonMonoBehaviour<CreateManager>.Instance.m_Core.transform.localScale.z;

        //コアパーツの名前
        [SerializeField]
        private string corePartsName = SingletonMonoBehaviour<CreateManager>.Instance.corePartsName[0];

        [SerializeField]
        private int createdUserId = SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId;

        public Serialization(List<T> target)
        {
            // Stores the caller's list reference, so the list must not change between construction
            // and the ToJson call.
            this.childPartsList = target;
        }

        /// <summary>
        /// Returns the same list reference that was passed to the constructor.
        /// </summary>
        public List<T> ToList() { return childPartsList; }
    }

    /// <summary>
    /// One child part placement serialized into childPartsList. JsonUtility writes these public
    /// fields under their field names.
    /// </summary>
    [Serializable]
    public class GetChildPartsList
    {
        [SerializeField]
        public string partsType;
        [SerializeField]
        public int moduleId;
        [SerializeField]
        public string childPartsName;
        [SerializeField]
        public int childPartsColor;
        [SerializeField]
        public int childPartsJointNo;
        [SerializeField]
        public string childPartsId;

        [SerializeField]
        public string parentPartsName;
        [SerializeField]
        public int parentPartsId;
        [SerializeField]
        public int parentPartsJointNo;
        [SerializeField]
        public string jointChildPartsName;

        [SerializeField]
        public float childObjPositionX;
        [SerializeField]
        public float childObjPositionY;
        [SerializeField]
        public float childObjPositionZ;
        [SerializeField]
        public float childLeapRotationX;
        [SerializeField]
        public float childLeapRotationY;
        [SerializeField]
        public float childLeapRotationZ;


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
        public float moduleScaleX;
        [SerializeField]
        public float moduleScaleY;
        [SerializeField]
        public float moduleScaleZ;
        [SerializeField]
        public float moduleCenterX;
        [SerializeField]
        public float moduleCenterY;
        [SerializeField]
        public float moduleCenterZ;
        [SerializeField]
        public float moduleLeapX;
        [SerializeField]
        public float moduleLeapY;
        [SerializeField]
        public float moduleLeapZ;
        [SerializeField]
        public float moduleRollX;
        [SerializeField]
        public float moduleRollY;
        [SerializeField]
        public float moduleRollZ;
        [SerializeField]
        public int parentModuleId;

        /// <summary>
        /// Parameters are positional and not in field order: jointChildPartsName comes before
        /// childPartsName, and parentPartsJointNo before parentPartsId. Callers must keep that
        /// order.
        /// </summary>
        public GetChildPartsList(string partsType, int moduleId, string jointChildPartsName, string childPartsName, int childPartsColor, int childPartsJointNo, string childPartsId, string parentPartsName,
            int parentPartsJointNo, int parentPartsId,
            float childParentPositionX, float childParentPositionY, float childParentPositionZ,
            float childPartsPositionX, float childPartsPositionY, float childPartsPositionZ,
            float childPartsRotationX, float childPartsRotationY, float childPartsRotationZ,
            float childPartsScaleX, float childPartsScaleY, float childPartsScaleZ,
            float childCenterRotationX, float childCenterRotationY, float childCenterRotationZ,
            float moduleCenterX, float moduleCenterY, float moduleCenterZ,
            float moduleLeapX, float moduleLeapY, float moduleLeapZ,
            float moduleRollX, float moduleRollY, float moduleRollZ,
            float moduleScaleX, float moduleScaleY, float moduleScaleZ,
            int parentModuleId)
        {
            this.partsType = partsType;
            this.moduleId = moduleId;
            this.childPartsName = childPartsName;
            this.childPartsColor = childPartsColor;
            this.childPartsJointNo = childPartsJointNo;
            this.childPartsId = childPartsId;

            this.parentPartsName = parentPartsName;
            this.parentPartsId = parentPartsId;
            this.parentPartsJointNo = parentPartsJointNo;
            this.jointChildPartsName = jointChildPartsName;

            // The childParentPosition parameters are stored as childObjPosition, and the
            // childCenterRotation parameters below as childLeapRotation. The JSON keys follow the
            // field names, not the parameter names.
            this.childObjPositionX = childParentPositionX;
            this.childObjPositionY = childParentPositionY;
            this.childObjPositionZ = childParentPositionZ;
            this.childLeapRotationX = childCenterRotationX;
            this.childLeapRotationY = childCenterRotationY;
            this.childLeapRotationZ = childCenterRotationZ;




            this.childPartsPositionX = childPartsPositionX;
            this.childPartsPositionY = childPartsPositionY;
            this.childPartsPositionZ = childPartsPositionZ;
            this.childPartsRotationX = childPartsRotationX;
            this.childPartsRotationY = childPartsRotationY;
            this.childPartsRotationZ = childPartsRotationZ;
            this.childPartsScaleX = childPartsScaleX;
            this.childPartsScaleY = childPartsScaleY;
            this.childPartsScaleZ = childPartsScaleZ;


            this.childPartsScaleX = childPartsScaleX;
            this.childPartsScaleY = childPartsScaleY;
            this.childPartsScaleZ = childPartsScaleZ;
            this.moduleCenterX = moduleCenterX;
            this.moduleCenterY = moduleCenterY;
            this.moduleCenterZ = moduleCenterZ;
            this.moduleLeapX = moduleLeapX;
            this.moduleLeapY = moduleLeapY;
            this.moduleLeapZ = moduleLeapZ;
            this.moduleRollX = moduleRollX;
            this.moduleRollY = moduleRollY;
            this.moduleRollZ = moduleRollZ;
            this.moduleScaleX = moduleScaleX;
            this.moduleScaleY = moduleScaleY;
            this.moduleScaleZ = moduleScaleZ;
            // parentModuleId is copied last and links this part to the module it belongs under.
            this.parentModuleId = parentModuleId;
        }
    }

    /// <summary>
    /// mobility削除　送信値保存
    /// </summary>
    public class GetMobilityDelJson
    {
        public int mobilityId;

        public GetMobilityDelJson(int _mobilityId)
        {
            this.mobilityId = _mobilityId;
        }
    }

    /// <summary>
    /// mobilityUpdate　送信値保存
    /// </summary>
    public class GetMobilityUpdateJson
    {
        public int mobilityId;
        public string name;
        public string situation;
        public string description;

        public GetMobilityUpdateJson(int _mobilityId, string _name, string _situation, string _description)
        {
            this.mobilityId = _mobilityId;
            this.name = _name;
            this.situation = _situation;
            this.description = _description;
        }
    }

    /// <summary>
    /// mobility賞品　送信値保存
    /// </summary>
    public class GetMobilityPrizeJson
    {
        public int prizedTypeId;
        public int mobilityId;
        public int eventId;
        public int point;
        public float time;

        public GetMobilityPrizeJson(int _prizedTypeId, int _mobilityId, int _eventId, int _point, float _time)
        {
            this.prizedTypeId = _prizedTypeId;
            this.mobilityId = _mobilityId;
            this.eventId = _eventId;
            this.point = _point;
            this.time = _time;
        }
    }
}
