/*
 * Drives the my-page screen: button handlers move the app to other scenes through the shared
 * singleton managers, and setters write the heart, medal and reaction counters. Most handlers
 * return at once during the tutorial; several first run a network check and end with an analytics
 * tap log. The action-set path and WaitActionMobilmoInWorld are coroutines that poll a singleton
 * field each frame until a requested mobilmo object appears, then hand it to mobilmoAction.
 * OnMoveToBilmoList and CloseMyPageDnaPanel form a pair: the first opens the DNA view for the
 * current mobilmo and shows mypageDnaCloseButton, the second tears that view down and returns to
 * the previous scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MyPageContents : MonoBehaviour
{
    public GameObject MobilmoObj;
    public Button WorldButton;
    public UnityEngine.EventSystems.EventTrigger WorldButtonEvent;
    public Button HeartButton;
    public CanvasGroup ReactionPanel;
    public Button[] TopMenus;
    public MypageMenuItem PartslistItem;
    public MyPageCounters Counters;
    public MyPageMenuBar MenuBar;
    public MyPageBackground Background;
    public MobilmoAction mobilmoAction;
    [SerializeField]
    private MobilmoDnaController m_mobilmoDnaController;
    [SerializeField]
    private GameObject mypageDnaCloseButton;
    /// <summary>
    /// Visibility flag for ReactionPanel, flipped by ShowSwitchReactionPanel; it starts false to
    /// match the alpha of 0 set in Start.
    /// </summary>
    private bool m_bActive;
    [SerializeField]
    public Text mobilmoCntText;

    /// <summary>
    /// No tutorial guard here, so this route also works during the tutorial; it also clears
    /// WorldManager.isActionSettingInWorld.
    /// </summary>
    public void OnMoveToWorld()
    {
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        SingletonMonoBehaviour<MyPageManager>.Instance.returnWorldPage();
        SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld = false;
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.MoveToWorldEvent);
    }

    public void OnFaceMarkReactionShow()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        ShowSwitchReactionPanel();
    }

    public void OnMoveToPartsList()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();

        // Menu icon 0 is lit here; MyPageMenuBar uses indices 1 to 4 for its own routes.
        SingletonMonoBehaviour<MyPageManager>.Instance.ActivateMenuIcon(0);
        SingletonMonoBehaviour<MyPageManager>.Instance.openActionPartsPanel();
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.ACTIONPARTSPANEL);
        SingletonMonoBehaviour<ModuleManager>.Instance.HideActionPartsListMenuButton();
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.MoveToPartsListEvent);
    }

    public void OnMoveToActionSet()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        // The loading overlay set here is cleared only at the end of SetMobilmo, once the
        // requested mobilmo object exists.
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
        mobilmoAction.m_bFromMyPage = true;
        // The coroutine is started by its name string, so renaming SetMobilmo without updating
        // this string stops it from starting.
        StartCoroutine("SetMobilmo");
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.MoveToActionSetEvent);
    }

    /// <summary>
    /// Requests the current my-page mobilmo by id, then waits one frame at a time until
    /// PlayerMobilmoManager exposes its object. The original mobilmo and that object are passed to
    /// mobilmoAction before the scene moves to ACTIONPARTSSET.
    /// </summary>
    IEnumerator SetMobilmo()
    {
        SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMobilityResponse(SingletonMonoBehaviour<MyPageManager>.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId.ToString(), true, false);
        while (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.mobilityObject == null){
            yield return new WaitForEndOfFrame();
        }

        GameObject selectMobilmo = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.mobilityObject;
        mobilmoAction.m_OriginMobilmo = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo;
        mobilmoAction.m_CopyMobilmoObj = selectMobilmo;
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.ACTIONPARTSSET);
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
    }

    /// <summary>
    /// Public coroutine that callers must run with StartCoroutine. It requests the player's mobilmo
    /// and polls MobilmoManager.recordedChildPartsObj instead of PlayerMobilmoManager, then hides
    /// the UI once mobilmoAction has both references.
    /// </summary>
    public IEnumerator WaitActionMobilmoInWorld()
    {
        SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMobilityResponse(SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo.mobilmoId.ToString(), true, false);
        while (SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj == null)
        {
            yield return new WaitForEndOfFrame();
        }
        mobilmoAction.m_OriginMobilmo = SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj.GetComponent<Mobilmo>();
        mobilmoAction.m_CopyMobilmoObj = SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj;
        SingletonMonoBehaviour<UIManager>.Instance.UIHide(true);
    }

    public void OnMoveToBilmoList()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        SingletonMonoBehaviour<ApiDnaManager>.Instance.dnaPanelText[1].enabled = false;

        // Sends an encounter request pairing the logged-in user id with the id of the mobilmo
        // currently shown on my page.
        SingletonMonoBehaviour<ApiEventManager>.Instance.SendEncountRequest(SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId, SingletonMonoBehaviour<MyPageManager>.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId);

        string protoMobilmoType = SingletonMonoBehaviour<RecordingManager>.Instance.mobilityJsonArray[0];
        // selectRecMobilmoObj must be set before the next steps, because they read both the
        // mobilmo to rebuild and its m_nearMobUserId from it.
        SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj = SingletonMonoBehaviour<MyPageManager>.Instance.CurrentMobility;

        m_mobilmoDnaController.ReCreateMobilmoInRader(SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj);
        SingletonMonoBehaviour<ApiNearmobManager>.Instance.createdUserId = SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().m_nearMobUserId;

        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MOBILITY_DNA);

        // The mobility camera is turned on only if it is off, so the rebuilt mobilmo is visible in
        // the DNA view.
        if (!SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.GetComponent<Camera>().enabled)
        {
            SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.GetComponent<Camera>().enabled = true;
        }
        m_mobilmoDnaController.userNameText.text = PlayerPrefs.GetString("userName");

        // The DNA-specific setup runs only if the scene change above actually left the scene at
        // MOBILITY_DNA. It then resets selectedModId to 0, requests reactions for the selected
        // mobilmo, hides the world's first DNA UI element and shows the my-page close button.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MOBILITY_DNA)
        {
            SingletonMonoBehaviour<ApiRaderManager>.Instance.selectedModId = 0;
            Debug.LogError("#####"+SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId);
            SingletonMonoBehaviour<ApiReactionManager>.Instance.GetReactionResponse(SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId.ToString());
            m_mobilmoDnaController.userNameText.text = PlayerPrefs.GetString("userName");

            SingletonMonoBehaviour<WorldManager>.Instance.DnaUiList[0].SetActive(false);
            mypageDnaCloseButton.SetActive(true);
        }
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.MoveToBilmoListEvent);
    }

    /// <summary>
    /// Counterpart to OnMoveToBilmoList: pending reactions are sent before the rebuilt objects are
    /// deleted and the DNA controller and close button are hidden.
    /// </summary>
    public void CloseMyPageDnaPanel()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        SingletonMonoBehaviour<ApiReactionManager>.Instance.sendAllReaction();
        m_mobilmoDnaController.DeleteCreatedObjectInRaderOfDna();
        m_mobilmoDnaController.gameObject.SetActive(false);
        mypageDnaCloseButton.SetActive(false);

        // Returns to whatever scene SceneManager reports as previous, not to a fixed scene.
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(SingletonMonoBehaviour<SceneManager>.Instance.PreviousTo());
    }

    public void OnMoveToDna()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        SingletonMonoBehaviour<ApiDnaManager>.Instance.clickDnaFamilyTreeButton();
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MOBILITY_DNA);
    }

    public void OnMoveToNameEdit()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.NAMEEDIT);
    }

    public void OnMoveToDelete()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MOBILITY_DELEETE);
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.DeleteMobilmoEvent);
    }

    /// <summary>
    /// Only alpha changes, so interactable and blocksRaycasts keep their values. Starting from
    /// m_bActive false, the first call shows the panel and the second hides it.
    /// </summary>
    public void ShowSwitchReactionPanel()
    {
        m_bActive = !m_bActive;
        if (m_bActive)
        {
            ReactionPanel.alpha = 1;
        }
        else
        {
            ReactionPanel.alpha = 0;
        }
    }

    public void SetHeartCount(int count)
    {
        Counters.Heart.text = count.ToString();
    }

    public void SetMedalCount(int count)
    {
        Counters.Medal.text = count.ToString();
    }

    public void SetMedalCountPlus()
    {
        // Counts up from the displayed text rather than a stored number; int.Parse throws
        // FormatException if the medal text is not an integer.
        int medal = int.Parse(Counters.Medal.text) + 1;
        Counters.Medal.text = medal.ToString();
    }

    public void SetReactionCount(int index, int count)
    {
        // index must lie within Counters.Reactions, or the array access throws.
        Counters.Reactions[index].text = count.ToString();
    }

    /// <summary>
    /// Each time this object is enabled, MyPageManager is told to activate all of its items.
    /// </summary>
    private void OnEnable()
    {
        SingletonMonoBehaviour<MyPageManager>.Instance.ActiveItemsAll(true);
    }

    /// <summary>
    /// Hides the reaction panel at start so its alpha agrees with m_bActive being false.
    /// </summary>
    void Start()
    {
        ReactionPanel.alpha = 0;
    }
}
