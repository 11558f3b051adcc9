/*
 * Runs the rader screen. Enabling it fetches a mobilmo list from ApiRaderManager, discards the old
 * rader objects and resets the panel and tab buttons. A click on a mobilmo part switches to the
 * DNA view, and DisplayRaderUI switches back; isMobilmoDna tracks which view is shown. Pointer
 * down and drag move ApiRaderManager.raderArea with the pointer, and ClampToWindow limits its
 * local position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RaderController : MonoBehaviour, IPointerDownHandler, IDragHandler {
    [SerializeField]
    private Sprite[] buttonSprite;
    [SerializeField]
    private UnityEngine.UI.Button newBilmoButton;
    [SerializeField]
    private UnityEngine.UI.Button likeRankingButton;
    [SerializeField]
    private GameObject[] mobimoDnaPanel;
    [SerializeField]
    private GameObject[] raderUI;

    /// <summary>
    /// True while the DNA view replaces the rader UI; it blocks new selections in Update and tells
    /// OnEnable to restore raderUI.
    /// </summary>
    private bool isMobilmoDna;
    private Vector3 dragedPos;
    private Vector3 originalLocalPointerPosition;
    private Vector3 originalPanelLocalPosition;
    private RectTransform panelRectTransform;
    private bool isMove;

    void OnEnable() {
        // If the controller was disabled while in the DNA view, or DisplayRaderUI ran outside
        // BILMO_RADER, the rader UI is switched back on here.
        if (isMobilmoDna)
        {
            for (int a = 0; a < raderUI.Length; a++)
            {
                raderUI[a].SetActive(true);
            }
            isMobilmoDna = false;
        }
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
        GetNewBilmoData();
        InitializationRaderPanel();
    }

    /// <summary>
    /// Recentres the rader area and gives the new-bilmo tab the selected sprite and offset, the
    /// same look ClickNewBilmo sets.
    /// </summary>
    private void InitializationRaderPanel() {
        SingletonMonoBehaviour<ApiRaderManager>.Instance.raderArea.GetComponent<RectTransform>().localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        newBilmoButton.GetComponent<Image>().sprite = buttonSprite[1];
        newBilmoButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(110.0f, 56.0f);
        likeRankingButton.GetComponent<Image>().sprite = buttonSprite[0];
        likeRankingButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(90.0f, 3.0f);
    }

    void Update() {
        // Selection needs a fresh left press in the BILMO_RADER scene while the DNA view is
        // closed.
        if (Input.GetMouseButtonDown(0) && SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.BILMO_RADER && !isMobilmoDna) {
            Transform selectedMobilmoInfo = SingletonMonoBehaviour<RayManager>.Instance.GetRayTransInRader(SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera);

            if (selectedMobilmoInfo == null)
            {
                return;
            }

            // Only a hit carrying a Parts component selects anything; its parent Mobilmo supplies
            // the id that is stored, rebuilt in the DNA panel and used for the reaction request.
            if (selectedMobilmoInfo != null && selectedMobilmoInfo.GetComponent<Parts>())
            { 
                SingletonMonoBehaviour<ApiRaderManager>.Instance.selectedModId = selectedMobilmoInfo.GetComponentInParent<Mobilmo>().mobilmoId;

                mobimoDnaPanel[1].GetComponent<MobilmoDnaController>().ReCreateMobilmoInRader(selectedMobilmoInfo.GetComponentInParent<Mobilmo>().gameObject); 

                SingletonMonoBehaviour<ApiReactionManager>.Instance.GetReactionResponse(SingletonMonoBehaviour<ApiRaderManager>.Instance.selectedModId.ToString());

                HideRaderUI();
            }
        }
    }

    /// <summary>
    /// Sets isMobilmoDna first, then hides every rader mobilmo, shows all DNA panels and hides the
    /// rader UI.
    /// </summary>
    private void HideRaderUI() {
        isMobilmoDna = true;

        foreach (GameObject raderMobList in SingletonMonoBehaviour<ApiRaderManager>.Instance.raderObjList)
        {
            raderMobList.SetActive(false);
        }

        for (int a = 0; a < mobimoDnaPanel.Length; a++)
        {
            mobimoDnaPanel[a].SetActive(true);

        }

        for (int a = 0; a < raderUI.Length; a++)
        {
            raderUI[a].SetActive(false); 
        }
    }

    /// <summary>
    /// Pending reactions are sent and the rebuilt DNA objects deleted before the DNA panels close.
    /// The rader view is restored only in the BILMO_RADER scene; otherwise isMobilmoDna stays true
    /// until OnEnable.
    /// </summary>
    public void DisplayRaderUI()
    {
        SingletonMonoBehaviour<ApiDnaManager>.Instance.dnaPanelText[1].enabled = false;
        SingletonMonoBehaviour<ApiReactionManager>.Instance.sendAllReaction();
        
        mobimoDnaPanel[1].GetComponent<MobilmoDnaController>().DeleteCreatedObjectInRaderOfDna();

        for (int a = 0; a < mobimoDnaPanel.Length; a++)
        {
            mobimoDnaPanel[a].SetActive(false);
        }

        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.BILMO_RADER)
        {
            foreach (GameObject raderCircle in SingletonMonoBehaviour<ApiRaderManager>.Instance.raderArea.GetComponent<RaderCirclesMover>().CircleObjs)
            {
                raderCircle.SetActive(true);
            }
             
            foreach (GameObject raderMobList in SingletonMonoBehaviour<ApiRaderManager>.Instance.raderObjList) {

                raderMobList.SetActive(true); 
                foreach (Module childMobilmoMoudle in raderMobList.GetComponentsInChildren<Module>()) {

                    // Replays each Module's animation on return; every Module under a rader
                    // mobilmo needs an Animation component, or GetComponent returns null and Play
                    // throws.
                    childMobilmoMoudle.gameObject.GetComponent<Animation>().Play();
                }
            }
            
            for (int a = 0; a < raderUI.Length; a++)
            {
                raderUI[a].SetActive(true);
            }
            isMobilmoDna = false;
        }
    }

    /// <summary>
    /// The selected tab gets sprite 1 and the larger x offset of 110; the other tab gets sprite 0
    /// and 90.
    /// </summary>
    public void ClickNewBilmo(Button newBilmoButton) {
        newBilmoButton.GetComponent<Image>().sprite = buttonSprite[1];
        newBilmoButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(110.0f, 56.0f);
        likeRankingButton.GetComponent<Image>().sprite = buttonSprite[0];
        likeRankingButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(90.0f, 3.0f);
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
        GetNewBilmoData();
    }

    /// <summary>
    /// Requests the list with argument 0 and then destroys the current rader objects; the
    /// like-ranking path does the same with 2.
    /// </summary>
    private void GetNewBilmoData() {
        SingletonMonoBehaviour<ApiRaderManager>.Instance.GetRaderResponse(0);
        DestoryRaderMobilmoObject();
    }

    public void ClickLikeRanking(Button likeButton) {
        newBilmoButton.GetComponent<Image>().sprite = buttonSprite[0];
        newBilmoButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(90.0f, 56.0f);
        likeButton.GetComponent<Image>().sprite = buttonSprite[1];
        likeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(110.0f, 3.0f);
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
        GetLikeRankingData();
    }

    private void GetLikeRankingData() {
        SingletonMonoBehaviour<ApiRaderManager>.Instance.GetRaderResponse(2); 
        DestoryRaderMobilmoObject(); 
    }

    public void DestoryRaderMobilmoObject() {
        // The count is reset even when the list is already empty and the method returns early.
        SingletonMonoBehaviour<ApiRaderManager>.Instance.raderMobCnt = 0;
        
        if (SingletonMonoBehaviour<ApiRaderManager>.Instance.raderObjList.Count == 0) {
            return;        
        }
        
        foreach (GameObject raderMobList in SingletonMonoBehaviour<ApiRaderManager>.Instance.raderObjList) {
            Destroy(raderMobList);
        }
        
        // Destroy only takes effect at the end of the frame, so the list is cleared to stop later
        // loops from reactivating objects being destroyed.
        SingletonMonoBehaviour<ApiRaderManager>.Instance.raderObjList.Clear();
    }

    /// <summary>
    /// Leaving the screen destroys all rader mobilmo objects, so OnEnable always starts from an
    /// empty list.
    /// </summary>
    void OnDisable() {
        DestoryRaderMobilmoObject();
    }

    public void OnDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData); 
    } 
    
    public void OnPointerDown(PointerEventData data) {
        RectTransform panelRectTransform = SingletonMonoBehaviour<ApiRaderManager>.Instance.raderArea.GetComponent<RectTransform>();
        // Stores the panel's world position, not its local one, together with the pointer's world
        // point on the panel plane; SetDraggedPosition offsets from both.
        originalPanelLocalPosition = panelRectTransform.position;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(panelRectTransform, data.position, data.pressEventCamera, out originalLocalPointerPosition); 
    } 
    
    private void SetDraggedPosition(PointerEventData eventData) {
        RectTransform panelRectTransform = SingletonMonoBehaviour<ApiRaderManager>.Instance.raderArea.GetComponent<RectTransform>();
        Vector3 localPointerPosition; 
        
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(panelRectTransform, eventData.position, eventData.pressEventCamera, out localPointerPosition)) {
            // For example, a pointer pressed at world x 100 and dragged to 130 moves the panel 30
            // units right of where it started.
            Vector3 offset = localPointerPosition - originalLocalPointerPosition;
            panelRectTransform.position = originalPanelLocalPosition + offset;
        }
        // Runs even when the pointer falls outside the panel plane and no move happens.
        ClampToWindow();
    }

    private void ClampToWindow() {
        RectTransform panelRectTransform = SingletonMonoBehaviour<ApiRaderManager>.Instance.raderArea.GetComponent<RectTransform>(); 
        Vector3 pos = panelRectTransform.localPosition; 

        // Limits local x to the range -1000 to 1228 and y to -720 to 644; for example, a drag to
        // local x 1500 is pulled back to 1228.
        pos.x = Mathf.Clamp(panelRectTransform.localPosition.x, -1000.0f, 1228.0f); 
        pos.y = Mathf.Clamp(panelRectTransform.localPosition.y, -720.0f, 644.0f);
        panelRectTransform.localPosition = pos;
    }
}
