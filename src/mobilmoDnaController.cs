/*
 * Shows one vehicle (a Mobilmo) in a detail panel, gives each of its modules a clickable tile, and
 * on a tile click rebuilds, from JSON, the list of vehicles returned for that module.
 * ReCreateMobilmoInRader copies a vehicle already in the scene. ReCreateMobilmoInWorld asks
 * ApiMobilityManager for one and polls MobilmoManager until it appears. Both fill the name, prize
 * and rank widgets and the module tiles. ClickDnaModule sets isClicked and sends the module
 * request, and reCreateDnaMobilmo assembles each returned vehicle part by part before clearing
 * that flag. Update grows the result panel as the list is scrolled to its bottom, and OnEnable and
 * OnDisable cache and restore the panel's size.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class MobilmoDnaController : MonoBehaviour
{
    // Use this for initialization
    void OnEnable()
    {
        // Opening scrolls the vehicle list back to the top, since 1 is the top of a vertical
        // ScrollRect.
        dnaMobilmoArea.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1.0f;

        // The panel's starting y position and height are cached on every enable, and
        // ResetScollRect puts them back. This keeps Update's growth of the panel from piling up
        // across openings, and ResetScollRect must not run before the first OnEnable has set
        // mobilmoDnaPanelTrans.
        mobilmoDnaPanelTrans = mobilmoDnaPanelScroll.GetComponent<RectTransform>();
        originalMobilmoDnaPanelPosY = mobilmoDnaPanelTrans.localPosition.y;
        originalMobilmoDnaPanelSizeDeltaY = mobilmoDnaPanelTrans.sizeDelta.y;

        dnaScollPosY = mobilmoDnaPanelScroll.transform.GetChild(0).GetComponent<RectTransform>().localPosition.y;

        Debug.LogError(dnaScollPosY);

        // In the radar scene the creator name is refreshed from the vehicle already shown, so
        // raderMobilmoObject is expected to have been set by an earlier ReCreate call.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.BILMO_RADER)
        {
            userNameText.text = raderMobilmoObject.GetComponent<Mobilmo>().m_userName;
        }

		// During the tutorial the module hint panel is shown every time this panel opens, and
		// TutorialGetModuleOk hides it again.
		if(SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial){

			TutorialGetModulePanel.SetActive (true);
		}
    }
	// Use this for initialization
	void Start () {

    }

    /// <summary>
    /// Parent of the large vehicle preview. Its nearest ScrollRect ancestor is the one that
    /// OnEnable, Update and reCreateDnaMobilmo read and move.
    /// </summary>
    [SerializeField]
    private Transform dnaMobilmoArea;

    /// <summary>
    /// Holds one button tile per module of the shown vehicle. Of the methods here, only
    /// DeleteCreatedObjectInRaderOfDna empties it.
    /// </summary>
    [SerializeField]
    private Transform dnaOriginalArea;

    /// <summary>
    /// Holds the tiles of the vehicles rebuilt by reCreateDnaMobilmo. ClickDnaModule and both
    /// delete methods empty it.
    /// </summary>
    [SerializeField]
    private Transform dnaCobilmoArea;

    /// <summary>
    /// Holds one entry per prize id of the shown vehicle, rebuilt by both ReCreate methods.
    /// </summary>
    [SerializeField]
    private Transform dnaEmblemArea;

    private int m_moduleCount;

    [HideInInspector]
    public Vector3 moduleScale;

    /// <summary>
    /// Tile prefab for a module. Its first child carries the label Image, and that child's own
    /// first child carries the label Text.
    /// </summary>
    [SerializeField]
    private GameObject areaObj;

    /// <summary>
    /// Tile prefab for a rebuilt vehicle. Its first child must carry the Text that shows the
    /// vehicle name.
    /// </summary>
    [SerializeField]
    private GameObject mobilmoAreaObj;

    /// <summary>
    /// Prefab for one prize entry. It needs children named Image and Text.
    /// </summary>
    [SerializeField]
    private GameObject emblemAreaObj;

    /// <summary>
    /// The vehicle currently in the preview: a clone in the radar path, or the object
    /// MobilmoManager recorded in the world path. ClickLikeButton reads its creator id, and
    /// DeleteCreatedObjectInRaderOfDna destroys it.
    /// </summary>
    [HideInInspector]
    public GameObject raderMobilmoObject;

    private Vector3 originMobilmoAreaPos;

    /// <summary>
    /// Set by ClickDnaModule so only one module request runs at a time. It is cleared at the end of
    /// reCreateDnaMobilmo and at the start of both ReCreate methods.
    /// </summary>
    public bool isClicked; 

    /// <summary>
    /// This field is assigned the vehicle's own PrizedMasterIdList, so both names refer to the same
    /// list object rather than a copy.
    /// </summary>
    public List<int> m_liEmblemList = new List<int>();

    [SerializeField]
    private Image emblemImage;

    [SerializeField]
    public Text mobilmoNameText;

    [SerializeField]
    public Text userNameText;

    [SerializeField]
    public Text reactionCntText;

    [SerializeField]
    public Text prizedCntText;

    [SerializeField]
    public GameObject reactionPanel;

	public GameObject TutorialGetModulePanel;

    private int selectedModId;
    private int createUserId;

    /// <summary>
    /// Takes the module id of the last tile made by either ReCreate method.
    /// </summary>
    string previousModuleId = string.Empty;


    [SerializeField]
    private GameObject mobilmoDnaPanelScroll;
    private RectTransform mobilmoDnaPanelTrans;
    /// <summary>
    /// Both values are taken in OnEnable and are what ResetScollRect restores.
    /// </summary>
    public float originalMobilmoDnaPanelPosY;
    public float originalMobilmoDnaPanelSizeDeltaY;

    /// <summary>
    /// In reCreateDnaMobilmo a local variable of the same name hides the mobilmo field. The other
    /// fields hold the pieces of the child entry being built and keep the last ones between calls.
    /// </summary>
    private GameObject mobilmo;
    private GameObject childPartsObj;
    private GameObject ChildCenter;
    private GameObject ChildLeap;
    private GameObject dnaModuleObj;
    private GameObject ModuleCenter;

    // Update is called once per frame
    void Update ()
    {
        // The scroll check runs every frame while the panel is enabled.
        ScollRectController();
    }

    private int mobilmoCnt;
    private float dnaScollPosY;
    /// <summary>
    /// Counts the panel extensions made since the last ClickDnaModule. ScollRectController stops
    /// extending once this passes 10.
    /// </summary>
    private int scollCnt;
    /// <summary>
    /// The number of full rows of eight vehicles in the last result, set by integer division in
    /// reCreateDnaMobilmo. A value of zero turns the scroll growth off.
    /// </summary>
    private float mobilmoRows;
    /// <summary>
    /// Lengthens the result panel in steps while the user keeps scrolling to the bottom of the
    /// vehicle list, so more rebuilt vehicles become reachable.
    /// </summary>
    void ScollRectController ()
    {
        // Without a ScrollRect ancestor there is nothing to watch, so the method returns.
        if (dnaMobilmoArea.GetComponentInParent<ScrollRect> () == null)
        {
            return;
        }

        // Fires only inside the bottom band from 0 to 0.02, and only when the last result filled
        // at least one row of eight.
        if (dnaMobilmoArea.GetComponentInParent<ScrollRect>().verticalNormalizedPosition >= 0.0f && dnaMobilmoArea.GetComponentInParent<ScrollRect>().verticalNormalizedPosition <= 0.02f && mobilmoRows > 0)
        {
            // Steps are allowed while scollCnt is 0 through 10, so at most 11 extensions happen
            // until ClickDnaModule resets the counter.
            if (scollCnt > 10)
            {
                return;
            }

            scollCnt++;

            // Each step raises the panel by 30 per row and cuts its height by 10 per row. With 2
            // rows, y goes up 60 and the height goes down 20.
            mobilmoDnaPanelTrans.localPosition = new Vector2 (mobilmoDnaPanelTrans.localPosition.x, mobilmoDnaPanelTrans.localPosition.y + (mobilmoRows * 30));
            mobilmoDnaPanelTrans.sizeDelta = new Vector2 (mobilmoDnaPanelTrans.sizeDelta.x, mobilmoDnaPanelTrans.sizeDelta.y + (mobilmoRows * -10));

            // Moving the scroll out of the bottom band stops the same condition from firing again
            // next frame. Another step comes only after the user scrolls down again.
            dnaMobilmoArea.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 0.05f;
        }
    }

    /// <summary>
    /// Shows a clone of a vehicle already in the scene and leaves the source object where it is. It
    /// freezes the clone's physics, fills the name, prize and rank widgets, and flattens the module
    /// hierarchy. It then adds one clickable tile per module to dnaOriginalArea without clearing
    /// that area first, so DeleteCreatedObjectInRaderOfDna is what removes earlier tiles.
    /// </summary>
    public void ReCreateMobilmoInRader(GameObject mobilmoObject)
    {
        // Showing a vehicle turns module clicks back on, even if an earlier request never
        // completed.
        isClicked = false;
        DeleteMobilmoDnaInDnaPanel();

        // In the radar scene every radar circle object is hidden.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.BILMO_RADER)
        {
            foreach (GameObject obj in SingletonMonoBehaviour<ApiRaderManager>.Instance.raderArea.GetComponent<RaderCirclesMover>().CircleObjs)
            {
                obj.SetActive(false);
            }
        }

        GameObject MobilmoObj;

        MobilmoObj = Instantiate(mobilmoObject);
        raderMobilmoObject = MobilmoObj;
        MobilmoObj.transform.parent = dnaMobilmoArea;
        // Fixed preview pose inside dnaMobilmoArea: offset 30 up and -30 in z, tilted by -40 and
        // 22 degrees, and scaled by 8.
        MobilmoObj.transform.localPosition = new Vector3(0, 30, -30);
        MobilmoObj.transform.localRotation = Quaternion.Euler(-40, 22, 0);
        MobilmoObj.transform.localScale = new Vector3(8, 8, 8);

        // Every rigidbody in the clone is made kinematic with gravity off, so the preview stays
        // still instead of falling or reacting to forces.
        foreach (Rigidbody childrigid in MobilmoObj.GetComponentsInChildren<Rigidbody>())
        {
            childrigid.GetComponent<Rigidbody>().isKinematic = true;
            childrigid.GetComponent<Rigidbody>().useGravity = false;
        }

        mobilmoNameText.text = MobilmoObj.GetComponent<Mobilmo>().mobilityName;
        userNameText.text = MobilmoObj.GetComponent<Mobilmo>().m_userName;
        prizedCntText.text = MobilmoObj.GetComponent<Mobilmo>().PrizedMasterIdList.Count.ToString();

        m_liEmblemList = MobilmoObj.GetComponent<Mobilmo>().PrizedMasterIdList;

        Debug.Log(MobilmoObj.GetComponent<Mobilmo>().PrizedMasterIdList.Count.ToString() + "     afwefa");

        // Destroy takes effect at the end of the frame, so childCount does not shrink during this
        // loop and every old entry is visited. The old entries are still children while the new
        // ones are added below.
        for (int i = 0; i < dnaEmblemArea.childCount; i++)
        {
            Destroy(dnaEmblemArea.GetChild(i).gameObject);
        }

        // Makes one entry per prize id, with the sprite loaded from Resources at Prized/<id> and
        // the label from PrizedManager. An empty list leaves the area empty.
        foreach (var item in m_liEmblemList)
        {

            GameObject emblemObj = Instantiate(emblemAreaObj);
            emblemObj.transform.FindChild("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Prized/" + item);
            emblemObj.transform.FindChild("Text").GetComponent<Text>().text = SingletonMonoBehaviour<PrizedManager>.Instance.GetPrizedStringMin(item);

            emblemObj.transform.parent = dnaEmblemArea.transform;
            emblemObj.transform.localPosition = new Vector3(0, 0, 0);
            emblemObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }

        // The creator's rank is appended to Emblem/, so a rank of 3 loads the sprite at Emblem/3.
        string resEmblemSt = "Emblem/";

        resEmblemSt += MobilmoObj.GetComponent<Mobilmo>().m_userRank;

        emblemImage.sprite = Resources.Load<Sprite>(resEmblemSt);

		// Every Module at any depth becomes a direct child of the vehicle root. Modules that were
		// nested inside other modules therefore get their own tile below instead of being copied
		// inside their parent's tile.
		Module[] childModules = MobilmoObj.GetComponentsInChildren<Module> ();

		foreach (Module module in childModules) {

			module.transform.parent = MobilmoObj.transform;
		}

		// Each module is cloned into its own tile, and a click passes on that clone rather than
		// the module on the preview.
		foreach (Module modules in MobilmoObj.GetComponentsInChildren<Module> ()) {

			GameObject ModuObj = Instantiate (modules.gameObject);
			GameObject AreaObj = Instantiate (areaObj);

			// int.Parse throws on a non-numeric id. Ids of zero or below get their label image and
			// text hidden, while positive ids show the Original label with a fixed tint.
			if (int.Parse(ModuObj.GetComponent<Module>().m_moduleId) <= 0) {
				AreaObj.transform.GetChild (0).GetComponent<Image> ().enabled = false;
				AreaObj.transform.GetChild (0).GetChild (0).GetComponent<Text> ().enabled = false;
			}

			else
			{
				AreaObj.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "Original";
				AreaObj.transform.GetChild (0).GetComponent<Image> ().color = SingletonMonoBehaviour<ColorManager>.Instance.ToRGB (0x93A0ACFF);
			}

			AreaObj.AddComponent<Button> ();
			ModuObj.transform.parent = AreaObj.transform;

			AreaObj.transform.parent = dnaOriginalArea;

			AreaObj.transform.localPosition = new Vector3 (AreaObj.transform.localPosition.x, AreaObj.transform.localPosition.y, 0);
			AreaObj.transform.localScale = new Vector3 (1, 1, 1);

			// The clone sits at (15, 15, -30) in its tile, unrotated and scaled by 25.
			ModuObj.transform.localPosition = new Vector3 (15, 15, -30);
			ModuObj.transform.localRotation = Quaternion.Euler (0, 0, 0);
			ModuObj.transform.localScale = new Vector3 (25, 25, 25);

			// ModuObj is declared inside the loop, so each listener captures its own module clone.
			AreaObj.GetComponent<Button> ().onClick.AddListener (() => {ClickDnaModule (ModuObj);});

			foreach (Rigidbody childrigid in MobilmoObj.GetComponentsInChildren<Rigidbody>()) {
				childrigid.GetComponent<Rigidbody> ().isKinematic = true;
				childrigid.GetComponent<Rigidbody> ().useGravity = false;
			}

			previousModuleId = modules.m_moduleId;
		}
    }

	/// <summary>
	/// Coroutine that shows a vehicle fetched by id instead of copied. It flags MobilmoManager to
	/// record the next built object, starts the request, and polls until that object appears. The
	/// object itself then becomes the preview, and the widgets and module tiles are filled as in
	/// ReCreateMobilmoInRader.
	/// </summary>
	public IEnumerator ReCreateMobilmoInWorld (string mobilmoId)
	{
		isClicked = false;
		DeleteMobilmoDnaInDnaPanel ();
		// isTouchRecoredObject stays true for the whole call and is cleared only at the end. If
		// the object never arrives, the coroutine keeps waiting and the flag stays set.
		SingletonMonoBehaviour<MobilmoManager>.Instance.isTouchRecoredObject = true;
		// The slot must be cleared before the request. A value left from an earlier call would end
		// the wait below at once, with the wrong vehicle.
		SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj = null;

		SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMobilityResponse (mobilmoId, false, false);

		// The check runs once per frame, at the end of the frame.
		while(SingletonMonoBehaviour<MobilmoManager>.Instance.recordedChildPartsObj == null)
		{
			yield return new WaitForEndOfFrame();
		}

		raderMobilmoObject = SingletonMonoBehaviour<MobilmoManager> .Instance.recordedChildPartsObj;
		// Same preview pose as in the radar path.
		raderMobilmoObject.transform.parent = dnaMobilmoArea;
		raderMobilmoObject.transform.localPosition = new Vector3(0, 30, -30);
		raderMobilmoObject.transform.localRotation = Quaternion.Euler(-40, 22, 0);
		raderMobilmoObject.transform.localScale = new Vector3(8, 8, 8);

		foreach (Rigidbody childrigid in raderMobilmoObject.GetComponentsInChildren<Rigidbody>())
		{
			childrigid.GetComponent<Rigidbody>().isKinematic = true;
			childrigid.GetComponent<Rigidbody>().useGravity = false;
		}

		mobilmoNameText.text = raderMobilmoObject.GetComponent<Mobilmo>().mobilityName;
		userNameText.text = raderMobilmoObject.GetComponent<Mobilmo>().m_userName;
		prizedCntText.text = raderMobilmoObject.GetComponent<Mobilmo>().PrizedMasterIdList.Count.ToString();

		m_liEmblemList = raderMobilmoObject.GetComponent<Mobilmo>().PrizedMasterIdList;

		for (int i = 0; i < dnaEmblemArea.childCount; i++)
		{
			Destroy(dnaEmblemArea.GetChild(i).gameObject);
		}

		foreach (var item in m_liEmblemList)
		{
			GameObject emblemObj = Instantiate(emblemAreaObj);
			emblemObj.transform.FindChild("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Prized/" + item);
			emblemObj.transform.FindChild("Text").GetComponent<Text>().text = SingletonMonoBehaviour<PrizedManager>.Instance.GetPrizedStringMin(item);

			emblemObj.transform.parent = dnaEmblemArea.transform;
			// Unlike the radar path, each entry keeps the local position it was instantiated with.
			emblemObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		}

		string resEmblemSt = "Emblem/";

		resEmblemSt += raderMobilmoObject.GetComponent<Mobilmo>().m_userRank;

		emblemImage.sprite = Resources.Load<Sprite>(resEmblemSt);

		// Flattening and tiling follow the same steps as in ReCreateMobilmoInRader.
		Module[] modules = raderMobilmoObject.GetComponentsInChildren<Module>();

		foreach (Module module in modules)
		{
			module.transform.parent = raderMobilmoObject.transform;
		}

		foreach (Module modules1 in raderMobilmoObject.GetComponentsInChildren<Module>())
		{

			GameObject modObj = Instantiate(modules1.gameObject);
			GameObject areaObj1 = Instantiate(areaObj);

			if (int.Parse(modObj.GetComponent<Module>().m_moduleId) <= 0)
			{
				areaObj1.transform.GetChild(0).GetComponent<Image>().enabled = false;
				areaObj1.transform.GetChild(0).GetChild(0).GetComponent<Text>().enabled = false;
			}

			else
			{
				areaObj1.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Original";
				areaObj1.transform.GetChild(0).GetComponent<Image>().color = SingletonMonoBehaviour<ColorManager>.Instance.ToRGB(0x93A0ACFF);
			}

			areaObj1.AddComponent<Button>();
			modObj.transform.parent = areaObj1.transform;

			areaObj1.transform.parent = dnaOriginalArea;

			areaObj1.transform.SetParent(dnaOriginalArea);

			areaObj1.transform.localPosition = new Vector3(areaObj1.transform.localPosition.x, areaObj1.transform.localPosition.y, 0);
			areaObj1.transform.localScale = new Vector3(1, 1, 1);

			modObj.transform.localPosition = new Vector3(15, 15, -30);
			modObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
			modObj.transform.localScale = new Vector3(25, 25, 25);

			areaObj1.GetComponent<Button>().onClick.AddListener(() => { ClickDnaModule(modObj); });

			foreach (Rigidbody childrigid in raderMobilmoObject.GetComponentsInChildren<Rigidbody>())
			{
				childrigid.GetComponent<Rigidbody>().isKinematic = true;
				childrigid.GetComponent<Rigidbody>().useGravity = false;
			}

			previousModuleId = modules1.m_moduleId;
		}

		Debug.Log ("recodeTap");
		// Clears the recording flag that was set at the start.
		SingletonMonoBehaviour<MobilmoManager>.Instance.isTouchRecoredObject = false;
	}

    /// <summary>
    /// Asks ApiDnaManager for the vehicles that use the clicked module, after clearing the previous
    /// results. Negative ids show dnaPanelText[1] again and stop there. Id zero passes this check,
    /// although the tiles label zero the same way as negative ids. isClicked lets one request
    /// through until reCreateDnaMobilmo or a ReCreate call clears it, and scollCnt is reset so the
    /// result panel can grow again.
    /// </summary>
    public void ClickDnaModule (GameObject moduleObj)
    {
        // The hint text is hidden first and shown again only on the negative-id path.
        SingletonMonoBehaviour<ApiDnaManager>.Instance.dnaPanelText[1].enabled = false;

        // int.Parse throws on a non-numeric id.
        int moduleId = int.Parse (moduleObj.GetComponent<Module>().m_moduleId);

        Debug.LogError (moduleId);

        if (moduleId < 0)
        {
            SingletonMonoBehaviour<ApiDnaManager>.Instance.dnaPanelText[1].enabled = true;
            return;
        }

        // Further clicks are ignored while a request is pending.
        if (isClicked)
        {
            return;
        }

        isClicked = true;

        if (dnaCobilmoArea.childCount != 0)
        {
            for (int i = 0; i < dnaCobilmoArea.childCount; i++)
            {
                Destroy(dnaCobilmoArea.GetChild(i).gameObject);
            }
        }

        SingletonMonoBehaviour<ApiDnaManager>.Instance.GetModuleDnaResponse(moduleId);

        scollCnt = 0;
    }

    /// <summary>
    /// Removes the whole detail: the preview vehicle and every tile in both the module area and the
    /// result area. The prize entries and the texts are left as they are.
    /// </summary>
    public void DeleteCreatedObjectInRaderOfDna()
    {
        // In the world path this destroys the object MobilmoManager recorded, since no copy was
        // made there.
        Destroy(raderMobilmoObject);

        if (dnaOriginalArea.childCount != 0)
        {
            for (int i = 0; i < dnaOriginalArea.childCount; i++)
            {
                Destroy(dnaOriginalArea.GetChild(i).gameObject);
            }
        }

        if (dnaCobilmoArea.childCount != 0)
        {
            for (int i = 0; i < dnaCobilmoArea.childCount; i++)
            {
                Destroy(dnaCobilmoArea.GetChild(i).gameObject);
            }
        }
    }

	/// <summary>
	/// Clears only the result tiles and leaves the preview and the module tiles in place.
	/// </summary>
	public void DeleteMobilmoDnaInDnaPanel ()
	{
		if (dnaCobilmoArea.childCount != 0)
		{
			for (int i = 0; i < dnaCobilmoArea.childCount; i++)
			{
				Destroy(dnaCobilmoArea.GetChild(i).gameObject);
			}
		}
	}

    /// <summary>
    /// Coroutine that turns a JSON list of vehicles into 3D previews, one tile per vehicle. For
    /// each vehicle it builds the core, then walks the child list in order. Plain parts are
    /// attached by name to parents already built, and each module is loaded from the defaults,
    /// PlayerPrefs or the API, waiting where needed. A parent must come before its children in the
    /// list, because attachment only searches what has been built so far. isClicked is cleared at
    /// the end.
    /// </summary>
    public IEnumerator reCreateDnaMobilmo(string json)
    {
        m_moduleCount = 0;

		// MiniJSON produces a dictionary tree, and GetMyMobilityModel.DeSerialize turns it into
		// the typed item list read below.
		var wwwData = Json.Deserialize(json) as Dictionary<string, object>;
		GetMyMobilityModel _getMyMobilityModel = new GetMyMobilityModel ();
		_getMyMobilityModel.DeSerialize(wwwData);

        mobilmoCnt = _getMyMobilityModel._myMobility_itemModel_list.Count;

        // The division by eight is done on integers before the float is assigned: 7 vehicles give
        // 0 rows, 15 give 1, and 16 give 2.
        mobilmoRows = mobilmoCnt / 8;

        // With fewer than eight results, the panel returns to its cached size, the scroll is
        // centred, and Update's growth stays off.
        if (mobilmoRows == 0)
        {
            ResetScollRect ();

            if (dnaMobilmoArea.GetComponentInParent<ScrollRect>() != null)
            {
                dnaMobilmoArea.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 0.5f;
            }
        }

        // Each item is built completely, modules included, before the next one starts.
        foreach (var itemModel in _getMyMobilityModel._myMobility_itemModel_list)
        {
            // モビルモ作成
            GameObject mobilmo = new GameObject("Mobilmo");
            // The root stays inactive while parts are added. It is activated only after the joints
            // are switched off further down.
            mobilmo.AddComponent<Mobilmo>();
            mobilmo.SetActive(false);
            mobilmo.GetComponent<Mobilmo>().mobilmoId = itemModel.myMobility_items_Mobility_Id;
            mobilmo.GetComponent<Mobilmo>().mobilityName = itemModel.myMobility_items_name;
			mobilmo.GetComponent<Mobilmo>().createdUserId = itemModel.myMobility_items_createdUser_Id;
            mobilmo.GetComponent<Mobilmo>().m_userRank = itemModel.myMobility_items_createdUser_Rank;
            mobilmo.GetComponent<Mobilmo>().m_userName = itemModel.myMobility_items_createdUser_Name;

            // コア作成
            GameObject ChildObj = new GameObject("ChildObj0");
            // The core sits in a container named ChildObj0. Later entries that name ChildObj0 as
            // their parent attach to it, and the module code recognises the core by this first
            // child's name.
            ChildObj.transform.parent = mobilmo.transform;
            GameObject m_CreObj = Instantiate (Resources.Load ("Parts/" + itemModel.myMobility_items_corePartsName)) as GameObject;
            m_CreObj.transform.parent = ChildObj.transform;
            m_CreObj.transform.localScale = new Vector3 (itemModel.myMobility_items_coreParts_Scale_X, itemModel.myMobility_items_coreParts_Scale_Y, itemModel.myMobility_items_coreParts_Scale_Z);
            // .material gives this renderer its own material instance, so tinting does not change
            // the shared prefab material. The colour id indexes ColorManager.ColorRGBA and sets
            // the emission colour over a gray base.
            Material coreMat = m_CreObj.GetComponent<MeshRenderer> ().material;
            coreMat.EnableKeyword ("_EMISSION");
            coreMat.SetColor("_Color", Color.gray);
            coreMat.SetColor ("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA [itemModel.myMobility_items_coreParts_Color]);
            coreMat.SetFloat ("_Metallic", 0.7f);
            coreMat.SetFloat ("_Glossiness", 0.4f);
            m_CreObj.GetComponent<Parts>().m_bIsConnect = true;

            // パーツと接続するモジュールを取得
            foreach (var child in itemModel._myMobility_childParts_list)
            {
                // Plain part entry. Its container is named ChildObj<id> and its second child
                // Child<id>, and later entries find it as their parent by that name.
                if (child.myMobility_childPartsList_parts_Type == "Parts")
                {
                    ChildObj = new GameObject("ChildObj");
                    ChildObj.name += child.myMobility_childPartsList_childParts_Id.ToString();
                    childPartsObj = Instantiate (Resources.Load("Parts/" + child.myMobility_childPartsList_childParts_Name)) as GameObject;
                    childPartsObj.transform.parent = ChildObj.transform;
                    childPartsObj.GetComponent<Parts>().mobilityId = itemModel.myMobility_items_Mobility_Id;
                    childPartsObj.GetComponent<Parts> ().mobilityName = itemModel.myMobility_items_name;

                    var x = child.myMobility_childPartsList_childParts_scale_X;
                    var y = child.myMobility_childPartsList_childParts_scale_Y;
                    var z = child.myMobility_childPartsList_childParts_scale_Z;

                    childPartsObj.transform.localScale = new Vector3 (x, y, z);

                    // GetChild(1) needs the part prefab to have at least two children.
                    childPartsObj.transform.GetChild(1).name = "Child" + child.myMobility_childPartsList_childParts_Id.ToString();
                    childPartsObj.GetComponent<Parts>().rollId = child.myMobility_childPartsList_parentParts_Id;
                    Material mat = childPartsObj.GetComponent<MeshRenderer> ().material;
                    mat.EnableKeyword ("_EMISSION");
                    mat.SetColor ("_Color", Color.gray);
                    mat.SetColor ("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA [child.myMobility_childPartsList_childParts_Color]);
                    mat.SetFloat ("_Metallic", 0.7f);
                    mat.SetFloat ("_Glossiness", 0.4f);

                    // Attachment frame for the part. Center is placed on the part's joint and
                    // aligned with the parent's joint, Leap holds the stored tilt, and the
                    // Roll<parentId> object holds the stored spin.
                    ChildCenter = new GameObject("Center");
                    ChildCenter.transform.parent = ChildObj.transform;
                    ChildLeap = new GameObject("Leap");
                    ChildLeap.transform.parent = ChildCenter.transform;
                    GameObject AttObj = new GameObject("Roll");
                    AttObj.transform.parent = ChildLeap.transform;
                    AttObj.transform.localPosition = Vector3.zero;
                    AttObj.transform.localEulerAngles = Vector3.zero;
                    AttObj.name = "Roll" + child.myMobility_childPartsList_parentParts_Id.ToString();

                    int jointNo = child.myMobility_childPartsList_parentPartsJoint_No;
                    // Searches the whole vehicle built so far for the parent by name. If nothing
                    // matches, the container stays at the scene root outside the vehicle. If
                    // several transforms match, the last one decides the final parent and pose.
                    Transform[] all_I = mobilmo.GetComponentsInChildren<Transform>();

                    foreach (Transform i in all_I)
                    {
                        if (i.name == child.myMobility_childPartsList_parentParts_Name)
                        {
                            ChildObj.transform.parent = i.gameObject.transform;
                            // Needs the matched transform's parent to have a child named Joint
                            // with more than jointNo children.
                            ChildObj.transform.position = i.gameObject.transform.parent.transform.FindChild(
                                                             "Joint").GetChild(jointNo).transform.position;
                            ChildObj.transform.localPosition = Vector3.zero;
                            ChildObj.transform.localEulerAngles = Vector3.zero;

                            childPartsObj.transform.localPosition = new Vector3(child.myMobility_childPartsList_childParts_position_X
                                , child.myMobility_childPartsList_childParts_position_Y
                                , child.myMobility_childPartsList_childParts_position_Z);

                            childPartsObj.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childParts_rotation_X
                                , child.myMobility_childPartsList_childParts_rotation_Y
                                , child.myMobility_childPartsList_childParts_rotation_Z);

                            // objJoint is this part's own joint point and iJoint is the parent's.
                            // Center takes the position of the first and the up direction of the
                            // second.
                            Transform objJoint = childPartsObj.transform.FindChild("Joint").GetChild(child.myMobility_childPartsList_childPartsJoint_No).transform;
                            Transform iJoint = i.gameObject.transform.parent.transform.FindChild("Joint").GetChild(child.myMobility_childPartsList_parentPartsJoint_No).transform;

                            ChildCenter.transform.position = objJoint.position;
                            ChildCenter.transform.up = iJoint.up;
                            ChildLeap.transform.position = objJoint.position;
                            ChildLeap.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childLeap_rotation_X
                                , child.myMobility_childPartsList_childLeap_rotation_Y
                                , child.myMobility_childPartsList_childLeap_rotation_Z);

                            AttObj.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childRoll_rotation_X
                                , child.myMobility_childPartsList_childRoll_rotation_Y
                                , child.myMobility_childPartsList_childRoll_rotation_Z);
                        }
                    }

                    // The new container is passed to MobilmoManager.FindCollapseObject, and then
                    // DeleteAllPartsWreckage runs. Both happen once per plain part.
                    SingletonMonoBehaviour<MobilmoManager>.Instance.FindCollapseObject(ChildObj);
                    SingletonMonoBehaviour<MobilmoManager>.Instance.DeleteAllPartsWreckage();
                }

                // モジュールと接続するパーツを取得
                if (child.myMobility_childPartsList_parts_Type == "Module")
                {
                    // モジュールを取得する処理を待つ
                    ModuleCenter = new GameObject ("ModuleCenter");
                    // Module entry. The module object is placed under ModuleLeap, ModuleCenter
                    // holds the stored offset, ModuleLeap holds the stored tilt, and both are
                    // tagged Module.
                    ModuleCenter.tag = "Module";
                    GameObject ModuleLeap = new GameObject ("ModuleLeap");
                    ModuleLeap.tag = "Module";
                    ModuleLeap.transform.parent = ModuleCenter.transform;
                    ModuleLeap.transform.localPosition = Vector3.zero;
                    ModuleLeap.transform.localEulerAngles = Vector3.zero;
                    ModuleManager moduleMgr = SingletonMonoBehaviour<ModuleManager>.Instance;
                    string moduleJson = string.Empty;
                    // Ids -1 to -8 pick built-in module JSON at index -id - 1, so -3 reads
                    // defualtModuleJsons[2]. Any other negative id, and id 0, leaves moduleJson
                    // empty.
                    if (child.myMobility_childPartsList_module_Id < 0) {
                        if (child.myMobility_childPartsList_module_Id == -1) {
                            moduleJson = moduleMgr.defualtModuleJsons [0];
                        }
                        if (child.myMobility_childPartsList_module_Id == -2) {
                            moduleJson = moduleMgr.defualtModuleJsons [1];
                        }
                        if (child.myMobility_childPartsList_module_Id == -3) {
                            moduleJson = moduleMgr.defualtModuleJsons [2];
                        }
                        if (child.myMobility_childPartsList_module_Id == -4) {
                            moduleJson = moduleMgr.defualtModuleJsons [3];
                        }
                        if (child.myMobility_childPartsList_module_Id == -5) {
                            moduleJson = moduleMgr.defualtModuleJsons [4];
                        }
                        if (child.myMobility_childPartsList_module_Id == -6) {
                            moduleJson = moduleMgr.defualtModuleJsons [5];
                        }
                        if (child.myMobility_childPartsList_module_Id == -7) {
                            moduleJson = moduleMgr.defualtModuleJsons [6];
                        }
                        if (child.myMobility_childPartsList_module_Id == -8) {
                            moduleJson = moduleMgr.defualtModuleJsons [7];
                        }

                    } else if (child.myMobility_childPartsList_module_Id > 0) {
                        // For positive ids, getModuleJson is cleared first so a value left from an
                        // earlier module cannot satisfy the wait. A copy stored in PlayerPrefs
                        // under the id string is used without any request.
                        SingletonMonoBehaviour<ApiModuleManager> .Instance.getModuleJson = string.Empty;
                        if (PlayerPrefs.HasKey(child.myMobility_childPartsList_module_Id.ToString())){
                            moduleJson = PlayerPrefs.GetString(child.myMobility_childPartsList_module_Id.ToString());                        
                        }else {

                            SingletonMonoBehaviour<ApiModuleManager> .Instance.GetRecreateModuleResponse (child.myMobility_childPartsList_module_Id.ToString());

                        // Only the request path waits here, checking each frame until
                        // ApiModuleManager fills getModuleJson. If it never does, the coroutine
                        // stays here.
                        yield return new WaitUntil (() => SingletonMonoBehaviour<ApiModuleManager> .Instance.getModuleJson != string.Empty);

                        moduleJson =SingletonMonoBehaviour<ApiModuleManager> .Instance.getModuleJson;
                        
                    }
                    }

                    int parentPartsJointNo = child.myMobility_childPartsList_parentPartsJoint_No;


                    // Builds the module from its JSON and waits until it is done. The result is
                    // read from the shared _moduleObject field straight away, before another build
                    // can replace it.
                    yield return StartCoroutine (moduleMgr.waitCreateModuleObject (moduleJson, true, true));

                    dnaModuleObj = moduleMgr._moduleObject;

                    dnaModuleObj.SetActive (true);

                    dnaModuleObj.transform.parent = ModuleLeap.transform;
                    dnaModuleObj.GetComponent<Module> ().m_parentModuleNo = child.myMobility_childPartsList_parentModule_Id;
                    dnaModuleObj.GetComponent<Module> ().childPartsName = child.myMobility_childPartsList_childParts_Name;
                    dnaModuleObj.GetComponent<Module> ().parentMobilmoId = itemModel.myMobility_items_Mobility_Id;
                    dnaModuleObj.GetComponent<Module> ().moduleColorId = child.myMobility_childPartsList_childParts_Color;

                    //モジュールに色を付ける
                    if (dnaModuleObj.GetComponent<Module> ().moduleColorId != 0) {
                        // A colour id of 0 keeps the module's own materials. Any other id tints
                        // every part of the module the same way as the core.
                        foreach (Parts colorParts in dnaModuleObj.GetComponentsInChildren<Parts>()) {
                            Material mat = colorParts.GetComponent<MeshRenderer> ().material;
                            mat.EnableKeyword ("_EMISSION");
                            mat.SetColor("_Color", Color.gray);
                            mat.SetColor ("_EmissionColor", SingletonMonoBehaviour<ColorManager>.Instance.ColorRGBA [child.myMobility_childPartsList_childParts_Color]);
                            mat.SetFloat ("_Metallic", 0.7f);
                            mat.SetFloat ("_Glossiness", 0.4f);
                        }
                    }

                    dnaModuleObj.transform.localScale = new Vector3(child.myMobility_childPartsList_module_scale_X,
                        child.myMobility_childPartsList_module_scale_Y, child.myMobility_childPartsList_module_scale_Z);

                    // ====================================
                    int modulePartsCnt = 0;
                    // The id text is split at commas, and the list is built from the
                    // second-to-last segment back to the first, leaving out the last one. For
                    // example, 3,5,7 gives [5, 3], and 3,5,7, with a trailing comma gives [7, 5,
                    // 3].
                    string[] partsIdIndex = child.myMobility_childPartsList_childParts_Id.ToString ().Split (',');
                    List<string> partsIdList = new List<string> ();
                    for (int pIndex = partsIdIndex.Length - 1; pIndex >= 1; pIndex--) {
                        partsIdList.Add (partsIdIndex [pIndex - 1]);
                    }
                    List<GameObject> modulePartsList = new List<GameObject> ();
                    // Collects, in hierarchy order, the object returned by GetChild(1) on each
                    // Parts in the module.
                    foreach (Parts moParts in dnaModuleObj.GetComponentsInChildren<Parts>()) {
                        if (moParts.GetComponent<Parts> ()) {
                            modulePartsList.Add (moParts.GetChild (1).gameObject);
                        }
                    }

                    // The n-th collected object is renamed Child<n-th id>, and its parent's Parts
                    // gets that id as parentNo, so later entries can find it by name. Objects
                    // beyond the id count keep their names, and int.Parse throws on an empty or
                    // non-numeric segment.
                    for (int mocCnt = 0; mocCnt < modulePartsList.Count; mocCnt++) {
                        if (mocCnt < partsIdList.Count) {
                            modulePartsList [mocCnt].name = "Child" + partsIdList [mocCnt];
                            modulePartsList [mocCnt].transform.parent.GetComponent<Parts> ().parentNo = int.Parse (partsIdList [mocCnt]);
                        }
                    }


                    // =====================================

                    Transform[] all_I = mobilmo.GetComponentsInChildren<Transform>();
                    // Every transform of the vehicle is tested in three ways. First, a part whose
                    // ChildObj0 plus parentNo equals the parent name (parentNo 3 matches
                    // ChildObj03). Second, a transform named like the parent when that name is the
                    // core's. Third, a transform named like the parent elsewhere. Every match
                    // applies the same stored offsets, and if nothing matches, ModuleCenter stays
                    // at the scene root.
                    foreach (Transform i in all_I)
                    {   

                        // モジュールがコアにくっついてる時
                        if (i.GetComponent<Parts> () != null && "ChildObj0" + i.GetComponent<Parts> ().parentNo == child.myMobility_childPartsList_parentParts_Name) {
                            // モジュールが回転の付いたパーツにくっついてる時
                         

                            if (i.parent.parent.GetComponent<Module> () != null) {
                                // When the matching part sits two levels under a Module, the
                                // centre goes under that module's first child. Otherwise only the
                                // offsets are set and the parent stays unchanged.
                                ModuleCenter.transform.parent = i.parent.parent.GetComponent<Module> ().transform.GetChild (0);
                            }
                            ModuleCenter.transform.localPosition = new Vector3 (child.myMobility_childPartsList_moduleCenter_position_X
                                , child.myMobility_childPartsList_moduleCenter_position_Y
                                , child.myMobility_childPartsList_moduleCenter_position_Z);
                            ModuleCenter.transform.localRotation = Quaternion.Euler (child.myMobility_childPartsList_childLeap_rotation_X
                                , child.myMobility_childPartsList_childLeap_rotation_Y
                                , child.myMobility_childPartsList_childLeap_rotation_Z);
                            ModuleLeap.transform.localRotation = Quaternion.Euler (child.myMobility_childPartsList_moduleLeap_rotation_X
                                , child.myMobility_childPartsList_moduleLeap_rotation_Y
                                , child.myMobility_childPartsList_moduleLeap_rotation_Z);
                            dnaModuleObj.transform.localPosition = new Vector3 (child.myMobility_childPartsList_childParts_position_X
                                , child.myMobility_childPartsList_childParts_position_Y
                                , child.myMobility_childPartsList_childParts_position_Z);
                            dnaModuleObj.transform.localRotation = Quaternion.Euler (child.myMobility_childPartsList_childParts_rotation_X
                                , child.myMobility_childPartsList_childParts_rotation_Y
                                , child.myMobility_childPartsList_childParts_rotation_Z);
                        }
                        if (i.name == child.myMobility_childPartsList_parentParts_Name)
                        {
                            // The parent named here is the core container, which is the vehicle's
                            // first child.
                            if (child.myMobility_childPartsList_parentParts_Name == mobilmo.transform.GetChild(0).name)
                            { // モジュールがコアにくっついてる時
                                // モジュールが回転の付いたパーツにくっついてる時
                                if (!i.parent.transform.GetComponent<Module>())
                                {
                                    // The centre is reparented only when the match is not directly
                                    // under a Module.
                                    ModuleCenter.transform.parent = i;
                                }
                                ModuleCenter.transform.localPosition = new Vector3(child.myMobility_childPartsList_moduleCenter_position_X
                                    , child.myMobility_childPartsList_moduleCenter_position_Y
                                    , child.myMobility_childPartsList_moduleCenter_position_Z);
                                ModuleCenter.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childLeap_rotation_X
                                    , child.myMobility_childPartsList_childLeap_rotation_Y
                                    , child.myMobility_childPartsList_childLeap_rotation_Z);
                                ModuleLeap.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleLeap_rotation_X
                                    , child.myMobility_childPartsList_moduleLeap_rotation_Y
                                    , child.myMobility_childPartsList_moduleLeap_rotation_Z);
                                dnaModuleObj.transform.localPosition = new Vector3(child.myMobility_childPartsList_childParts_position_X
                                    , child.myMobility_childPartsList_childParts_position_Y
                                    , child.myMobility_childPartsList_childParts_position_Z);
                                dnaModuleObj.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childParts_rotation_X
                                    , child.myMobility_childPartsList_childParts_rotation_Y
                                    , child.myMobility_childPartsList_childParts_rotation_Z);
                                dnaModuleObj.transform.localScale = new Vector3(child.myMobility_childPartsList_module_scale_X, child.myMobility_childPartsList_module_scale_Y, child.myMobility_childPartsList_module_scale_Z);

                            }
                            else
                            { // モジュールがモジュールにくっついてる時
                                // Walks seven parents up to look for a Module that owns the
                                // matched transform. This needs the transform to be at least seven
                                // levels deep, because Transform.parent is null at the root.
                                var module = i.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>();
                                if (module != null)
                                { // モジュールが回転の付いたパーツにくっついてる時
                                    // Only a module whose childPartsName equals the stored parent
                                    // module id as text receives the centre. tmpI always passes
                                    // the name test, since i's name was already compared.
                                    if ((i.parent.parent.parent.parent.parent.parent.parent.GetComponent<Module>().childPartsName == child.myMobility_childPartsList_parentModule_Id.ToString()))
                                    {
                                        Transform tmpI = i;
                                        if (tmpI.name == child.myMobility_childPartsList_parentParts_Name)
                                        {
                                            ModuleCenter.transform.parent = tmpI;
                                        }
                                        ModuleCenter.transform.localPosition = new Vector3(child.myMobility_childPartsList_moduleCenter_position_X
                                            , child.myMobility_childPartsList_moduleCenter_position_Y
                                            , child.myMobility_childPartsList_moduleCenter_position_Z);
                                        ModuleCenter.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childLeap_rotation_X
                                            , child.myMobility_childPartsList_childLeap_rotation_Y
                                            , child.myMobility_childPartsList_childLeap_rotation_Z);
                                        ModuleLeap.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleLeap_rotation_X
                                            , child.myMobility_childPartsList_moduleLeap_rotation_Y
                                            , child.myMobility_childPartsList_moduleLeap_rotation_Z);
                                        dnaModuleObj.transform.localPosition = new Vector3(child.myMobility_childPartsList_childParts_position_X
                                            , child.myMobility_childPartsList_childParts_position_Y
                                            , child.myMobility_childPartsList_childParts_position_Z);
                                        dnaModuleObj.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childParts_rotation_X
                                            , child.myMobility_childPartsList_childParts_rotation_Y
                                            , child.myMobility_childPartsList_childParts_rotation_Z);
                                    }
                                    // モジュールが回転の付いたパーツにくっついてる時
                                }
                                else
                                {
                                    // When no Module sits seven levels up, the centre attaches to
                                    // the match unless the match is directly under a Module.
                                    if (!i.parent.transform.GetComponent<Module>())
                                    {
                                        ModuleCenter.transform.parent = i;
                                    }
                                    ModuleCenter.transform.localPosition = new Vector3(child.myMobility_childPartsList_moduleCenter_position_X
                                        , child.myMobility_childPartsList_moduleCenter_position_Y
                                        , child.myMobility_childPartsList_moduleCenter_position_Z);
                                    ModuleCenter.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childLeap_rotation_X
                                        , child.myMobility_childPartsList_childLeap_rotation_Y
                                        , child.myMobility_childPartsList_childLeap_rotation_Z);
                                    ModuleLeap.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_moduleLeap_rotation_X
                                        , child.myMobility_childPartsList_moduleLeap_rotation_Y
                                        , child.myMobility_childPartsList_moduleLeap_rotation_Z);
                                    dnaModuleObj.transform.localPosition = new Vector3(child.myMobility_childPartsList_childParts_position_X
                                        , child.myMobility_childPartsList_childParts_position_Y
                                        , child.myMobility_childPartsList_childParts_position_Z);
                                    dnaModuleObj.transform.localRotation = Quaternion.Euler(child.myMobility_childPartsList_childParts_rotation_X
                                        , child.myMobility_childPartsList_childParts_rotation_Y
                                        , child.myMobility_childPartsList_childParts_rotation_Z);
                                    // モジュールがモジュールにくっついてる時
                                }
                            }
                        }
                    }
                }
                // Runs for every child entry, plain parts included, and passes the ModuleCenter
                // field as it was last set. Before the first module entry of any call, that field
                // is null.
                SingletonMonoBehaviour<MobilmoManager>.Instance.FindCollapseObject(ModuleCenter);

            }
            // Every object carrying a Joint component, inactive ones included, is switched off
            // along with its children before the vehicle is shown.
            Joint[] jointParents = mobilmo.transform.GetComponentsInChildren<Joint> (true);
            for (var j = 0; j < jointParents.Length; j++) {
                jointParents [j].gameObject.SetActive (false);
            }

            mobilmo.SetActive(true);
            // Outside the action-parts scene the tile goes to dnaCobilmoArea. In that scene it
            // goes to ModuleManager's action-parts list instead.
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.ACTIONPARTSPANEL)
            {
                // This local hides the areaObj field, and the tile comes from mobilmoAreaObj.
                GameObject areaObj = Instantiate(mobilmoAreaObj);
                mobilmo.transform.parent = areaObj.transform;
                areaObj.transform.parent = dnaCobilmoArea;

                areaObj.transform.localPosition = new Vector3(areaObj.transform.localPosition.x, areaObj.transform.localPosition.y, 0);
                areaObj.transform.localScale = new Vector3(1, 1, 1);

                // The vehicle sits at (15, 15, -60) in its tile, unrotated and scaled by 40.
                mobilmo.transform.localPosition = new Vector3(15, 15, -60);
                mobilmo.transform.localRotation = Quaternion.Euler(0, 0, 0);
                mobilmo.transform.localScale = new Vector3(40, 40, 40);

                areaObj.transform.GetChild(0).GetComponent<Text>().text = itemModel.myMobility_items_name;
            }
            else
            {
                GameObject areaArea = Instantiate(SingletonMonoBehaviour<ModuleManager>.Instance.dnaActionPartsArea);
                mobilmo.transform.parent = areaArea.transform;
                areaArea.transform.parent = SingletonMonoBehaviour<ModuleManager>.Instance.dnaActionPartsContent;

                areaArea.transform.localPosition = new Vector3(areaArea.transform.localPosition.x, areaArea.transform.localPosition.y, 0);
                areaArea.transform.localScale = new Vector3(1, 1, 1);

                mobilmo.transform.localPosition = new Vector3(15, 15, -60);
                mobilmo.transform.localRotation = Quaternion.Euler(0, 0, 0);
                mobilmo.transform.localScale = new Vector3(40, 40, 40);

                areaArea.transform.GetChild(0).GetComponent<Text>().text = itemModel.myMobility_items_name;
            }
        }

        // Module clicks are turned back on only after every vehicle has been built.
        isClicked = false;
        // モビルモ作成終了
    }

    /// <summary>
    /// Counts like-button presses. The first press opens the panel and the second sends, and
    /// OnDisable resets the count to zero.
    /// </summary>
    int cnt;

    /// <summary>
    /// The first press requests reaction data for the vehicle and shows the reaction panel. The
    /// second press sends all reactions, hides the panel, and returns to the first state.
    /// </summary>
    public void ClickLikeButton ()
    {
        cnt++;

        if (cnt == 1)
        {
            // The radar selection is used when it is set. A selectedModId of zero falls back to
            // the vehicle selected in ApiReactionManager.
            if (SingletonMonoBehaviour<ApiRaderManager>.Instance.selectedModId != 0)
            {
                SingletonMonoBehaviour<ApiReactionManager>.Instance.GetReactionResponse(SingletonMonoBehaviour<ApiRaderManager>.Instance.selectedModId.ToString());
                selectedModId = SingletonMonoBehaviour<ApiRaderManager>.Instance.selectedModId;
            }
            else
            {
                SingletonMonoBehaviour<ApiReactionManager>.Instance.GetReactionResponse(SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId.ToString());
                selectedModId = SingletonMonoBehaviour<ApiReactionManager>.Instance.selectRecMobilmoObj.GetComponent<Mobilmo>().mobilmoId;
            }
            reactionPanel.SetActive(true);
        }
        else
        {
            // The creator check below reads raderMobilmoObject, so a vehicle must be shown when
            // the second press happens.
            SingletonMonoBehaviour<ApiReactionManager>.Instance.sendAllReaction();
            reactionPanel.SetActive(false);
            cnt = 0;

                // When the logged-in user is the creator of the shown vehicle, the prize for
                // this vehicle is granted.
                if (SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId == raderMobilmoObject.GetComponent<Mobilmo>()
                    .createdUserId)
                {
                    SingletonMonoBehaviour<PrizedManager>.Instance.getNarcissistPrized(selectedModId);
                }
        }
    }

    /// <summary>
    /// Closing hides the reaction panel, forgets a half-finished like press, and restores the panel
    /// size that Update may have grown.
    /// </summary>
    void OnDisable()
    {
        reactionPanel.SetActive(false);
        cnt = 0;
        ResetScollRect();
    }

    /// <summary>
    /// Puts back the y position and height cached by OnEnable. OnEnable must have run once so that
    /// mobilmoDnaPanelTrans is set.
    /// </summary>
    void ResetScollRect ()
    {
        mobilmoDnaPanelTrans.localPosition = new Vector2 (mobilmoDnaPanelTrans.localPosition.x, originalMobilmoDnaPanelPosY);
        mobilmoDnaPanelTrans.sizeDelta = new Vector2 (mobilmoDnaPanelTrans.sizeDelta.x, originalMobilmoDnaPanelSizeDeltaY);
    }

	/// <summary>
	/// Runs when the tutorial hint is confirmed: it hides the hint and calls
	/// TutorialManager.TalkPanelHide with both flags false.
	/// </summary>
	public void TutorialGetModuleOk()
	{
		TutorialGetModulePanel.SetActive (false);
		SingletonMonoBehaviour<TutorialManager>.Instance.TalkPanelHide (false, false);
	}
}
