/*
 * Reports gameplay to the server and applies the user state it returns. An encounter post sends
 * the user ID and the met mobility's ID. On success, the reply's rank and rankup points drive
 * ApiUserManager's rank texts, gauge fill and an emblem sprite loaded from Resources. An
 * event-history post sends mobility, points, time, score and event ID. On success it stores rank,
 * rankup points and prized master ID, and asks PrizedManager for the prize when that ID is
 * nonzero. Both posts are UTF-8 JSON handed to APIManager, which adds the API key header.
 */
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;
using MiniJSON;
using System.Text;
using System.Collections.Generic;

public class ApiEventManager : SingletonMonoBehaviour<ApiEventManager>
{
    // 各変数
    private string encountJson;
    private string eventhistroyJson;
    /// <summary>
    /// rank, rankupPoint and prizedMasterId hold the values from whichever of the two success
    /// handlers ran last.
    /// </summary>
    public string rank;
    public int rankupPoint;
    public int prizedMasterId;
    static Dictionary<string, int> pr;

    /// <summary>
    /// 自分のMyモビリティと敵モビリティの遭遇をサーバーに送信する。
    /// </summary>
    public void SendEncountRequest( int _userId, int _encountMobId)
    {
        // Jsonを用意する
        encountJson = JsonUtility.ToJson(new GetEncountJson( _userId, _encountMobId));
        // リクエストを作成する
        HTTPRequest request = new HTTPRequest(new System.Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_ENCOUNT_DATA))), HTTPMethods.Post, OnEncountRequestFinished);
        // Encodingでエンコードを選ぶ。今回は、文字列だからUTF8で送ればOK。
        request.RawData = Encoding.UTF8.GetBytes(encountJson);
        // ヘッダーにapiKeyを記述して送信する
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    // リクエストの結果が戻ってきたら
    private void OnEncountRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                // Status under 400 counts as success, and only the Error state opens the network
                // dialog, while abort and timeouts are ignored.
                if (response.StatusCode < 400)
                {
                    OnGetEncountSuccess(response.DataAsText);
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            case HTTPRequestStates.Error:
                // dialog manager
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

    public void OnGetEncountSuccess(string response)
    {

        // The result model is parsed but not consulted, and the user model alone drives the
        // display.
        Dictionary<string, object> json = Json.Deserialize(response) as Dictionary<string, object>;

        //ResultCodeクラスにResultcodeとmessageを取得する
        GetResultModel resultCode = new GetResultModel();
        // resultCodeクラスにResultcodeとmessageを渡す(Model←Api)
        resultCode.DeSerialize(json);
        // Userクラス
        GetUserModel userModel = new GetUserModel();
        userModel.DeSerialize(json);

        rank = userModel.user_rank;
        rankupPoint = userModel.user_rankup_point;

        // A rankup point value of zero leaves the whole rank display untouched.
        if (rankupPoint != 0)
        {
            //max値を選択
            int maxpoint = GetRankMaxPoint(rank);

            SingletonMonoBehaviour<ApiUserManager>.Instance._userRankupPointText.text = maxpoint.ToString();

            // The gauge shows the points still needed. With Rank C (max 50) and 15 rankup points,
            // the texts read 50 and 35 and the fill is 35 / 50 = 0.7.
            int nextPoint = maxpoint - rankupPoint;
            SingletonMonoBehaviour<ApiUserManager>.Instance._userPointText.text = nextPoint.ToString();

            SingletonMonoBehaviour<ApiUserManager>.Instance._RankGageImage.fillAmount = (float)nextPoint / (float)maxpoint;

            // The sprite path is the raw rank string under Emblem, for example Emblem/Rank B, and
            // a missing asset makes Resources.Load return null.
            string ImgPath = "Emblem/";
            ImgPath += userModel.user_rank;
            SingletonMonoBehaviour<ApiUserManager>.Instance._EmblemImage.sprite = Resources.Load<Sprite>(ImgPath);
        }
    }


    // rank値ごとに必要ポイントを変える
    int GetRankMaxPoint(string rankst)
    {
        // Maps exact, case-sensitive rank labels to that rank's point total, from 10 for Rank E up
        // to 1000 for Rank Legend. Any other string, including null, leaves this at 0.
        int maxpoint = 0;
        switch (rankst)
        {
            case "Rank E":
                maxpoint = 10;
                break;
            case "Rank D":
                maxpoint = 20;
                break;
            case "Rank C":
                maxpoint = 50;
                break;
            case "Rank B":
                maxpoint = 100;
                break;
            case "Rank A":
                maxpoint = 300;
                break;
            case "Rank AA":
                maxpoint = 500;
                break;
            case "Rank AAA":
                maxpoint = 800;
                break;
            case "Rank Legend":
                maxpoint = 1000;
                break;
        }
        return maxpoint;
    }

    // イベントの結果を送る
    public void SendEventhistoryRequest(int _mobilityId, int _point, float _time, float _score, int _eventId)
    {

        // Jsonを用意する
        eventhistroyJson = JsonUtility.ToJson(new GetEventhistoryJson(_mobilityId, _point, _time, _score, _eventId));
        // リクエストを作成する
        HTTPRequest request = new HTTPRequest(new System.Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_EVENTHISTORY_DATA))), HTTPMethods.Post, OnEventhistoryRequestFinished);
        // Encodingでエンコードを選ぶ。今回は、文字列だからUTF8で送ればOK。
        request.RawData = Encoding.UTF8.GetBytes(eventhistroyJson);
        // ヘッダーにapiKeyを記述して送信する
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    // リクエストの結果が戻ってきたら
    private void OnEventhistoryRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            //通信が完了したか判別
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("Eventhitory成功" + response.DataAsText);
                    OnGetEventhistorySuccess(response.DataAsText);
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            case HTTPRequestStates.Aborted:
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                // Unlike the encounter callback, connection and request timeouts here also open
                // the network error dialog, and only Aborted is ignored.
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            case HTTPRequestStates.TimedOut:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
        }
    }

    public void OnGetEventhistorySuccess(string response)
    {

        /*送られてきたresponseをJson形式に変換する*/
        //jsonにresponse.DataAstextを代入
        Dictionary<string, object> json = Json.Deserialize(response) as Dictionary<string, object>;

        //ResultCodeクラスにResultcodeとmessageを取得する
        GetResultModel resultCode = new GetResultModel();
        // resultCodeクラスにResultcodeとmessageを渡す(Model←Api)
        resultCode.DeSerialize(json);
        // Eventクラス
        EventModel eventModel = new EventModel();
        // Only the event rank, rankup point and prized master ID are read from the model, and the
        // parsed result code is not checked.
        eventModel.DeSerialize(json);

        rank = eventModel._event_rank;
        rankupPoint = eventModel._event_rankupPoint;
        prizedMasterId = eventModel._event_prizedMasterId;

        Debug.Log("rank     " + rank + "rankupPoint    " + rankupPoint + "prizedMasterId    " + prizedMasterId);


        // Zero means no prize was won, so PrizedManager is called only for a nonzero ID.
        if (prizedMasterId != 0)
        {
            SingletonMonoBehaviour<PrizedManager>.Instance.getEventChampPrized(prizedMasterId);
        }

    }


    // 各ModelにMobilityIdなどを渡す。
    public class GetEncountJson
    {
        public int encountMobilityId;
        /// <summary>
        /// The initializer reads ApiUserManager's logged-in ID during construction, and the
        /// constructor then overwrites it with the ID passed in.
        /// </summary>
        public int userId = SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId;

        public GetEncountJson(int _userId, int _encountMobilityId)
        {
            userId = _userId;
            encountMobilityId = _encountMobilityId;
        }
    }

    // 各Eventhistory　
    public class GetEventhistoryJson
    {
        /// <summary>
        /// JsonUtility.ToJson writes these public fields under their own names, so mobilityId,
        /// point, time, score and eventId are the keys the server receives.
        /// </summary>
        public int mobilityId;
        public int point;
        public float time;
        public float score;
        public int eventId;

        public GetEventhistoryJson(int _mobilityId, int _point, float _time, float _score, int _eventId)
        {
            mobilityId = _mobilityId;
            point = _point;
            time = _time;
            score = _score;
            eventId = _eventId;
        }
    }
}
