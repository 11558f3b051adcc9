/*
 * Runs a timed recording of the player's action presses, uploads it, and copies modules found on a
 * mobility. The first record-button press saves the vehicle's start pose, clears the motion list
 * and starts a gauge-fill tween and a blinking indicator. While the gauge fills, each action press
 * adds the seconds since the previous action, plus the action number. When the gauge completes
 * outside the tutorial, the motions, start pose, user id and mobility id are serialized to JSON
 * and POSTed, and the reply sets recordedId. GetModuleId asks the server to copy each module on a
 * mobility that is not known locally. Two models read champion entries from parsed JSON
 * dictionaries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BestHTTP;
using MiniJSON;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Scene singleton whose fields are also read by the nested serializable classes in their field
/// initializers. Those fields must hold the wanted values before such an object is constructed.
/// </summary>
public class RecordingManager : SingletonMonoBehaviour<RecordingManager>
{
    /// <summary>
    /// Stays 0 until OnGetRecordingNewSuccess stores the id the server returns for an uploaded
    /// recording.
    /// </summary>
    public int recordedId = 0;

    //録画開始場所と時間
    public float startPointX = 0;
    public float startPointY = 0;
    public float startPointZ = 0;

    //録画開始時の傾き
    public float startRotateX = 0;
    public float startRotateY = 0;
    public float startRotateZ = 0;

    public int actionNo;
    private DateTime startRecordingTime;

    /// <summary>
    /// Seconds since recording started or since the last accepted action press. The rising tween's
    /// OnUpdate advances it, and each accepted action resets it to 0.
    /// </summary>
    private float timer = 0f;

    /// <summary>
    /// Set on the first record press and cleared only in the gauge tween's OnComplete handler.
    /// OnPressAnimationButton ignores presses while it is false.
    /// </summary>
    public bool isRecordingStart = false;
    public bool isActionButtonClick = false;

    /// <summary>
    /// The corePartsStart position and rotation fields are captured from the player vehicle at a
    /// non-tutorial recording start. GetItemsData copies them into the upload.
    /// </summary>
    [HideInInspector]
    public float corePartsStartPointX = 0;

    [HideInInspector]
    public float corePartsStartPointY = 0;

    [HideInInspector]
    public float corePartsStartPointZ = 0;

    //録画開始時の傾き
    [HideInInspector]
    public float corePartsStartRotateX = 0;

    [HideInInspector]
    public float corePartsStartRotateY = 0;

    [HideInInspector]
    public float corePartsStartRotateZ = 0;

    /// <summary>
    /// Start sets this from PlayerPrefs. A missing key reads as 0, so it stays false unless the
    /// stored value is exactly 1.
    /// </summary>
    public bool NPCMobGet = false;
    [HideInInspector]
    public GetItemsData newItems;
    public string motionStartTime = string.Empty;
    [SerializeField]
    public GameObject plantObj;

    private List<Transform> pTranses = new List<Transform>();
    private List<Transform> pChildParts = new List<Transform>();

    [HideInInspector]
    public string moduleCopyJson;

    [HideInInspector]
    public int copyedMobilityId;

    [SerializeField]
    public string[] mobilityJsonArray = new string[5];

    [HideInInspector]
    public string recordingJson;

    [HideInInspector]
    public AnimationCurve anim = new AnimationCurve();

    [HideInInspector]
    public Mobilmo mobilmo;

    [HideInInspector]
    public List<GameObject> RecMobilityList;

    /// <summary>
    /// Motions of the current recording, in press order. It is cleared at a non-tutorial start, and
    /// GetItemsData holds this same list rather than a copy.
    /// </summary>
    [HideInInspector]
    public List<GetRecordingNewMotions> newRecording = new List<GetRecordingNewMotions>();

    public bool isGettingRecordedmodule = false;


    [SerializeField]
    public GameObject Controller;

    [SerializeField]
    public int copyedModuleId;
    [HideInInspector]
    public List<recordingMotionData> recordingMotionDataList = new List<recordingMotionData>();

    [HideInInspector]
    public List<int> getModuleIdList = new List<int>();

    /// <summary>
    /// Used as a set of module ids already requested during one GetModuleId pass, so each key maps
    /// to itself.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, int> getOtherModuleIdList = new Dictionary<int, int>();

    public Image RecordGuage;
    public CanvasGroup Recording;

    /// <summary>
    /// Handles kept so _CompleteTo can stop the gauge fill and the blink loop.
    /// </summary>
    Tweener m_risingTween = null;
    Tweener m_blinkTween = null;

    /// <summary>
    /// Counts record-button presses. A count of 1 starts a recording and any other count ends it
    /// early; OnComplete resets it to 0.
    /// </summary>
    public int pressRecoredCnt = 0;

    #region mono

    //画面が起き上がるときに実行される
    void Start()
    {
        // Hides the gauge and indicator so the first recording starts from an empty gauge.
        _ResetToGuageAndLead();
        recordingMotionDataList.Clear();
        if (PlayerPrefs.GetInt("NPCMob") == 1) NPCMobGet = true;
    }

    void Update()
    {
    }
    #endregion

    /// <summary>
    /// Fills the gauge linearly from its current amount to 1 and measures time on the same tween
    /// updates. When the fill finishes, it ends the recording and either hands off to the tutorial
    /// or uploads the motions.
    /// </summary>
    private void _Rising()
    {
        timer = 0f;
        // Recording length in seconds: 15 normally, 5 in the tutorial. Because the fill is linear,
        // a normal recording is half full at 7.5 s.
        float timeSeconds = 15f;
        if (TutorialManager.Instance.m_bIsTutorial == true)
        {
            timeSeconds = 5f;
        }

        // 上昇
        m_risingTween = RecordGuage.DOFillAmount(1f, timeSeconds)
            .SetEase(Ease.Linear)
            .OnUpdate(() =>
            {
                // Summing Time.deltaTime per tween update keeps timer in step with the gauge. For
                // example, action presses at 2.0 s and 3.5 s are stored as 2.0 and 1.5.
                timer += Time.deltaTime;
            })
            .OnComplete(() =>
            {
                // Resetting here makes the next record press count as a first press again.
                pressRecoredCnt = 0;
                AudioManager.Instance.PlaySE(eAUDIOSE.REC_END);
                //　録画終了
                isRecordingStart = false;

                // 完了演出
                _CompleteTo();

                // In the tutorial nothing is uploaded. Control passes to the tutorial's own record
                // playback, with the talk panel and hint markers hidden.
                if (TutorialManager.Instance.m_bIsTutorial == true)
                {
                    TutorialManager.Instance.TalkPanelHide(false, false); //20170620　宝箱が開くので
                    TutorialManager.Instance.myRecordOn = true;
                    TutorialManager.Instance.CircleRectTran.gameObject.SetActive(false);
                    TutorialManager.Instance.FingerRectTran.gameObject.SetActive(false);
                    TutorialManager.Instance.MyRecordPlay();
                }
                else
                {
                    // The upload reads newRecording and the start pose as they are at this moment.
                    SendRecordingNewRequest();
                    Debug.LogError("end");

                    //分析イベント
                    AnalyticsManager.Instance.TimingAnalyticsLog(ConstantManager.RecordTiming[0], 15000, ConstantManager.RecordTiming[1], ConstantManager.RecordTiming[2]);
                }
            });
    }

    private void _Blink()
    {
        // 点滅
        float durationTime = 0.5f;
        // A loop count of -1 repeats forever. Yoyo swings alpha between its starting value (0
        // after a reset) and 1 in 0.5 s legs, until _CompleteTo kills it.
        m_blinkTween = Recording.DOFade(1f, durationTime).SetEase(Ease.InCubic).SetLoops( -1, LoopType.Yoyo);
    }

    /// <summary>
    /// Ends the recording effects: shows a full gauge and an opaque indicator for half a second,
    /// then hides both. Killing the gauge tween with complete set to true finishes it first, so its
    /// OnComplete handler runs and ends the recording.
    /// </summary>
    public void _CompleteTo()
    {
        m_blinkTween.Kill(false);
        m_risingTween.Kill(true);

        RecordGuage.fillAmount = 1;
        Recording.alpha        = 1;

        // Delaying the reset keeps the full gauge visible for 0.5 s before it empties.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            _ResetToGuageAndLead();
        });
    }

    private void _ResetToGuageAndLead()
    {
        RecordGuage.fillAmount = 0;
        Recording.alpha = 0;
    }    

    /// <summary>
    /// Builds the upload body. GetItemsData's initializers snapshot the current time string and
    /// start pose, and the Serialization wrapper adds the current mobility and user ids.
    /// JsonUtility includes the private [SerializeField] fields, so the JSON carries item,
    /// mobilityId and userId.
    /// </summary>
    public void RecordingNewRequest()
    {
        newItems = new GetItemsData(newRecording);
        recordingJson = JsonUtility.ToJson(new Serialization<GetItemsData>(newItems));
        Debug.LogError(recordingJson);
    }

    public void SendRecordingNewRequest()
    {
        RecordingNewRequest();
        // Posts to the new-recording API. The body is the UTF-8 bytes of the JSON built just
        // above, so RecordingNewRequest must run first.
        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_RECORDING_NEW_DATA))), HTTPMethods.Post, OnRecordingNewRequestFinished);

        request.RawData = System.Text.Encoding.UTF8.GetBytes(recordingJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /// <summary>
    /// Only a finished request with a status below 400 is parsed. Status 400 or higher clears the
    /// loading overlay, a transport error opens the network error dialog, and aborts and timeouts
    /// are ignored.
    /// </summary>
    void OnRecordingNewRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    OnGetRecordingNewSuccess(response.DataAsText);
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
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
            default:
                break;
        }
    }

    /// <summary>
    /// Parses the reply with MiniJSON into a dictionary and lets RecordingNewModel extract the new
    /// id. It then logs an analytics count event.
    /// </summary>
    public void OnGetRecordingNewSuccess(string response)
    {
        var json = Json.Deserialize(response) as Dictionary<string, object>;
        RecordingNewModel recModel = new RecordingNewModel();
        recModel.DeSerialize(json);
        recordedId = recModel._recording_new_id;

        //分析イベント
        AnalyticsManager.Instance.CountEventAnalyticsLog(ConstantManager.RecordFootPrint);
    }

    private void GetRecordingResponse(string m_recordingId)
    {
        // The recording id is appended directly after the API base address to form the GET URL.
        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_RECORDING_DATA) + "{0}", m_recordingId)), HTTPMethods.Get, OnGetRecordingRequestFinished);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /// <summary>
    /// Same state handling as the other callbacks. A success status clears nothing and parses
    /// nothing; only a status of 400 or higher clears the loading overlay.
    /// </summary>
    void OnGetRecordingRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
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
            default:
                break;
        }
    }

    /// <summary>
    /// Wraps a payload for JsonUtility. The mobilityId and userId initializers run on construction,
    /// so they hold the values current when the wrapper is created.
    /// </summary>
    [Serializable]
    public class Serialization<T>
    {
        [SerializeField]
        T item;
        [SerializeField]
        public int mobilityId = SingletonMonoBehaviour<MyPageManager>.Instance.SelectMoblityId;
        [SerializeField]
        public int userId = SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId;

        public Serialization(T target)
        {
            item = target;
        }
    }

    [Serializable]
    public class GetItemsData
    {
        /// <summary>
        /// DateTime.Now.ToString() uses the current culture, so the date text format depends on the
        /// device locale.
        /// </summary>
        [SerializeField]
        public string recordedDate = DateTime.Now.ToString();
        [SerializeField]
        public float startPointX = SingletonMonoBehaviour<RecordingManager>.Instance.corePartsStartPointX;
        [SerializeField]
        public float startPointY = SingletonMonoBehaviour<RecordingManager>.Instance.corePartsStartPointY;
        [SerializeField]
        public float startPointZ = SingletonMonoBehaviour<RecordingManager>.Instance.corePartsStartPointZ;
        [SerializeField]
        public float startRotateX = SingletonMonoBehaviour<RecordingManager>.Instance.corePartsStartRotateX;
        [SerializeField]
        public float startRotateY = SingletonMonoBehaviour<RecordingManager>.Instance.corePartsStartRotateY;
        [SerializeField]
        public float startRotateZ = SingletonMonoBehaviour<RecordingManager>.Instance.corePartsStartRotateZ;
        [SerializeField]
        private List<GetRecordingNewMotions> motions;

        /// <summary>
        /// Keeps the caller's list reference, so the serialized motions are whatever the list holds
        /// when ToJson runs.
        /// </summary>
        public GetItemsData(List<GetRecordingNewMotions> target)
        {
            motions = target;
        }

        public List<GetRecordingNewMotions> ToList()
        {
            return motions;
        }
    }

    /// <summary>
    /// One recorded action: the seconds since the previous action (or since start), and the action
    /// number pressed.
    /// </summary>
    [Serializable]
    public class GetRecordingNewMotions
    {
        [SerializeField]
        private float motionStartTime;
        [SerializeField]
        private int motionNum;

        public GetRecordingNewMotions(float time, int num)
        {
            motionStartTime = time;
            motionNum = num;
        }
    }

    // ====================================== APIリクエスト　======================================//
    public void OnPressRecordingButton()
    {
        // Only the first press after a reset starts recording. A second press calls _CompleteTo,
        // whose completed gauge tween ends the recording through OnComplete.
        pressRecoredCnt ++;
        if (pressRecoredCnt == 1)
        {
            Debug.LogError("Start");
            AudioManager.Instance.PlaySE(eAUDIOSE.REC_START);
            //　録画始まったら
            isRecordingStart = true;
            timer = 0;
            _Rising();
            _Blink();

            // In the tutorial, the control UI and lever hint are shown instead. The start pose and
            // motion list are left as they were.
            if (TutorialManager.Instance.m_bIsTutorial == true)
            {
                SingletonMonoBehaviour<UIManager>.Instance.SetControlUI(true);
                TutorialManager.Instance.LeverFinger();

                TutorialManager.Instance.CircleRectTran.gameObject.SetActive(false);

                PlayerMobilmoManager.Instance.m_bTutorialLever = true;
            }
            else
            {
                //録画開始時の初期位置
                corePartsStartPointX = PlayerMobilmoManager.Instance.m_MobilmoObj.transform.position.x;
                corePartsStartPointY = PlayerMobilmoManager.Instance.m_MobilmoObj.transform.position.y;
                corePartsStartPointZ = PlayerMobilmoManager.Instance.m_MobilmoObj.transform.position.z;

                //録画開始時の傾き
                corePartsStartRotateX = PlayerMobilmoManager.Instance.m_MobilmoObj.transform.localEulerAngles.x;
                corePartsStartRotateY = PlayerMobilmoManager.Instance.m_MobilmoObj.transform.localEulerAngles.y;
                corePartsStartRotateZ = PlayerMobilmoManager.Instance.m_MobilmoObj.transform.localEulerAngles.z;

                // Clearing the list here means only this session's actions are uploaded.
                DateTime _time = DateTime.Now;
                startRecordingTime = _time;
                newRecording.Clear();
            }
        }
        else
        {
            _CompleteTo();
        }
    }

    /// <summary>
    /// Accepts a press only while recording, with a nonzero action number and a nonzero timer.
    /// Because timer is 0 right after an accepted press until the next tween update, a second press
    /// in the same frame is dropped, as is a press in the same frame recording starts.
    /// </summary>
    public void OnPressAnimationButton(int count)
    {
        if (isRecordingStart == true && count != 0 && timer != 0)
        {
            actionNo = count;
            newRecording.Add(new GetRecordingNewMotions(timer, actionNo));

            //新録画 action=n
            Debug.Log(timer + "     " + actionNo);
            timer = 0;
        }
    }

    /// <summary>
    /// Destroys every object in RecMobilityList, then empties the list so it holds no references to
    /// destroyed objects.
    /// </summary>
    public void recMobDestroy()
    {
        for (int i = 0; i < RecMobilityList.Count; i++)
        {
            Destroy(RecMobilityList[i]);
        }
        RecMobilityList.Clear();
    }

    /// <summary>
    /// JSON body for a module copy outside the world scene. The initializers read singletons, but
    /// the constructor overwrites all three fields with its arguments.
    /// </summary>
    public class CopyModuleData
    {
        public int userId = SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId;
        public int mobilityId = SingletonMonoBehaviour<ApiMobilityManager>.Instance.createNewMobilityId;
        public int moduleId = SingletonMonoBehaviour<RecordingManager>.Instance.copyedModuleId;

        public CopyModuleData(int userId, int mobilityId, int moduleId)
        {
            this.userId = userId;
            this.mobilityId = mobilityId;
            this.moduleId = moduleId;
        }
    }

    /// <summary>
    /// JSON body for a module copy in the world scene. It has no mobility id, and the constructor
    /// overwrites both initializer values.
    /// </summary>
    public class CopyRecModuleDataInWorld
    {
        public int userId = SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId;
        public int moduleId = SingletonMonoBehaviour<RecordingManager>.Instance.copyedModuleId;

        public CopyRecModuleDataInWorld(int userId, int moduleId)
        {
            this.userId   = userId;
            this.moduleId = moduleId;
        }
    }

    /// <summary>
    /// Chooses the body by scene type. The world scene needs ApiNearmobManager.createdUserId &gt; 0
    /// and moduleId &gt; 0; other scenes need a logged-in user id, a nonzero new mobility id and
    /// moduleId &gt; 0. If any check fails, the method returns without sending anything.
    /// </summary>
    public void SendCopyModuleRequest(int moduleId)
    {
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
        {
            // When this check fails, no request is sent.
            if (SingletonMonoBehaviour<ApiNearmobManager>.Instance.createdUserId > 0 && moduleId > 0)
            {
                moduleCopyJson = JsonUtility.ToJson(new CopyRecModuleDataInWorld(SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId, moduleId));
            }
            else
            {
                return;
            }
        }
        else
        {
            if (SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId == 0 || SingletonMonoBehaviour<ApiMobilityManager>.Instance.createNewMobilityId == 0 || moduleId <= 0) return;
            moduleCopyJson = JsonUtility.ToJson(new CopyModuleData(SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId, SingletonMonoBehaviour<ApiMobilityManager>.Instance.createNewMobilityId, moduleId));
        }
        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_COPYMODULE_DATA))), HTTPMethods.Post, OnCopyRequestFinished);
        request.RawData = System.Text.Encoding.UTF8.GetBytes(moduleCopyJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    /// <summary>
    /// A success status resets copyedModuleId to 0. A status of 400 or higher only clears the
    /// loading overlay.
    /// </summary>
    void OnCopyRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    copyedModuleId = 0;
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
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
            default:
                break;
        }
    }

    /// <summary>
    /// A motion entry with an optional Mobilmo reference; nothing in this class fills that
    /// reference.
    /// </summary>
    [Serializable]
    public class recordingMotionData
    {
        public float motionStartTime;
        public int motionNum;
        public Mobilmo mobilmo;
        public recordingMotionData(float _motionStartTime, int _motionNum)
        {
            motionStartTime = _motionStartTime;
            motionNum = _motionNum;
        }
    }

    /// <summary>
    /// Parses a mobility and requests a copy of each child-part module that is needed. It skips ids
    /// of 0 or less, ids whose string form is a key of ModuleManager.moduleDic, and ids already
    /// handled in this pass. For example, with child ids 0, 12, 12 and 30, where "30" is already in
    /// moduleDic, only 12 is requested, once.
    /// </summary>
    public void GetModuleId(string response)
    {
        getOtherModuleIdList = new Dictionary<int, int>();
        var o = MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
        GetMobilityModel m_model = new GetMobilityModel();
        m_model.DeSerialize(o);
        foreach (var child in m_model._mobility_childParts_list)
        {
            bool idCheck = true;
            if (child.mobility_childPartsList_Module_Id <= 0)
            {
                idCheck = false;
            }
            if (idCheck == true)
            {
                foreach (KeyValuePair<string, GameObject> item in SingletonMonoBehaviour<ModuleManager>.Instance.moduleDic)
                {
                    if (child.mobility_childPartsList_Module_Id.ToString() == item.Key)
                    {
                        idCheck = false;
                    }
                }
            }
            if (child.mobility_childPartsList_Module_Id > 0
                && idCheck == true
                && !getOtherModuleIdList.ContainsKey(child.mobility_childPartsList_Module_Id))
            {
                #region コアパーツ以外のオブジェクト取得
                isGettingRecordedmodule = true;
                // copyedModuleId is set before the copy request and is reset to 0 when the copy
                // succeeds.
                RecordingManager.Instance.copyedModuleId = child.mobility_childPartsList_Module_Id;
                RecordingManager.Instance.SendCopyModuleRequest(RecordingManager.Instance.copyedModuleId);
                getOtherModuleIdList.Add(child.mobility_childPartsList_Module_Id, child.mobility_childPartsList_Module_Id);

                ApiModuleManager.Instance.GetRecordedModuleResponse(child.mobility_childPartsList_Module_Id.ToString());
            }
        }
        // This runs right after the requests are sent, not when their replies arrive.
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
        #endregion
    }

    /// <summary>
    /// childCount is read once before the loop. Unity defers Destroy to the end of the frame, so
    /// GetChild(i) still finds every child while the loop runs.
    /// </summary>
    public void DeleteGetMoudlePanelOfModuleObj()
    {
        isGettingRecordedmodule = false;
        //APIで取得したパーツのプレハブ全消去
        int childCount = SingletonMonoBehaviour<ModuleManager>.Instance.getModulePanelContent.childCount;
        for (var i = 0; i < childCount; i++)
        {
            Destroy(SingletonMonoBehaviour<ModuleManager>.Instance.getModulePanelContent.GetChild(i).gameObject);
        }
        getOtherModuleIdList.Clear();
    }

    /// <summary>
    /// Parses the mobility JSON, then passes the raw response text to
    /// MobilmoManager.reCreateMobilmo to rebuild the vehicle.
    /// </summary>
    public void CreateMobilmoInDnaPanel(string response)
    {
#region コアパーツ作成
        var o = MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
        GetMobilityModel m_model = new GetMobilityModel();
        m_model.DeSerialize(o);
#endregion
        SingletonMonoBehaviour<MobilmoManager>.Instance.reCreateMobilmo(response);
    }

    public void ClickExistingMoudleInDnaPanel()
    {
    }

    public void ClickGetNewMoudleInDnaPanel()
    {
    }
}

/// <summary>
/// Reads the champion item list into ChampionItemModel objects, keeping the server order. A null
/// dictionary leaves the list null; an empty list yields an empty list. Serialize is not supported
/// and returns null.
/// </summary>
public class GetChampionItemModel : Model
{
    public List<ChampionItemModel> _champion_itemModel_list { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _champion_itemModel_list = new List<ChampionItemModel>();
            var itemList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM);
            for (int i = 0; i < itemList.Count; i++)
            {
                ChampionItemModel m = new ChampionItemModel();
                m.DeSerialize(itemList[i]);
                _champion_itemModel_list.Add(m);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// Holds one champion entry: prize, event, scores, user details and a nested mobility model. It is
/// read-only outside the class and filled only by DeSerialize.
/// </summary>
public class ChampionItemModel : Model
{
    public string champion_item_prized_type { get; private set; }
    public string champion_item_event { get; private set; }
    public int champion_item_point { get; private set; }
    public string champion_item_prized_date { get; private set; }
    public string champion_item_user_name { get; private set; }
    public string champion_item_user_country { get; private set; }
    public float champion_item_time { get; private set; }
    public string champion_item_user_rank { get; private set; }
    public float champion_item_score { get; private set; }
    public string champion_item_createdUser_rank { get; private set; }
    public ChampionMobilityModel _champion_mobility_model { get; private set; }

    /// <summary>
    /// A null dictionary leaves every property at its default. Otherwise each property is read
    /// through JsonObject helpers under its DefsJsonKey key.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            champion_item_prized_type = JsonObject.GetStringForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_PRIZED_TYPE);
            champion_item_event = JsonObject.GetStringForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_EVENT);
            champion_item_point = JsonObject.GetIntegerForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_POINT);
            champion_item_time = JsonObject.GetFloatForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_TIME);
            champion_item_prized_date = JsonObject.GetStringForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_PRIZED_DATE);
            champion_item_user_name = JsonObject.GetStringForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_USER_NAME);
            champion_item_user_country = JsonObject.GetStringForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_USER_COUNTRY);
            champion_item_user_rank = JsonObject.GetStringForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_USER_RANK);
            champion_item_score = JsonObject.GetFloatForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_USER_SCORE);
            champion_item_createdUser_rank = JsonObject.GetStringForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_USER_RANK);

            // A new ChampionMobilityModel is created for each parse and filled from the nested
            // mobility dictionary.
            _champion_mobility_model = new ChampionMobilityModel();
            var mobilityItemDict = JsonObject.GetJsonDicForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY);
            _champion_mobility_model.DeSerialize(mobilityItemDict);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
