/*
 * Runs the screen where modules of a vehicle are dragged between a list area and a set area to
 * bind them to one of four action buttons (X, Y, A, B). OnEnable obtains a display copy of the
 * vehicle, and SetActionMobilmo waits for it, turns off its gravity, parents it to the build area
 * and fills its module list. It then selects button X. OnSwitchAction points the selection map at
 * the original vehicle's dictionary for that button, and Init rebuilds one draggable action object
 * per module. Pointer events on each object drag it, preview its animation and, on release, decide
 * from the drop point whether it joins or leaves the selection. OnDisable destroys the copy and
 * restores the UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MobilmoAction : MonoBehaviour
{
    public Canvas MobilityCanvas;
    public MoveSet MoveSet;

    public Image Background;

    /// <summary>
    /// Display copy of the vehicle that this screen animates and repositions. The original is left
    /// where it is.
    /// </summary>
    [HideInInspector]
    public GameObject m_CopyMobilmoObj;
    private Mobilmo m_CopyMobilmo;

    /// <summary>
    /// Vehicle whose ActionX, ActionY, ActionA and ActionB dictionaries hold the real bindings that
    /// this screen edits.
    /// </summary>
    [HideInInspector]
    public Mobilmo m_OriginMobilmo;

    [HideInInspector]
    public bool m_bFromMyPage;
    
    RectTransform m_CanvasTrans;

    private Transform actionModuleArea;

    /// <summary>
    /// After OnSwitchAction this refers to one of the original vehicle's action dictionaries, not a
    /// copy. Adding or removing here changes the vehicle's binding directly.
    /// </summary>
    private Dictionary<int, Module> m_pSelectMap = new Dictionary<int, Module>();
    /// <summary>
    /// Maps a module key to its action object in the UI. Init destroys and refills it on every
    /// button switch.
    /// </summary>
    private Dictionary<int, GameObject> m_pActionObjMap = new Dictionary<int, GameObject>();
    /// <summary>
    /// Holds the most recently created action object. It is only used while _CreateActionObj builds
    /// that object.
    /// </summary>
    private GameObject actionObj;

    void OnEnable()
    {
        // Taps for the mini game are blocked while this screen is open. OnDisable unblocks them.
        SingletonMonoBehaviour<MiniGameManager>.Instance.isCanTap = false;


        // First opening: neither vehicle is set yet. In the parts-set scene the copy is cloned
        // from CreateManager's model. In the world scene the copy is not created here, and
        // SetActionMobilmo waits until m_CopyMobilmoObj is assigned.
        if (m_OriginMobilmo == null && m_CopyMobilmoObj == null)
        {

            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSSET)
            {
                m_OriginMobilmo = SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent.GetComponent<Mobilmo>();
                m_CopyMobilmoObj = Instantiate(SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent);

                // Every renderer on the clone is switched on, so the copy is fully visible even if
                // the source model had renderers turned off.
                foreach (var renderer in m_CopyMobilmoObj.GetComponentsInChildren<Renderer>())
                {
                    renderer.enabled = true;
                }

                StartCoroutine(SetActionMobilmo());
            }

            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
            {
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
                SingletonMonoBehaviour<UIManager>.Instance.SetControlUI(false);
                Background.raycastTarget = true;
                StartCoroutine(SetActionMobilmo());
            }

            SingletonMonoBehaviour<UIManager>.Instance.UIHide(true);
        }

        // In the parts-set scene this runs on every enable, including the first, and leaves the
        // background non-blocking for raycasts.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSSET)
        {
            Background.raycastTarget = false;
            StartCoroutine(SetActionMobilmo());
        }
    }

    void OnDisable()
    {
        // Resets the state set in OnEnable. Clearing both vehicle references makes the next enable
        // take the first-opening branch again.
        SingletonMonoBehaviour<MiniGameManager>.Instance.isCanTap = true;


        m_bFromMyPage = false;
        if( m_CopyMobilmoObj != null)
        {
            Destroy(m_CopyMobilmoObj);

            m_OriginMobilmo = null;
            m_CopyMobilmoObj = null;
            m_CopyMobilmo = null;
        }

        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
        {
            SingletonMonoBehaviour<UIManager>.Instance.SetControlUI(true);
        }

        SingletonMonoBehaviour<UIManager>.Instance.UIHide(false);
    }

    public IEnumerator SetActionMobilmo()
    {
        // Polls once per frame at end of frame until a copy exists. The coroutine stays suspended
        // for as long as it is null.
        while (m_CopyMobilmoObj == null)
        {
            yield return new WaitForEndOfFrame();
        }

        m_CopyMobilmo = m_CopyMobilmoObj.GetComponent<Mobilmo>();
        // Gravity is removed so the display copy does not fall toward the planet.
        if (m_CopyMobilmoObj.HasComponent<PlanetGravity>())
        {
            m_CopyMobilmoObj.RemoveComponent<PlanetGravity>();
        }
        m_CopyMobilmo.ActiveJoint(false);
        m_CopyMobilmoObj.transform.parent = SingletonMonoBehaviour<CreateManager>.Instance.m_MobilityArea;
        m_CopyMobilmoObj.transform.localPosition = new Vector3(0.0f, 1.5f, 0);
        m_CopyMobilmoObj.transform.localEulerAngles = Vector3.zero;

        SingletonMonoBehaviour<RotationController>.Instance.selectObject = m_CopyMobilmoObj.transform;

        // Module keys come from int.Parse of m_moduleAnimId, so a non-numeric id throws here. A
        // key already in moduleList is kept, and a repeated key is skipped.
        Module[] modulist = m_CopyMobilmoObj.GetComponentsInChildren<Module>();
        foreach (Module module in modulist)
        {
            Debug.Log(module.m_moduleAnimId);

            if (!m_CopyMobilmo.moduleList.ContainsKey(int.Parse(module.m_moduleAnimId)))
            {
                m_CopyMobilmo.moduleList.Add(int.Parse(module.m_moduleAnimId), module);
            }
        }

        // Child parts become non-kinematic, while all rigidbodies lose gravity and the root is
        // pinned kinematic. The copy stays in place while its parts can still be moved by
        // animation.
        foreach (var part in m_CopyMobilmoObj.GetComponentsInChildren<Parts>())
        {
            part.GetComponent<Rigidbody>().isKinematic = false;
        }

        foreach (Rigidbody rigid in m_CopyMobilmoObj.GetComponentsInChildren<Rigidbody>())
        {
            rigid.useGravity = false;
        }

        m_CopyMobilmoObj.GetComponent<Rigidbody>().isKinematic = true;

        // Always opens on button X, which also builds the action list for the first time.
        OnSwitchAction(0);
    }

    void Start()
    {
        // Takes the Canvas from this object's parent. Drag and drop-area coordinates are converted
        // through that canvas's RectTransform and camera.
        MobilityCanvas = gameObject.GetParent().GetComponent<Canvas>();
        m_CanvasTrans = MobilityCanvas.GetComponent<RectTransform>();
    }

    void Update()
    {
        // Runs every frame so that list previews that scroll out of view are hidden.
        _OutOfListRange();
    }

    private void Init()
    {
        // Old action objects are destroyed before rebuilding, so each module key appears exactly
        // once in m_pActionObjMap.
        foreach (var subObj in m_pActionObjMap.Values)
        {
            Destroy(subObj);
        }
        m_pActionObjMap.Clear();

        foreach (var item in m_CopyMobilmo.moduleList)
        {
            _CreateActionObj(item.Key, item.Value.m_moduleId);
        }

        MoveConstantPosActionList();
    }

    public void ActiveWindow()
    {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds a clip from the original vehicle's module through ActionManager and plays it on the
    /// matching module of the copy. If a clip with this name is already playing, the call does
    /// nothing, so repeated presses do not restart it.
    /// </summary>
    private void AnimTest(int id)
    {
        string name = "mobilmoTestAnim";
        Module p_Module = m_CopyMobilmo.moduleList[id];
        if(!p_Module.m_Anim.IsPlaying(name))
        {
            AnimationClip clip = SingletonMonoBehaviour<ActionManager>.Instance._ModelingAnim(m_OriginMobilmo.moduleList[id]);
            clip.name = name;
            p_Module.m_Anim.AddClip(clip, clip.name);

            p_Module.m_Anim.Play(clip.name);
        }
    }
    
    private void MoveConstantPosActionList()
    {
        int notSelectedNum = 0;
        int selectedNum = 0;
        foreach (var module in m_CopyMobilmo.moduleList)
        {
            if (!m_pSelectMap.ContainsKey(module.Key))
            {
                notSelectedNum++;
            }
            else
            {
                selectedNum++;
            }
        }
    }

    /// <summary>
    /// 0 to 3 select X, Y, A and B. Any other value leaves the current selection but still rebuilds
    /// the list. In the tutorial only 0 is accepted.
    /// </summary>
    public void OnSwitchAction(int num)
    {
        if(SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            if (num != 0)
            {
                return;
            }
        }
        if(num ==0)
        {
            _SwitchActionButtonX();
        }
        if (num == 1)
        {
            _SwitchActionButtonY();
        }
        if (num == 2)
        {
            _SwitchActionButtonA();
        }
        if (num == 3)
        {
            _SwitchActionButtonB();
        }
        Init();
    }

    public void AddActionParts(int id)
    {
        // Add throws if the id is already present. The drag path only calls this for ids that are
        // not selected yet.
        m_pSelectMap.Add(id, m_OriginMobilmo.moduleList[id]);
    }

    public void RemoveActionParts(int id)
    {
        m_pSelectMap.Remove(id);
    }

    /// <summary>
    /// Every object is created in the list area. Ids that are already selected are moved to the set
    /// area and shown in their set look. Each object gets a 3D module preview, icon text for both
    /// looks, a delete button that returns it to the list, and pointer handlers.
    /// </summary>
    private void _CreateActionObj(int id, string m_moduleId)
    {
        actionObj = Instantiate(MoveSet.ActionContents.ActionObjPrefab, Vector3.zero, Quaternion.identity);
        actionObj.transform.SetParent(MoveSet.ListArea().transform, false);

        if ( m_pSelectMap.ContainsKey(id))
        {
            actionObj.transform.SetParent(MoveSet.SetArea().transform, false);
            _ToActionSet(actionObj);
        }

        var actionC = actionObj.GetComponent<ActionObj>();
        actionC.Module = ShowModuleInActionButton(m_moduleId, actionObj);

        actionC.ActionListContetns.Text.text = m_CopyMobilmo.moduleList[id].iconKey;
        actionC.ActionListContetns.Image.enabled = false;
        actionC.ActionSetContetns.Text.text = m_CopyMobilmo.moduleList[id].iconKey;
        actionC.ActionSetContetns.Image.enabled = false;
        actionC.ActionSetContetns.DeleteButton.onClick.AddListener(() => _OnRemoveActionList(id));

        _AddEventTriggerActionObj(actionObj, id);

        m_pActionObjMap.Add(id, actionObj);
    }

    private void _OnRemoveActionList(int id)
    {
        // During the tutorial, items placed in the set area cannot be removed.
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        if (m_pSelectMap.ContainsKey(id))
        {
            m_pActionObjMap[id].transform.SetParent(MoveSet.ListArea().transform);
            _ToActionList(m_pActionObjMap[id]);
            RemoveActionParts(id);
        }
    }

    /// <summary>
    /// Handlers are skipped during the tutorial when the id is already selected, so tutorial
    /// placements cannot be dragged back out. Pointer down plays the preview, shows the set look
    /// and lifts the object under this panel. Drag moves the object only while it is lifted.
    /// Pointer up passes the drop point to _OnActionSet.
    /// </summary>
    private void _AddEventTriggerActionObj(GameObject obj, int id)
    {
        var trigger = obj.AddComponent<EventTrigger>();

        EventTrigger.Entry beginDrag = new EventTrigger.Entry();
        beginDrag.eventID = EventTriggerType.PointerDown;
        beginDrag.callback.AddListener(
            (BaseEventData) =>
            {
                if (!SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial || !m_pSelectMap.ContainsKey(id))
                {
                    AnimTest(id);

                    _ToActionSet(obj);
                    // Reparenting under this transform marks the object as being dragged. The Drag
                    // handler checks for exactly this parent.
                    m_pActionObjMap[id].transform.SetParent(transform);

                    _OnDrag(id);
                }
            }
        );
        trigger.triggers.Add(beginDrag);

        EventTrigger.Entry drag = new EventTrigger.Entry();
        drag.eventID = EventTriggerType.Drag;
        drag.callback.AddListener(
            (BaseEventData) =>
            {
                if (!SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial || !m_pSelectMap.ContainsKey(id))
                {
                    if (m_pActionObjMap[id].transform.parent == transform)
                    {
                        _OnDrag(id);
                    }
                }
            }
        );
        trigger.triggers.Add(drag);

        EventTrigger.Entry endDrag = new EventTrigger.Entry();
        endDrag.eventID = EventTriggerType.PointerUp;
        endDrag.callback.AddListener(
            (BaseEventData) =>
            {
                if (!SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial || !m_pSelectMap.ContainsKey(id))
                {
                    _OnActionSet(id);
                    MoveConstantPosActionList();
                }
            }
        );
        trigger.triggers.Add(endDrag);
    }

    /// <summary>
    /// Only objects showing their list look are checked. A preview with world y above 5.5 or below
    /// -3.5 is hidden. For example, y = 6 hides it and y = 2 shows it.
    /// </summary>
    private void _OutOfListRange()
    {
        foreach (var actionObj in m_pActionObjMap.Values)
        {
            var actionObjC = actionObj.GetComponent<ActionObj>();
            if (actionObjC.IsActionInList())
            {
                if (actionObjC.Module.transform.position.y > 5.5f || actionObjC.Module.transform.position.y < -3.5f)
                {
                    actionObjC.Module.SetActive(false);
                }
                else
                {
                    actionObjC.Module.SetActive(true);
                }
            }
        }
    }
    
    public void _OnDrag(int id)
    {        
        // The mouse's screen point is converted to a canvas-local point and then to world space.
        // Local z is then zeroed so the object stays on the canvas plane.
        Vector2 F;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_CanvasTrans, Input.mousePosition, MobilityCanvas.worldCamera, out F);       
        m_pActionObjMap[id].transform.position = MobilityCanvas.transform.TransformPoint(F);

        m_pActionObjMap[id].transform.localPosition = new Vector3(m_pActionObjMap[id].transform.localPosition.x, m_pActionObjMap[id].transform.localPosition.y, 0.0f);

    }

    /// <summary>
    /// A selected item can only be dropped back to the list or kept in the set. An unselected one
    /// can only be added to the set or returned to the list.
    /// </summary>
    public void _OnActionSet(int id)
    {
        if (m_pSelectMap.ContainsKey(id))
        {
            _SwitchActionList(id);
        }
        else
        {
            _SwitchActionSet(id);
        }
    }

    private void _ToActionList(GameObject obj)
    {
        ActionObj objC = obj.GetComponent<ActionObj>();
        objC.Contents.List.SetActive(true);
        objC.Contents.Set.SetActive(false);
    }

    private void _ToActionSet(GameObject obj)
    {
        ActionObj objC = obj.GetComponent<ActionObj>();
        objC.Contents.Set.SetActive(true);
        objC.Contents.List.SetActive(false);
    }

    private void _SwitchActionList(int id)
    {
        // The drop zone starts at the list area's world position and, because of the negative
        // height, extends down. With a canvas scale of 0.01 it spans x to x+3 and y-3.5 to y.
        // Contains with true accepts the negative size and ignores z.
        float xPos = MoveSet.ListArea().transform.position.x;
        float yPos = MoveSet.ListArea().transform.position.y;
        // Fixed size of the list drop zone in canvas units before scaling.
        Vector2 size = new Vector2(300, -350);
        float width = size.x * m_CanvasTrans.localScale.x;
        float height = size.y * m_CanvasTrans.localScale.y;
        Rect rect = new Rect(xPos, yPos, width, height);

        Vector2 F;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_CanvasTrans, Input.mousePosition, MobilityCanvas.worldCamera, out F);

        if ( rect.Contains(MobilityCanvas.transform.TransformPoint(F), true) )
        {
            // Only a drop inside the list zone unbinds the module. A drop anywhere else snaps the
            // object back into the set area.
            RemoveActionParts(id);
            m_pActionObjMap[id].transform.SetParent(MoveSet.ListArea().transform, false);
            _ToActionList(m_pActionObjMap[id]);
        }
        else
        {
            m_pActionObjMap[id].transform.SetParent(MoveSet.SetArea().transform, false);
            _ToActionSet(m_pActionObjMap[id]);
        }
    }

    private void _SwitchActionSet(int id)
    {
        // Same test as _SwitchActionList, against the set area's position, with a zone 1136 units
        // wide and 175 units down before canvas scaling.
        float xPos = MoveSet.SetArea().transform.position.x;
        float yPos = MoveSet.SetArea().transform.position.y;
        Vector2 size = new Vector2(1136, -175);
        float width = size.x * m_CanvasTrans.localScale.x;
        float height = size.y * m_CanvasTrans.localScale.y;
        Rect rect = new Rect(xPos, yPos, width, height);

        Vector2 F;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_CanvasTrans, Input.mousePosition, MobilityCanvas.worldCamera, out F);

        if (rect.Contains(MobilityCanvas.transform.TransformPoint(F), true))
        {
            AddActionParts(id);
            m_pActionObjMap[id].transform.SetParent(MoveSet.SetArea().transform, false);
            _ToActionSet(m_pActionObjMap[id]);

            // In the tutorial, a successful placement lets the tutorial move on by calling
            // TalkPanelHide.
            if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
            {
                SingletonMonoBehaviour<TutorialManager>.Instance.TalkPanelHide(false, false);
            }
        }
        else
        {
            m_pActionObjMap[id].transform.SetParent(MoveSet.ListArea().transform, false);
            _ToActionList(m_pActionObjMap[id]);
        }

    }

    private void _SwitchActionButtonX()
    {
        // Assigns a reference, not a copy. Later adds and removes go straight into the original
        // vehicle's ActionX.
        m_pSelectMap = m_OriginMobilmo.ActionX;
        MoveSet.SwitchActionButton(0);
    }

    private void _SwitchActionButtonY()
    {
        m_pSelectMap = m_OriginMobilmo.ActionY;
        MoveSet.SwitchActionButton(1);
    }

    private void _SwitchActionButtonA()
    {
        m_pSelectMap = m_OriginMobilmo.ActionA;
        MoveSet.SwitchActionButton(2);

    }
    private void _SwitchActionButtonB()
    {
        m_pSelectMap = m_OriginMobilmo.ActionB;
        MoveSet.SwitchActionButton(3);

    }

    /// <summary>
    /// Looks for the first prefab whose m_moduleId matches, first in the default module dictionary
    /// and then in the general one. It returns null if neither has one. Modules with more than 7
    /// Parts are placed at x = -75 at scale 5, and smaller ones at x = -66 at scale 10, so both fit
    /// the button.
    /// </summary>
    public GameObject ShowModuleInActionButton(string id, GameObject actionObj)
    {
        foreach (var item in SingletonMonoBehaviour<ModuleManager>.Instance.defaultModuleDic)
        {
            if(item.Value.GetComponent<Module>().m_moduleId == id)
            {
                GameObject showModule = Instantiate(item.Value, Vector3.zero, Quaternion.identity);
                showModule.transform.parent = actionObj.transform;

                if (showModule.GetComponentsInChildren<Parts>().Length > 7)
                {
                    showModule.transform.localPosition = new Vector3(-75f, 0.5f, 0f);
                    showModule.transform.localScale = new Vector3(5f, 5f, 5f);
                }
                else
                {
                    showModule.transform.localPosition = new Vector3(-66f, 0.5f, 0f);
                    showModule.transform.localScale = new Vector3(10f, 10f, 10f);
                }
                showModule.SetActive(true);

                return showModule;
            }
        }
        foreach (var item in SingletonMonoBehaviour<ModuleManager>.Instance.moduleDic)
        {
            if (item.Value.GetComponent<Module>().m_moduleId == id)
            {
                GameObject showModule = Instantiate(item.Value, Vector3.zero, Quaternion.identity);
                showModule.transform.parent = actionObj.transform;

                if (showModule.GetComponentsInChildren<Parts>().Length > 7)
                {
                    showModule.transform.localPosition = new Vector3(-75f, 0.5f, 0f);
                    showModule.transform.localScale = new Vector3(5f, 5f, 5f);
                }
                else
                {
                    showModule.transform.localPosition = new Vector3(-66f, 0.5f, 0f);
                    showModule.transform.localScale = new Vector3(10f, 10f, 10f);
                }
                showModule.SetActive(true);

                return showModule;
            }
        }
        return null;
    }

    /// <summary>
    /// Points the tutorial finger from the first unselected action object to a spot at its x and z,
    /// 2 units below the set area's y. It returns after the first match and does nothing if every
    /// module is selected.
    /// </summary>
    public void TutorialFinger()
    {
        foreach (var item in m_pActionObjMap)
        {
            if(!m_pSelectMap.ContainsKey(item.Key))
            {
                SingletonMonoBehaviour<TutorialManager>.Instance.FingerSet(item.Value.transform.position, new Vector3(item.Value.transform.position.x,
                    MoveSet.SetArea().transform.position.y - 2.0f, item.Value.transform.position.z), SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera,
                    SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera, 2.0f);

                return;
            }
        }



    }
}

/// <summary>
/// Prefab and button sprites that MobilmoAction and MoveSet use. MoveSet exposes them as a
/// serialized field.
/// </summary>
[System.Serializable]
public class ActionContents
{
    public GameObject ActionObjPrefab;
    public Sprite ActiveButton;
    public Sprite NonActiveButton;
}
