/*
 * Shows mobility lineage data from the server in two forms. A family-tree request uses the current
 * MyPage mobility's mobilmoId and rebuilds the view. It first destroys the previous parent, own
 * and child items. It then instantiates the mobility prefab under fixed transforms for the parent
 * and for the mobility itself, plus one sized panel per child under the scroll content, and each
 * prefab loads its mobility by ID. A module request shows loading, treats result code 203 as no
 * data, and otherwise passes the raw response to MobilmoDnaController for a coroutine rebuild.
 */
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;
using MiniJSON;

public class ApiDnaManager : SingletonMonoBehaviour<ApiDnaManager> {

    private List<GetDnaChildrenListModel> _dnaChildrenListData = new List<GetDnaChildrenListModel>();
    public string test_dna_json;

    [SerializeField]
    private Transform _parentMobilityTransform;
    [SerializeField]
    private Transform _myMobilityTransform;
    [SerializeField]
    private Transform contentChild;
    [SerializeField]
    private GameObject _mobilityPrefab;
    private GameObject myMobility;
    private GameObject mobilityParent;
    [SerializeField]
    public MobilmoDnaController m_mobilmoDnaController; 
    /// <summary>
    /// Tracks the child panels created for the current tree so DestoryDnaMobilityObject can remove
    /// them, and is replaced with a fresh list after each teardown.
    /// </summary>
    private List<GameObject> childItemObjList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> dnaMobilmoObjList = new List<GameObject>();

    [SerializeField]
    public Text[] dnaPanelText;

    public void clickDnaFamilyTreeButton()
    {
        // Needs MyPageManager to hold a current mobility with a Mobilmo component, whose ID is
        // appended to the DNA endpoint URL.
        GetDnaResponse(SingletonMonoBehaviour<MyPageManager>.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId);
    }

    //======================== dna　→
    private void GetDnaResponse(int mobilityId)
    { 
        HTTPRequest request = new HTTPRequest(new System.Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_DNA_DATA) + "{0}", mobilityId)), HTTPMethods.Get, OnGetDnaRequestFinished);
        // ヘッダーにapiKeyを記述して送信する
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    private void OnGetDnaRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            //通信が完了したか判別
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    // Request Finished Successfully!
                    OnGetDnaSuccess(response.DataAsText);
                }
                else
                {
                    // Only this HTTP error branch touches the loading indicator, and the success
                    // path leaves it as it was.
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            case HTTPRequestStates.Aborted:
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                break;
            case HTTPRequestStates.TimedOut:
                break;
        }
    }

    private void OnGetDnaSuccess(string response)
    {

        // Old objects are destroyed before new ones are made, so repeated taps replace the tree
        // instead of stacking copies.
        DestoryDnaMobilityObject();
        childItemObjList = new List<GameObject>();

        if (_dnaChildrenListData.Count > 0)
        {
            _dnaChildrenListData.Clear();
        }
        Dictionary<string, object> json = Json.Deserialize(response) as Dictionary<string, object>;

        //ResultCodeクラスにResultcodeとmessageを取得する
        GetResultModel resultCode = new GetResultModel();
        // resultCodeクラスにResultcodeとmessageを渡す(Model←Api)
        resultCode.DeSerialize(json);

        // The result code and message are only logged, and the tree is built whatever the code
        // says.
        Debug.LogWarning("Result Code====" + resultCode.result_code);
        Debug.LogWarning("Result Message====" + resultCode.result_message);
        //Dnaクラス　=　jsonデータの中から欲しいデータをmodelに渡す。
        GetDnaModel dnaModel = new GetDnaModel();
        dnaModel.DeSerialize(json);

        // Parent and own items are reset to local origin and unit scale so each prefab sits
        // centered in its slot whatever transform the prefab stores.
        mobilityParent = Instantiate(_mobilityPrefab, _parentMobilityTransform);
        mobilityParent.transform.localPosition = Vector3.zero;
        mobilityParent.transform.localScale = Vector3.one;
        mobilityParent.GetComponent<MobilityItemGo>().GetMobilityByID(dnaModel._dna_ParentId);

        myMobility = Instantiate(_mobilityPrefab, Vector3.zero, Quaternion.identity, _myMobilityTransform);
        myMobility.transform.localPosition = Vector3.zero;
        myMobility.transform.localScale = Vector3.one;
        myMobility.GetComponent<MobilityItemGo>().GetMobilityByID(dnaModel._dna_MobId);


        // Each child gets its own empty 400 by 390 RectTransform panel as a layout cell under
        // contentChild, with the prefab placed inside it. The panel is recorded rather than the
        // item, so destroying the panel also removes the item.
        foreach (GetDnaChildrenListModel childData in dnaModel._dna_children_list)
        {
            var c_panel = new GameObject();
            c_panel.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 390);
            c_panel.transform.SetParent(contentChild, false);

           // item
            var c_item = Instantiate(_mobilityPrefab, c_panel.transform);
            c_item.transform.localPosition = Vector3.zero;
            c_item.transform.localScale = Vector3.one;
            c_item.GetComponent<MobilityItemGo>().GetMobilityByID(childData._dna_Children_ChildId);

            childItemObjList.Add(c_panel);
        }

    }

    /// <summary>
    /// Unity destroys objects at the end of the frame, so they still exist for the rest of the
    /// current call.
    /// </summary>
    public void DestoryDnaMobilityObject()
    {
        Destroy(mobilityParent);
        Destroy(myMobility);

        foreach (GameObject childItemObj in childItemObjList)
        {
            Destroy(childItemObj);
        }

    }

    //======================== dna　←

    //======================== module_dna　→
    public void GetModuleDnaResponse(int moduleId)
    {
        // Unlike the family-tree request, this one turns on loading before sending. The callback
        // clears it on the 203, HTTP error, abort and timeout paths, and OnGetModuleDnaSuccess
        // clears it after starting the rebuild.
        HTTPRequest request = new HTTPRequest(new System.Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_MODULE_DNA_DATA) + "{0}", moduleId)), HTTPMethods.Get, OnGetModuleDnaRequestFinished);

        // start connecting animation.
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
        // ヘッダーにapiKeyを記述して送信する
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    private void OnGetModuleDnaRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            //通信が完了したか判別
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    // Request Finished Successfully!
                    Debug.LogError("成功" + response.DataAsText);
                    Dictionary<string, object> json = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
                    GetResultModel resultCode = new GetResultModel();
                    resultCode.DeSerialize(json);

                    // database serch result RESULT_CODE=203,message:NO MODULE DATA -> Display database error.
                    if (resultCode.result_code.Equals(203))
                    {
                        // Code 203 ends the flow here by revealing the second panel text, so the
                        // rebuild coroutine never starts.
                        dnaPanelText[1].enabled = true;
                        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
						return;
                    }

                    OnGetModuleDnaSuccess(response.DataAsText);

                }
                else
                {
                    // This HTTP error path clears loading, as do the Error, Aborted and timeout
                    // states below.
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            case HTTPRequestStates.Aborted:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
            case HTTPRequestStates.TimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
        }
    }

    private void OnGetModuleDnaSuccess(string response)
    {
        Dictionary<string, object> json = Json.Deserialize(response) as Dictionary<string, object>;

        // The controller receives the raw JSON and rebuilds in a coroutine, so loading is hidden
        // as soon as the rebuild starts, not when it ends.
        StartCoroutine(m_mobilmoDnaController.reCreateDnaMobilmo(response));
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
    }


    //======================== module_dna　←
}
