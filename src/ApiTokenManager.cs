/*
 * Registers a device token with the server. Start loads the stored token from PlayerPrefs into
 * deviceToken. SendTokenNewRequest takes a token from its caller, wraps it as JSON, and posts it
 * through APIManager's token sender instead of the header sender the other request managers use. A
 * success reply is parsed into a result model, and a status of 400 or more is parsed into an error
 * model whose code is logged.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON; // 20170923 追加
using BestHTTP;
using UnityEngine.UI;

public class ApiTokenManager : SingletonMonoBehaviour<ApiTokenManager>
{
    [SerializeField]
    public string tokenJson;

    [SerializeField]
    Text tokendisp;


    private bool tokenSent;

    public string deviceToken = string.Empty;


    public void makeDeviceToken()
    {
    }


    //TokenNew
    void Start()
    {
        tokenSent = false;

        //Get Device Detail Token
        deviceToken = PlayerPrefs.GetString("deviceToken");

    }

    public void SendTokenNewRequest(string token)
    {
        // The given token, not the deviceToken field, is sent; e.g. token abc gives
        // {"deviceToken":"abc"}.
        tokenJson = JsonUtility.ToJson(new GetTokenNewJson(token));

        Debug.Log("Get Token New " + tokenJson);

        HTTPRequest request = new HTTPRequest(new System.Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_TOKEN_DATA))), HTTPMethods.Post, OnTokenNewRequestFinished);
        request.RawData = System.Text.Encoding.UTF8.GetBytes(tokenJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendTokenApiHearToServer(request);
    }

    void OnTokenNewRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("Token成功" + response.DataAsText);
                    OnGetTokenNewSuccess(response.DataAsText);

                }
                else
                {
                    // A status of 400 or more goes to OnRequestFailed, which parses the body as a
                    // JSON error; no path in this callback changes loading.
                    OnRequestFailed(response.DataAsText);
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

    public void OnGetTokenNewSuccess(string response)
    {
        Debug.Log("Get Token New Success");

        var dic = Json.Deserialize(response) as Dictionary<string, object>;

        GetResultModel result = new GetResultModel();
        result.DeSerialize(dic);

    }

    public void OnRequestFailed(string response)
    {
        Debug.Log("Get Token New Failed");
        var dic = Json.Deserialize(response) as Dictionary<string, object>;

        ErrorModel errorModel = new ErrorModel();
        errorModel.DeSerialize(dic);

        Debug.LogError("error" + errorModel._error_code);
        Debug.LogError("Failed");
    }

    public class GetTokenNewJson
    {
        /// <summary>
        /// The field name is the JSON key sent.
        /// </summary>
        public string deviceToken;

        public GetTokenNewJson(string _token)
        {
            deviceToken = _token;
        }
    }


}
