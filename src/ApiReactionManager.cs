/*
 * Shows and sends a player's reactions to a vehicle through five toggles, FUNNY, AMAZING, CUTE,
 * COOL and LIKE, plus a total count in heartCntText. GetReactionResponse fetches a vehicle's
 * reactions; its handler clears every toggle, then shows the total and turns on the toggles named
 * as the player's own. sendAllReaction turns the toggles into five 0/1 flags and a five-entry
 * list. GetReactionNewJson then picks the vehicle id, serializes the list with it and the
 * logged-in user id, and posts it. The post reply clears toggles and list, then redraws count and
 * toggles from its body.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MiniJSON; // 20170923 追加
using BestHTTP;

public class ApiReactionManager : SingletonMonoBehaviour<ApiReactionManager>
{
    private string reactionAddJsonData;
    private string reactionNewJson;
    /// <summary>
    /// Reaction names that both reply handlers compare incoming names against.
    /// </summary>
    private static string m_sFunny = "FUNNY";
    private static string m_sAmazing = "AMAZING";
    private static string m_sCute = "CUTE";
    private static string m_sCool = "COOL";
    private static string m_sLike = "LIKE";

    [HideInInspector]
    public List<GetReactionList> newReactionlist = new List<GetReactionList>();
    [HideInInspector]
    public Dictionary<string, GetReactionList> newReactionDataList = new Dictionary<string, GetReactionList>();


    // リアクションのトグル
    public Toggle FUNNYBtn;
    public Toggle AMAZINGBtn;
    public Toggle CUTEBtn;
    public Toggle COOLBtn;
    public Toggle LIKEBtn;

    /// <summary>
    /// 0/1 flags copied from the toggles by the last sendAllReaction; GetReactionNewJson reads them
    /// to skip sending when all are 0.
    /// </summary>
    private int m_ifunny;
    private int m_iamazing;
    private int m_icute;
    private int m_icool;
    private int m_ilike;

    [SerializeField] public int reactionAllCnt;

    [SerializeField] private Text heartCntText;

    // 選択したレコメンドのMobilmoのGameObject
    [SerializeField] public GameObject selectRecMobilmoObj;

    /// <summary>
    /// Vehicle id for the next post; Serialization reads it from the singleton when it is built, so
    /// it must be set first.
    /// </summary>
    [SerializeField] private int recationMobimoId;

    public void GetReactionResponse(string mobId)
    {
        // The vehicle id string is appended right after the endpoint text.
        HTTPRequest request = new HTTPRequest(new System.Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_REACTION_DATA) + "{0}", mobId)), HTTPMethods.Get, OnGeReactionRequestFinished);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    void OnGeReactionRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    OnGetReactionSuccess(response.DataAsText);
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
                break;

            case HTTPRequestStates.TimedOut:
                break;
        }
    }

    public void OnGetReactionSuccess(string response)
    {
        // リアクションのトグルの初期化
        resetToggle();

        // The toggles were cleared just before, so any reaction not named in the reply stays off.
        var dic = Json.Deserialize(response) as Dictionary<string, object>;

        GetResultModel result = new GetResultModel();
        result.DeSerialize(dic);

        // Result codes 100 and 0 count as success; any other code shows a count of 0 and leaves
        // every toggle off.
        if (result.result_code != 100 && result.result_code != 0)
        {
            heartCntText.text = "0";
            return;
        }

        GetReactionModel getReactionModel = new GetReactionModel();

        getReactionModel.DeSerialize(dic);
        heartCntText.text = getReactionModel._feed_Reaction_AllCount.ToString();

        // This list holds the player's own reaction names; each one is tested against all five
        // names.
        List<object> reaction = dic[DefsJsonKey.FeedReaction.FEED_REACTION_YOURREACTIONS] as List<object>;


        foreach (object obj in reaction)
        {
            ////リアクションのトグルへの反映
            if (m_sFunny.Contains(obj.ToString()))
            {
                FUNNYBtn.isOn = true;
            }
            if (m_sAmazing.Contains(obj.ToString()))
            {
                AMAZINGBtn.isOn = true;
            }
            if (m_sCute.Contains(obj.ToString()))
            {
                CUTEBtn.isOn = true;
            }
            if (m_sCool.Contains(obj.ToString()))
            {
                COOLBtn.isOn = true;
            }
            if (m_sLike.Contains(obj.ToString()))
            {
                LIKEBtn.isOn = true;
            }
        }
    }

    //Send function
    public void sendAllReaction()
    {
        // Counts the toggles that are on, e.g. FUNNY and LIKE on give flags 1,0,0,0,1 and a count
        // of 2, which becomes two analytics events.
        int reactionCnt = 0; // For Log

        if (FUNNYBtn.isOn)
        {
            m_ifunny = 1;
            reactionCnt++; // For Log
        }
        else
        {
            m_ifunny = 0;
        }

        if (AMAZINGBtn.isOn)
        {
            m_iamazing = 1;
            reactionCnt++; // For Log
        }
        else
        {
            m_iamazing = 0;
        }

        if (CUTEBtn.isOn)
        {
            m_icute = 1;
            reactionCnt++; // For Log
        }
        else
        {
            m_icute = 0;
        }

        if (COOLBtn.isOn)
        {
            m_icool = 1;
            reactionCnt++; // For Log
        }
        else
        {
            m_icool = 0;
        }

        if (LIKEBtn.isOn)
        {
            m_ilike = 1;
            reactionCnt++; // For Log
        }
        else
        {
            m_ilike = 0;
        }

        // Rebuilt from scratch, so the list always holds five entries in this order, including
        // entries with a flag of 0.
        newReactionlist.Clear();
        newReactionlist.Add(new GetReactionList("FUNNY", m_ifunny));
        newReactionlist.Add(new GetReactionList("AMAZING", m_iamazing));
        newReactionlist.Add(new GetReactionList("CUTE", m_icute));
        newReactionlist.Add(new GetReactionList("COOL", m_icool));
        newReactionlist.Add(new GetReactionList("LIKE", m_ilike));

        // The post is started before the analytics loop; with no toggle on, neither step sends
        // anything.
        GetReactionNewJson();

        // For Log
        for (int i = 0; i < reactionCnt; i++)
        {
            SingletonMonoBehaviour<AnalyticsManager>.Instance.CountEventAnalyticsLog(ConstantManager.ReactionCount);
        }
    }

    //NEW
    public void GetReactionNewJson()
    {
        // With every flag 0 nothing is posted, so turning all toggles off sends no request.
        if (m_ifunny == 0 && m_iamazing == 0 && m_icute == 0 && m_icool == 0 && m_ilike == 0)
        {
            return;
        }

        if (newReactionlist.Count != 0)
        {
            // A non-zero selectedModId from ApiRaderManager takes precedence; otherwise the id
            // comes from the Mobilmo component on selectRecMobilmoObj, which must be set at that
            // point.
            if (SingletonMonoBehaviour<ApiRaderManager>.Instance.selectedModId != 0)
            {
                recationMobimoId = SingletonMonoBehaviour<ApiRaderManager>.Instance.selectedModId;
            }
            else
            {
                // MobilemoのComponentからMobilityIdを取り出す場所を使う
                recationMobimoId = SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId;
            }


            // The JSON carries the list under reactions plus mobilityId and userId, each entry
            // written as reactionType and flg, e.g. {"reactionType":"FUNNY","flg":1}.
            reactionNewJson = JsonUtility.ToJson(new Serialization<GetReactionList>(newReactionlist));
            SendReactionNewRequest();
        }

    }

    //Get Request of Reaction, NEW
    public void SendReactionNewRequest()
    {
        HTTPRequest request = new HTTPRequest(new System.Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_REACTION_NEW_DATA))), HTTPMethods.Post, OnReactionNewRequestFinished);
        // reactionNewJson is the text last stored by GetReactionNewJson.
        request.RawData = System.Text.Encoding.UTF8.GetBytes(reactionNewJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }
    //Get Reaction Response
    void OnReactionNewRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);
                    // The success handler runs first and clears toggles and list, so the redraw
                    // below starts with every toggle off.
                    OnGetReactionNewSuccess(response.DataAsText);

                    // The body is parsed again here to show the new total and the player's
                    // reactions; no result code is checked on this path.
                    var dic = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;

                    GetReactionModel getReactionModel = new GetReactionModel();

                    getReactionModel.DeSerialize(dic);
                    heartCntText.text = getReactionModel._feed_Reaction_AllCount.ToString();

                    List<object> reaction = dic[DefsJsonKey.FeedReaction.FEED_REACTION_YOURREACTIONS] as List<object>;


                    foreach (object obj in reaction)
                    {
                        ////リアクションのトグルへの反映
                        if (m_sFunny.Contains(obj.ToString()))
                        {
                            FUNNYBtn.isOn = true;
                        }
                        if (m_sAmazing.Contains(obj.ToString()))
                        {
                            AMAZINGBtn.isOn = true;
                        }
                        if (m_sCute.Contains(obj.ToString()))
                        {
                            CUTEBtn.isOn = true;
                        }
                        if (m_sCool.Contains(obj.ToString()))
                        {
                            COOLBtn.isOn = true;
                        }
                        if (m_sLike.Contains(obj.ToString()))
                        {
                            LIKEBtn.isOn = true;
                        }
                    }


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
                break;

            case HTTPRequestStates.TimedOut:
                break;
        }
    }

    public void OnGetReactionNewSuccess(string response)
    {
        // Logs the reply body together with APIManager's uuid.
        Debug.LogError("Succsess!!" + response + "  uuid:  " + SingletonMonoBehaviour<APIManager>.Instance.uuid);
        resetToggle();
        newReactionlist.Clear();
    }

    //リアクションのトグルの初期化
    private void resetToggle()
    {
        FUNNYBtn.isOn = false;
        AMAZINGBtn.isOn = false;
        CUTEBtn.isOn = false;
        COOLBtn.isOn = false;
        LIKEBtn.isOn = false;
    }

    //NEW
    [System.Serializable]
    public class Serialization<T>
    {
        /// <summary>
        /// The field initializers read both singletons when the object is built, capturing the ids
        /// at that moment.
        /// </summary>
        [SerializeField] List<T> reactions;
        [SerializeField] int mobilityId = SingletonMonoBehaviour<ApiReactionManager>.Instance.recationMobimoId;
        [SerializeField] int userId = SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId;

        public Serialization(List<T> target)
        {
            reactions = target;
        }

        public List<T> ToList()
        {
            return reactions;
        }
    }

    [System.Serializable]
    public class GetReactionList
    {
        /// <summary>
        /// Private fields are written by JsonUtility because of SerializeField; their names are the
        /// JSON keys.
        /// </summary>
        [SerializeField] string reactionType;
        [SerializeField] int flg;
        public GetReactionList(string reactionType, int reactionFlg)
        {
            this.reactionType = reactionType;
            this.flg = reactionFlg;
        }
    }

}
