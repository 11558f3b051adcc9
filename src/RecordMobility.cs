/*
 * Handles tapping another user's recorded Mobility in the world and switching between the world
 * and the DNA screen. Each LateUpdate polls for a click, and a hit that qualifies goes to
 * Encounter. Encounter stores the selection on PlayerMobilmoManager and ApiReactionManager, sends
 * the encounter requests and opens the DNA screen through MoveToDna. From the DNA screen,
 * CloseMobilmoDnaUI returns to the world. MobilityCopy instead uses the stored selection to fetch
 * that Mobility's data, and OnGetCopyedMobilitySuccess then moves to the create scene with its
 * core parts. Pending reactions are sent on either way out.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecordMobility : MonoBehaviour
{

    public Transform m_MobilityArea;
    public GameObject Controller;

    /// <summary>
    /// Set by Encounter to the first entry of RecordingManager's mobilityJsonArray.
    /// </summary>
    public string MobilityJson;

    public GameObject[] FakeMob;

    /// <summary>
    /// Holds the selected object only during MobilityCopy and is set back to null after it is
    /// destroyed.
    /// </summary>
    public GameObject m_CopyObj;

    /// <summary>
    /// Root of the DNA screen; it is shown and hidden together with the DNA UI, and it rebuilds the
    /// encountered Mobilmo in the radar or in the world.
    /// </summary>
    [SerializeField]
    private MobilmoDnaController m_mobilmoDnaController;

    private Transform[] corePastsChildTra;

    [SerializeField]
    private UnityEngine.UI.Text Rank;

    [SerializeField]
    private UnityEngine.UI.Text MobilityName;

    [SerializeField]
    private UnityEngine.UI.Text UserName;

    //リアクション情報
    [SerializeField]
    private UnityEngine.UI.Text Reaction;

    void LateUpdate()
    {

        SelectedNearMob();

    }

    /// <summary>
    /// Acts only on the frame the left mouse button goes down in the world scene. Taps on
    /// selectable GUI, misses, and colliders tagged Goal or Untagged are ignored.
    /// </summary>
    public void SelectedNearMob()
    {

        if (Input.GetMouseButtonDown(0) && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
        {

            if (SingletonMonoBehaviour<UIManager>.Instance.IsGUIHitSelectable())
            {
                return;
            }

            Transform hitCollider = SingletonMonoBehaviour<RayManager>.Instance.GetRayTrans(SingletonMonoBehaviour<CameraManager>.Instance.MainCamera);

            if (hitCollider == null)
            {
                return;
            }

            if (hitCollider.tag == "Goal" || hitCollider.tag == "Untagged")
            {
                return;
            }

            //見つかったパーツがMobilityだった場合
            if (hitCollider.GetComponent<Parts>() && hitCollider.GetComponent<Parts>().nearmobObjectName != null)
            {

                // A hit counts as an encounter only when the part has a non-null nearmobObjectName
                // and its nearMobool flag is set.
                if (hitCollider.GetComponent<Parts>().nearMobool)
                {
                    //体験画面へ推移する処理へ記述
                    Encounter(hitCollider);

                }

            }

        }

    }

    public void Encounter(Transform recordMob)
    {
        // Hits not under a Mobilmo, and any tap while AI mode is on, are dropped before any state
        // changes.
        if (recordMob.GetComponentInParent<Mobilmo>() == null)
        {
            return;
        }

        if (SingletonMonoBehaviour<AIMode>.Instance.AIFlagMode)
        {
            return;
        }

        Parts parts = recordMob.GetComponent<Parts>();
        // The selection is stored before the tutorial check below, so a tutorial tap that is
        // turned away still leaves it set.
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.selectingcopyObj = recordMob.gameObject;

        // Requires mobilityJsonArray to hold at least one entry.
        MobilityJson = SingletonMonoBehaviour<RecordingManager>.Instance.mobilityJsonArray[0];

        SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj = recordMob.GetComponentInParent<Mobilmo>().gameObject;

        if(SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            // During the tutorial only the Mobilmo with id -2 goes on; taps on any other stop here
            // and send no request.
            if (SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId != -2)
            {
                return;
            }
        }

        // The encounter request uses the tapped part's mobilityId, while the later calls use the
        // Mobilmo's mobilmoId.
        SingletonMonoBehaviour<ApiEventManager>.Instance.SendEncountRequest(SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId, parts.mobilityId);

        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.EncountMobility);

        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            // The tutorial logs event history for the world Mobilmo, rebuilds the tapped one in
            // the radar, advances the tutorial text and hides the highlight circle.
            SingletonMonoBehaviour<ApiEventManager>.Instance.SendEventhistoryRequest(SingletonMonoBehaviour<MobilmoManager>.Instance.worldMobilmoObj.GetComponent<Mobilmo>().mobilmoId,
                1, 0f, 0f, 100);
            m_mobilmoDnaController.ReCreateMobilmoInRader(SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj);
            SingletonMonoBehaviour<TutorialManager>.Instance.NextWard();
            SingletonMonoBehaviour<TutorialManager>.Instance.CircleRectTran.gameObject.SetActive(false);
        }
        else
        {
            // Outside the tutorial, the recorded Mobility is requested by mobilmoId and rebuilt in
            // the world by a coroutine that runs on this component, so the rebuild stops if this
            // GameObject is deactivated.
            SingletonMonoBehaviour<ApiDnaManager>.Instance.dnaPanelText[1].enabled = false;
            SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld = true;

            SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetRecordedMobilityResponse(SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId.ToString(), false, false);
            StartCoroutine(m_mobilmoDnaController.ReCreateMobilmoInWorld(SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId.ToString()));
        }

        //エンカウントしたモビリティの所属ユーザ名を取得し保存する
        SingletonMonoBehaviour<ApiNearmobManager>.Instance.createdUserId = SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().m_nearMobUserId;

        SingletonMonoBehaviour<PrizedManager>.Instance.getBackPackPrized(SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId);

        // MoveToDna runs after both branches and reads selectRecMobilmoObj, so that assignment has
        // to come first.
        MoveToDna();

    }

    /// <summary>
    /// Hides the world content and the recording controller, then shows the DNA controller and
    /// every DNA UI element. It also makes sure the mobility camera is on and resets the radar
    /// selection to 0. Last, it requests reactions and shows the owner's name for the selected
    /// Mobilmo.
    /// </summary>
    public void MoveToDna()
    {
        SingletonMonoBehaviour<WorldManager>.Instance.Contents.gameObject.SetActive(false);
        SingletonMonoBehaviour<RecordingManager>.Instance.Controller.SetActive(false);
        m_mobilmoDnaController.gameObject.SetActive(true);

        foreach (GameObject ui in SingletonMonoBehaviour<WorldManager>.Instance.DnaUiList)
        {
            ui.SetActive(true);
        }

        if (!SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.GetComponent<Camera>().enabled)
        {
            SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.GetComponent<Camera>().enabled = true;
        }

        SingletonMonoBehaviour<ApiRaderManager>.Instance.selectedModId = 0;

        SingletonMonoBehaviour<ApiReactionManager>.Instance.GetReactionResponse(SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId.ToString());
        m_mobilmoDnaController.userNameText.text = SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().m_userName;
    }

    /// <summary>
    /// Closes the module panel and goes back to the DNA UI, clearing the recorded-module flag and
    /// having RecordingManager delete the panel's module object.
    /// </summary>
    public void CloseRecMobilityUI()
    {
        SingletonMonoBehaviour<ApiDnaManager>.Instance.dnaPanelText[1].enabled = false;
        SingletonMonoBehaviour<WorldManager>.Instance.GetModulePanel.SetActive(false);
        m_mobilmoDnaController.gameObject.SetActive(true);
        foreach (GameObject ui in SingletonMonoBehaviour<WorldManager>.Instance.DnaUiList)
        {
            ui.SetActive(true);
        }

        SingletonMonoBehaviour<RecordingManager>.Instance.isGettingRecordedmodule = false;
        SingletonMonoBehaviour<RecordingManager>.Instance.DeleteGetMoudlePanelOfModuleObj();
    }

    /// <summary>
    /// Reverse of MoveToDna: it sends pending reactions first, removes the blur, resumes motion
    /// playback, clears copyedMobilityId and restores the world UI.
    /// </summary>
    public void CloseMobilmoDnaUI()
    {
        //リアクションの送信をここでする　
        SingletonMonoBehaviour<ApiReactionManager>.Instance.sendAllReaction();

        SingletonMonoBehaviour<CameraManager>.Instance.SetBlur(false, 0.6f);

        SingletonMonoBehaviour<MotionManager>.Instance.isPlaying = true;

        SingletonMonoBehaviour<RecordingManager>.Instance.copyedMobilityId = 0;

        m_mobilmoDnaController.gameObject.SetActive(false);
        foreach (GameObject ui in SingletonMonoBehaviour<WorldManager>.Instance.DnaUiList)
        {
            ui.SetActive(false);
        }
        SingletonMonoBehaviour<WorldManager>.Instance.Contents.gameObject.SetActive(true);
        SingletonMonoBehaviour<RecordingManager>.Instance.Controller.SetActive(true);
        SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld = false;

        // In the world scene the mobility camera stays on only during the tutorial; in other
        // scenes it is left as it was.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
        {
            if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
            {
                SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;
            }
            else
            {
                SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = false;
            }
        }
    }

    /// <summary>
    /// The order matters. The copy target comes from selectingcopyObj, which Encounter set, and its
    /// mobilityId is read before the objects are destroyed. GetCopyedMobilityId then reads
    /// copyedMobilityId.
    /// </summary>
    public void MobilityCopy()
    {
        //リアクションの送信をここでする　
        SingletonMonoBehaviour<ApiReactionManager>.Instance.sendAllReaction();

        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.Init();

        SingletonMonoBehaviour<CreateManager>.Instance.GetComponent<DoubleTapPartsScaling>().Reset();

        m_CopyObj = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.selectingcopyObj;
        SingletonMonoBehaviour<RecordingManager>.Instance.copyedMobilityId = m_CopyObj.GetComponent<Parts>().mobilityId;


        //キャプチャで表示されているオブジェクトの破棄
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.DestroyNearmobObject();
        // Unity's Destroy takes effect at the end of the frame; the references are cleared at once
        // so that later code sees null.
        Destroy(SingletonMonoBehaviour<CreateManager>.Instance.m_Core);
        Destroy(SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.mobilityObject);

        Destroy(m_CopyObj);
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.mobilityObject = null;
        m_CopyObj = null;

        //Createシーンからmobilityのデータを取る。
        GetCopyedMobilityId();
    }

    //モビリティーのコア情報を取得
    private void GetCopyedMobilityId()
    {

        // Builds a GET request with mobilityId as its only parameter and content type, uuid, user
        // agent and auth key headers from APIManager; only a success callback is given.
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("mobilityId", SingletonMonoBehaviour<RecordingManager>.Instance.copyedMobilityId.ToString());

        //ヘッダー情報
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add(SingletonMonoBehaviour<APIManager>.Instance.contentTypeName, SingletonMonoBehaviour<APIManager>.Instance.contentType);
        headers.Add(SingletonMonoBehaviour<APIManager>.Instance.uuidName, SingletonMonoBehaviour<APIManager>.Instance.uuid);
        headers.Add(SingletonMonoBehaviour<APIManager>.Instance.userAgentName, SingletonMonoBehaviour<APIManager>.Instance.userAgent);
        headers.Add(SingletonMonoBehaviour<APIManager>.Instance.authkeyName, SingletonMonoBehaviour<APIManager>.Instance.authkey);

        SingletonMonoBehaviour<WWWManager>.Instance.Connect(WWWConst.WWWLIST.API_GET_MOBILITY_DATA, WWWConst.WWWCONNECTTYPE.GET, null, parameters, headers, OnGetCopyedMobilitySuccess, null, false, false);

    }

    void OnGetCopyedMobilitySuccess(WWW www)
    {

        // The response body is parsed with MiniJSON into a dictionary, which GetMobilityModel then
        // reads its fields from.
        Dictionary<string, object> responseDataTable = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
        GetMobilityModel copymodel = new GetMobilityModel();
        copymodel.DeSerialize(responseDataTable);

        //CreateManagerの保存しているものをコピー元モビリティーのものにして
        SingletonMonoBehaviour<CreateManager>.Instance.ChangeCreateType(CreateTypeExtensions.TypeNo(eCreateType.MOBILMO));
        // Switches CreateManager to Mobilmo creation and selects the copied Mobility's core parts
        // by name before the scene change.
        SingletonMonoBehaviour<CreateManager>.Instance.selectCopyCoreParts(copymodel.mobility_coreParts_Name);

        SingletonMonoBehaviour<CameraManager>.Instance.SetBlur(false, 0.6f); 

        //シーン遷移
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CREATE);

        // After the scene change, the core-select panel at index 0 is cleared and hidden when the
        // create type is CORE; otherwise the panel at index 1 is.
        if (SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.CORE)
        {
            SingletonMonoBehaviour<MyPageManager>.Instance.createPanel[0].transform.GetComponent<CoreSelect>().DestoryAllCoreObj();
            SingletonMonoBehaviour<MyPageManager>.Instance.createPanel[0].SetActive(false);
        }
        else
        {
            SingletonMonoBehaviour<MyPageManager>.Instance.createPanel[1].transform.GetComponent<CoreSelect>().DestoryAllCoreObj();
            SingletonMonoBehaviour<MyPageManager>.Instance.createPanel[1].SetActive(false);
        }

        SingletonMonoBehaviour<CreateManager>.Instance.gameObject.SetActive(true);

    }

    /// <summary>
    /// Stores NPCMob as 1 in PlayerPrefs, hides the controller and opens the recorded-mobility
    /// scene.
    /// </summary>
    private void _DispRecordWindow()
    {
        PlayerPrefs.SetInt("NPCMob", 1);

        Controller.SetActive(false);

        //ページへ移動する　登録済情報拾って表示する
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.RECMOBILITY);
    }
}
