/*
 * Runs an action editor in which a model's pose is recorded into up to four slots and then played
 * back as a legacy animation. Setting a slot runs OnSetAnim, then _SetPose, _SetKeyClip and
 * KeySet: joint rotations and part parameters are sampled into the module's shared curve
 * dictionary under "path_property" keys at integer times, and a camera snapshot becomes the slot's
 * thumbnail. _ModelingAnim rebuilds a playable clip from that dictionary, with full hierarchy
 * paths. OnPlayAnim plays this clip, and _SelectPoseChange samples it to preview a slot.
 * SettingStart must run before any pose, play or delete call, because it caches the model root and
 * Module those calls use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Localization;
using DG.Tweening;
using System;

// 行動
public class ActionManager : SingletonMonoBehaviour<ActionManager>
{
    public GameObject							ActionSetUI;
    /// <summary>
    /// Pose slots; Reset and the slot helpers index entries 0 to 3 directly, so four are required.
    /// Slot 0 is keyed at time 0 and slots 1 to 3 at times 1 to 3.
    /// </summary>
    public Pose[]								Poses;
    public Slider[]								ActionUI;
    public GameObject							ActionButtons;

	public GameObject							NonActionSetBackground;

	public Sprite								PoseSelect;
    public Sprite								PoseNonSelect;
    public Camera								createCamera;
	public int									ActionIconNum = 24;

	/// <summary>
	/// Maps icon key text ("1" to "24") to a localized action name; filled only by SaveActionIcons.
	/// </summary>
	public Dictionary<string, string>			IconList;
	private Icon[]								m_Icons;

	private RenderTexture						posetex;

	public GameObject							m_ModuleObj;
	public Module								m_Module;
	/// <summary>
	/// Slot whose frame shows PoseSelect; OnPlayAnim keeps this selection when it stops playback
	/// and returns to time 0.
	/// </summary>
	private int									m_sSelectPoseNum = 0;
	/// <summary>
	/// One-based row into texturePoses; it is set to 1 here and in init and nothing in this class
	/// changes it, so only the first row is read or written.
	/// </summary>
	private int									m_sSelectActionNum = 1;
	/// <summary>
	/// Set when OnPlayAnim starts the clip and cleared by Update once playback ends; OnActionDelete
	/// does nothing while it is set.
	/// </summary>
	private bool								m_bIsPlay = false;
    private ActionButtons                       m_ActionButtons;
    /// <summary>
    /// Thumbnails indexed [m_sSelectActionNum - 1][slot]: four rows of four slot textures.
    /// </summary>
    private List<Texture2D[]>                   texturePoses = new List<Texture2D[]>()
                                                {
                                                    new Texture2D[4],
                                                    new Texture2D[4],
                                                    new Texture2D[4],
                                                    new Texture2D[4],
                                                };

	/// <summary>
	/// Clears slots and thumbnails before the screen is first shown; the model references stay
	/// unset until SettingStart.
	/// </summary>
	private void Start()
	{
		init();
	}

	private void Update()
	{
        // Clears the play flag on the first frame the module's Animation reports nothing playing,
        // whether the clip ended or OnPlayAnim stopped it.
        if(
            SingletonMonoBehaviour<CreateManager>.Instance.m_Module &&
            SingletonMonoBehaviour<CreateManager>.Instance.m_Module.m_Anim.isPlaying == false && m_bIsPlay == true)
		{
			m_bIsPlay = false;
		}
	}

	/// <summary>
	/// Valid only after SaveActionIcons; the index is zero-based, so index 0 returns key "1".
	/// </summary>
	public string GetIconKey(int index)
	{
		return m_Icons[index].key;
	}

	public string GetIconValue(int index)
	{
		return m_Icons[index].value;
	}

	/// <summary>
	/// Returns every slider in ActionUI to 0.
	/// </summary>
	public void ResetToLevers()
	{
		for (int i = 0; i < ActionUI.Length; i++)
		{
			ActionUI[i].value = 0f;
		}
	}

    /// <summary>
    /// Until this runs, m_ActionButtons is null and Reset skips clearing the buttons.
    /// </summary>
    public void SetActionButtons()
    {
        m_ActionButtons = ActionButtons.GetComponent<ActionButtons>();
    }

	/// <summary>
	/// Entry point when the screen opens: state is cleared through init, then the model root and
	/// Module are taken from CreateManager for the pose, play and delete methods.
	/// </summary>
	public void SettingStart()
	{
		init();

		m_ModuleObj = SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent;
		m_Module    = SingletonMonoBehaviour<CreateManager>.Instance.m_Module;

		Parts[] parts = FindObjectsOfType<Parts>();
    }

	/// <summary>
	/// Replaces all thumbnail rows with empty ones, selects slot 0 and action row 1, and lets Reset
	/// bring the slot UI back to the state where only the first plus icon shows.
	/// </summary>
	public void init()
	{
        texturePoses = new List<Texture2D[]>()
        {
            new Texture2D[4],
            new Texture2D[4],
            new Texture2D[4],
            new Texture2D[4],
        };
		m_sSelectPoseNum = 0;
		m_sSelectActionNum = 1;
		Reset();
	}

    /// <summary>
    /// Icon keys are the one-based index as text, and values come from localization keys
    /// Action_Name_01 to 24. Indices 0 to 23 are written one by one, so ActionIconNum below 24
    /// throws an index error, and entries above 23 get only a key.
    /// </summary>
    public void SaveActionIcons()
	{
		// A new dictionary on each call, so a second call does not hit duplicate keys in Add.
		IconList = new Dictionary<string, string>();

		m_Icons = new Icon[ActionIconNum];
		for(int i = 0; i < m_Icons.Length; i++)
		{
			m_Icons[i].key = (i + 1).ToString();
		}

        m_Icons[0].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_01).Content;
        m_Icons[1].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_02).Content;
        m_Icons[2].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_03).Content;
        m_Icons[3].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_04).Content;
        m_Icons[4].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_05).Content;
        m_Icons[5].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_06).Content;
        m_Icons[6].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_07).Content;

        m_Icons[7].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_08).Content;
        m_Icons[8].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_09).Content;
        m_Icons[9].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_10).Content;
        m_Icons[10].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_11).Content;
        m_Icons[11].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_12).Content;

        m_Icons[12].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_13).Content;
        m_Icons[13].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_14).Content;
        m_Icons[14].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_15).Content;
        m_Icons[15].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_16).Content;

        m_Icons[16].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_17).Content;
        m_Icons[17].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_18).Content;
        m_Icons[18].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_19).Content;
        m_Icons[19].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_20).Content;
        m_Icons[20].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_21).Content;
        m_Icons[21].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_22).Content;
        m_Icons[22].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_23).Content;
        m_Icons[23].value = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.C120_Action_Name_24).Content;

        for (int i = 0; i < m_Icons.Length; i++)
        {
            IconList.Add(m_Icons[i].key, m_Icons[i].value);
        }
    }

	/// <summary>
	/// Toggle. While playing, it stops and snaps the model back to time 0, keeping the highlighted
	/// slot. Otherwise the parts are updated, the clip is rebuilt from the curve dictionary and it
	/// starts.
	/// </summary>
	public void OnPlayAnim()
    {
        if(m_Module.m_Anim.isPlaying)
        {
            m_Module.m_Anim.Stop();
            _SelectPoseChange(0, m_sSelectPoseNum);
        }
        else
        {
            ResetPartsAddRotate();
            AnimationClip ani = _ModelingAnim(m_Module);
            ani.name = "tesAni";
            // The clip is added under the same name each time, so each run registers the newest
            // build under "tesAni" before playing it.
            m_Module.m_Anim.AddClip(ani, ani.name);
            m_Module.m_Anim.Play(ani.name);
            m_bIsPlay = true;
        }
	}

	/// <summary>
	/// Uses m_ModuleObj, so SettingStart must have run.
	/// </summary>
	public void ResetPartsAddRotate()
	{
		Parts[] parts = m_ModuleObj.GetComponentsInChildren<Parts>();
		foreach (Parts p in parts)
		{
			p.UpdateRotate();
		}
	}

    /// <summary>
    /// The slot number doubles as the sample time, so selecting slot 2 shows the model as keyed at
    /// time 2.
    /// </summary>
    public void OnPoseSelect(int num)
    {
        _SelectPoseChange(num, num);
    }

	/// <summary>
	/// Starts editing. If slot 0 is selected, selection, plus button and plus icon move to slot 1,
	/// and the background that covers the slots is hidden.
	/// </summary>
	public void OnDefaultPose()
	{
		int pNum = m_sSelectPoseNum;
		NonActionSetBackground.SetActive(false);

		if (pNum == 0)
		{
			Poses[0].PlusButton = false;
			Poses[0].PlusIcon = false;

			Poses[1].PlusButton = true;
			Poses[1].PlusIcon = true;
			Poses[1].Frame.sprite = PoseSelect;

			m_sSelectPoseNum = 1;
		}

		//最適化
		if (Poses[0].Image.texture == null)
		{
			// Slot 0's thumbnail is captured only while it has no texture; _PoseUIUpdate(0) stores
			// it in texture slot 0.
			_PoseUIUpdate(0);
		}
	}

    /// <summary>
    /// Only the newest set slot keeps a delete button. Its plus icon is hidden, and the next slot
    /// gets a plus button and icon, except after slot 3, which has no next slot. Keys are written
    /// last.
    /// </summary>
    public void OnSetAnim(int num)
    {
		int ePoseNum;
        ePoseNum = num;

        if(ePoseNum != 0)
        {
            Poses[ePoseNum].DeleteButton = true;
            Poses[ePoseNum - 1].DeleteButton = false;
        }
		Poses[ePoseNum].PlusIcon = false;

        if(ePoseNum != 3)
        {
		    Poses[ePoseNum + 1].PlusButton = true;
        	Poses[ePoseNum + 1].PlusIcon = true;
        }
		_SetPose(ePoseNum);
    }

    /// <summary>
    /// Leaves the screen: joints are shown again, part selection is cleared, the model is sampled
    /// at the default clip's first frame and the slot UI is reset before the CREATE scene is
    /// requested.
    /// </summary>
    public void OnBackButton()
    {
		SingletonMonoBehaviour<CreateManager>.Instance.ActiveJoint(true);
        SingletonMonoBehaviour<CreateManager>.Instance._SetSelectParts(null);
        m_Module.m_DefaultClip.SampleAnimation(m_ModuleObj, 0f);
		Reset();
		SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CREATE);
    }

    /// <summary>
    /// Empty-slot state: thumbnails cleared, every slot's pose, plus and delete controls hidden,
    /// and only slot 0's plus icon shown.
    /// </summary>
    public void Reset()
    {
        if(m_ActionButtons != null)
        {
            m_ActionButtons.Reset();
        }

		NonActionSetBackground.SetActive(true);
		_PoseUIUndo();
		for (int i = 0; i < 4; i++)
        {
            Poses[i].PoseButton		= false;
            Poses[i].PlusIcon		= false;
            Poses[i].PlusButton		= false;
            Poses[i].DeleteButton	= false;
        }
		Poses[0].PlusIcon = true;
	}

	/// <summary>
	/// Walks each "Child" container depth-first. A child's descendants are added before the child
	/// itself, and the two lists stay index-aligned as pairs of center transform and its Parts
	/// transform.
	/// </summary>
	public void FindChildObj(Transform parent, ref List<Transform> pAddChildCenter, ref List<Transform> pAddChildParts)
	{
		foreach (Transform child in parent.FindChild("Child"))
		{
			FindChildObj(child.GetChild(0).GetComponentInChildren<Parts>().transform, ref pAddChildCenter, ref pAddChildParts);
			pAddChildCenter.Add(child.GetChild(0));
			pAddChildParts.Add(child.GetChild(0).GetComponentInChildren<Parts>().transform);
		}
	}

	/// <summary>
	/// A direct child counts only if a Parts lies in its subtree. Recursion into that Parts'
	/// "Child" container happens only when the Parts subtree has a Rigidbody. Entries are added
	/// after the recursion, so deeper parts come first, and both lists stay index-aligned.
	/// </summary>
	public void FindChildObj2(Transform parent, ref List<Transform> pAddCenterParent, ref List<Transform> pAddPartsObj)
	{
		foreach (Transform child in parent)
		{
			if (child.GetComponentInChildren<Parts>() != null)
			{
                if (child.GetComponentInChildren<Parts>().GetComponentsInChildren<Rigidbody>().Length > 0)
				{
					//子供の子供を再起検索する
					FindChildObj2(child.GetComponentInChildren<Parts>().transform.FindChild("Child"), ref pAddCenterParent, ref pAddPartsObj);
				}

                //TagがModuleの時調べる
                if (child.GetComponentInChildren<Parts>().gameObject.tag == "Module")
                {
                    // A Module-tagged part without a direct "Center" child is skipped in both
                    // lists, keeping them the same length.
                    if (child.FindChild("Center") != null)
                    {
                        pAddCenterParent.Add(child.FindChild("Center"));
                    pAddPartsObj.Add(child.GetComponentInChildren<Parts>().transform);
                    }
                }
			}
		}
	}

	/// <summary>
	/// Animaiton設定する
	/// </summary>
	public void KeySet(ref AnimationClip anim, Dictionary<string, AnimationCurve> curveDic, int num, float time, float value, string path, string property, Type type)
	{
		// Curves live in curveDic under "path_property" and persist across calls. Each call adds
		// or replaces the key at time, then writes the curve into anim. num is used as a key
		// index, which matches time only while keys exist for every earlier integer time.
		Keyframe animKey = new Keyframe(time, value);

		AnimationCurve animCurve = new AnimationCurve();

		// An existing curve is reused so earlier poses' keys stay. A new one is registered before
		// keys are added, and since AnimationCurve is a reference type, the dictionary sees them.
		if (curveDic.ContainsKey(path + "_" + property))
		{
			animCurve = curveDic[path + "_" + property];
		}
		else
		{
			curveDic.Add(path + "_" + property, animCurve);
		}

        // Energy keys are stepped: infinite tangents make the curve hold each value until the next
        // key instead of blending.
        if(property == "EnagyValue")
        {
            animKey.inTangent = Mathf.Infinity * 1f;
            animKey.outTangent = Mathf.Infinity * 1f;

            int ret = animCurve.AddKey(animKey);
            // AddKey returns -1 when a key already sits at that time; MoveKey then overwrites the
            // key at index num, so setting a pose again replaces its old value.
            if (ret == -1)
            {
                animCurve.MoveKey(num, animKey);
            }
            anim.SetCurve(path, type, property, animCurve);
            return;
        }

		int keyIndex = animCurve.AddKey(animKey);
        if (keyIndex == -1)
        {
            animCurve.MoveKey(num, animKey);
        }

		// Makes the segment from the previous key linear by giving both of its ends the same
		// slope.
		if (num > 0)
		{
			// keys returns copies and Keyframe is a struct, so edits take effect only through the
			// MoveKey calls below.
			Keyframe before = animCurve.keys[num - 1];
			Keyframe current = animCurve.keys[num];

			Keyframe copyBefore = new Keyframe(before.time, before.value, before.inTangent, before.outTangent);
			Keyframe copyCurrent = new Keyframe(current.time, current.value, current.inTangent, current.outTangent);

			float tan = 0f;

			if (path.Contains("eularAngle"))
			{
				_GetLinearTangentForRotation(copyBefore, copyCurrent);
			}
			else
			{
				// Example: a previous key (0, 10) and this key (1, 30) give slope (30 - 10) / (1 -
				// 0) = 20.
				tan = (copyCurrent.value - copyBefore.value) / (copyCurrent.time - copyBefore.time);
			}

			copyBefore.outTangent = tan;
			copyCurrent.inTangent = tan;

			// Both keys keep their times, so their order and indices in the curve stay the same.
			animCurve.MoveKey(num - 1, copyBefore);
			animCurve.MoveKey(num, copyCurrent);
		}

		anim.SetCurve(path, type, property, animCurve);
	}

	/// <summary>
	/// Picks random distinct modules and gives each a direction of -1 or +1. The count runs from 1
	/// to Count inclusive because the int Range maximum is exclusive, so 3 modules give 1, 2 or 3
	/// picks. With no modules it returns null, not an empty map.
	/// </summary>
	public Dictionary<Module, int> OnRandomAction()
	{
		Dictionary<Module, int> pStickList = new Dictionary<Module, int>();

		Dictionary<int, Module> pModulelist = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo.moduleList;
		if(pModulelist.Count == 0)
        {
            return null;
        }
		int isStickTotal = UnityEngine.Random.Range(1, pModulelist.Count + 1);
		int pCount = 0;
		int[] pDirNum = { -1, 1 };

		while (pCount < isStickTotal)
		{
			// An index whose module is already chosen is drawn again without counting, so the loop
			// ends only after isStickTotal distinct modules are picked.
			int pListNum = UnityEngine.Random.Range(0, pModulelist.Count);
			if (pStickList.ContainsKey(pModulelist.ElementAt(pListNum).Value))
			{
				continue;
			}
			else
			{
				// 0 or 1, used as an index into pDirNum to pick -1 or +1.
				int sNum = UnityEngine.Random.Range(0, 2);

				pStickList.Add(pModulelist.ElementAt(pListNum).Value, pDirNum[sNum]);

				pCount++;
			}
		}
		return pStickList;
	}

    /// <summary>
    /// Slot 1 holds the first user pose, so its PoseImage flag stands for the whole check.
    /// </summary>
    public bool IsActionSetInOne()
    {
		//１つでもアクション製作しているか否か
        if(Poses[1].PoseImage)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// With no pose set, a notice with an empty callback is shown. Otherwise the loading state is
    /// shown and the new-module request is sent.
    /// </summary>
    public void IsActionSet()
    {
		bool ret = IsActionSetInOne() == false;
        if (ret)
        {
            SingletonMonoBehaviour<UIManager>.Instance.ShowDialog(LocalizeKey.D000_Action_Caption_Confirm,
            LocalizeKey.D000_Action_Info_Non_Action,
            () => { }, DIALOG_BACKGROUND_COLOR.WHITE, true, false);
        }
        else
        {
            SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
            SingletonMonoBehaviour<ApiModuleManager>.Instance.SendModuleNewRequest();
        }
    }

    /// <summary>
    /// Removes pose index from every curve and reopens that slot. RemoveKey takes a key index,
    /// which equals the pose time while keys run contiguously from 0.
    /// </summary>
    public void OnActionDelete(int index)
    {
        if (m_bIsPlay)
        {
            return;
        }

        foreach (var curve in m_Module.m_AnimCurveDic.Values)
        {
            curve.RemoveKey(index);
        }
        // The model goes back to the default clip's first frame, not to a remaining pose.
        m_Module.m_DefaultClip.SampleAnimation(m_ModuleObj, 0f);
        m_sSelectPoseNum = index;
        texturePoses[m_sSelectActionNum - 1][index] = null;

        Poses[index].PoseImage = false;
        Poses[index].PoseButton = false;
        // Only the deleted slot keeps a plus button, so poses are set again from there.
        for (int i = 0; i < 4; i++)
        {
            Poses[i].PlusButton = false;
        }
        Poses[index].PlusButton = true;
        Poses[index].PlusIcon = true;
        Poses[index].DeleteButton = false;
        foreach (Pose p in Poses)
        {
            p.Frame.sprite = PoseNonSelect;
        }
        Poses[index].Frame.sprite = PoseSelect;
        // The next slot's plus icon is hidden and the previous slot gets the delete button back,
        // so deletion walks back one slot at a time.
        if (index != 3)
        {
            Poses[index + 1].PlusIcon = false;
        }
        if (index != 1)
        {
            Poses[index - 1].DeleteButton = true;
        }
    }

    public bool IsPlayingAnim()
    {
        return m_bIsPlay;
    }

	/// <summary>
	/// Keys go in at time SetPoseNum. Setting slot 1 first records the current model at time 0, so
	/// the clip has a start key. The next slot is then selected, clamped to 1..3: setting slot 3
	/// keeps slot 3 selected and previews time 3.
	/// </summary>
	private void _SetPose(int SetPoseNum)
	{
		//１つ目のかけら
		if (SetPoseNum == 1)
		{
			//１つ目をセットしたら初期値も登録
			_SetKeyClip(0, ref m_Module.m_AnimCurveDic, ref m_Module.m_ModuleAnim, m_ModuleObj.transform);
		}

		//セットするポーズ
		_SetKeyClip(SetPoseNum, ref m_Module.m_AnimCurveDic, ref m_Module.m_ModuleAnim, m_ModuleObj.transform);

		//Poseセットすれば次のセットをできるようにする
		int sTimeLast = Mathf.Clamp(SetPoseNum + 1, 1, 3);
		_SelectPoseChange(SetPoseNum, sTimeLast);
	}

	/// <summary>
	/// clip is replaced by a new legacy clip holding only this call's curves; the lasting data is
	/// in pCurveDic.
	/// </summary>
	public void _SetKeyClip(int setNum, ref Dictionary<string, AnimationCurve> pCurveDic, ref AnimationClip clip, Transform targetTrans)
	{
		clip = new AnimationClip();
		clip.legacy = true;

		List<Transform> pAddCenterParent = new List<Transform>();
		List<Transform> pAddPartsParent = new List<Transform>();

		FindChildObj2(targetTrans, ref pAddCenterParent, ref pAddPartsParent);

		foreach (var tCenter in pAddCenterParent)
		{
			var pObj = tCenter;
			var pPath = PathName2(pObj);

            Transform pPartsCenter = tCenter.GetChild(0);

            var pChildPath = PathName2(pPartsCenter);

            // Angles above 180 are wrapped to negative, so keys lie in (-180, 180]. For example,
            // 270 is stored as -90, and blending toward 10 covers 100 degrees instead of 260.
            KeySet(ref clip, pCurveDic, setNum, setNum, pPartsCenter.localEulerAngles.x > 180f ? pPartsCenter.localEulerAngles.x - 360f : pPartsCenter.localEulerAngles.x, pChildPath, "localEulerAngles.x", typeof(Transform));
            KeySet(ref clip, pCurveDic, setNum, setNum, pPartsCenter.localEulerAngles.y > 180f ? pPartsCenter.localEulerAngles.y - 360f : pPartsCenter.localEulerAngles.y, pChildPath, "localEulerAngles.y", typeof(Transform));
            KeySet(ref clip, pCurveDic, setNum, setNum, pPartsCenter.localEulerAngles.z > 180f ? pPartsCenter.localEulerAngles.z - 360f : pPartsCenter.localEulerAngles.z, pChildPath, "localEulerAngles.z", typeof(Transform));

            Transform pPartsPos = tCenter.GetChild(0).GetChild(0);

            string pPartsPosPath = PathName2(pPartsPos);
		}
        foreach (var tPartsCenter in pAddPartsParent)
        {
			var pObj = tPartsCenter;
			var pPath = PathName2(pObj);

			// Only connected parts get energy and add-rotate keys.
			if (tPartsCenter.GetComponent<Parts>().m_bIsConnect)
			{

                KeySet(ref clip, pCurveDic, setNum, setNum, tPartsCenter.GetComponent<Parts>().EnagyValue, pPath, "EnagyValue", typeof(Parts));

				//１つ目のポーズ（アクションをする直前にモデリングニュートラルポーズ）
				if (setNum == 0)
				{
					KeySet(ref clip, pCurveDic, setNum, setNum, 0f, pPath, "pose1AddRotate", typeof(Parts));
					KeySet(ref clip, pCurveDic, setNum, setNum, 0f, pPath, "pose2AddRotate", typeof(Parts));
					KeySet(ref clip, pCurveDic, setNum, setNum, 0f, pPath, "pose3AddRotate", typeof(Parts));
				}
				else
				{
					// Each add-rotate channel carries its value from the previous pose time
					// forward. This needs those curves to exist already, which the time-0 keys
					// provide.
					KeySet(ref clip, pCurveDic, setNum, setNum, pCurveDic[pPath + "_pose1AddRotate"].Evaluate(setNum - 1), pPath, "pose1AddRotate", typeof(Parts));
					KeySet(ref clip, pCurveDic, setNum, setNum, pCurveDic[pPath + "_pose2AddRotate"].Evaluate(setNum - 1), pPath, "pose2AddRotate", typeof(Parts));
					KeySet(ref clip, pCurveDic, setNum, setNum, pCurveDic[pPath + "_pose3AddRotate"].Evaluate(setNum - 1), pPath, "pose3AddRotate", typeof(Parts));
				}

				//付け足し回転の値をキーに入れる
				if (setNum > 0)
				{
					// The current pose's own channel is then overwritten with addRotateParameter;
					// pose 2, for example, writes pose2AddRotate at time 2.
					KeySet(ref clip, pCurveDic, setNum, setNum, tPartsCenter.GetComponent<Parts>().addRotateParameter, pPath, "pose" + setNum + "AddRotate", typeof(Parts));
				}
			}
        }

		//UIの更新
		if (setNum > 0)
		{
			// num is one above the pose. Pose 1 shows on Poses[2].Image and fills texture slot 1.
			// Pose 3 passes 4, which matches no branch, so Poses[0].Image is used and texture slot
			// 3 is filled.
			_PoseUIUpdate(setNum + 1);
		}
	}

	/// シーンにレイアウトされているカメラを使用して、render Textureにキャプチャを取る
	private void _PoseUIUpdate(int num)
	{
		#region 画像上

		// A new render texture is made on every capture and the camera renders into it once.
		// Target and active texture are cleared and the texture released afterwards so normal
		// rendering resumes.
		posetex = new RenderTexture(createCamera.pixelHeight, createCamera.pixelHeight, 24);

        Texture2D img;
		// Defaults to slot 0's image; num 0 to 3 each select their own slot.
		RawImage poseRawImage = Poses[0].Image;
		if (num == 0) { poseRawImage = Poses[0].Image; }
		if (num == 1) { poseRawImage = Poses[1].Image; }
		if (num == 2) { poseRawImage = Poses[2].Image; }
		if (num == 3) { poseRawImage = Poses[3].Image; }

		// Square readback texture, each side the camera's pixel height, without mipmaps.
		img = new Texture2D(posetex.width, posetex.height, TextureFormat.ARGB32, false, false);

		//render texture作成
		createCamera.targetTexture = posetex;
		createCamera.Render();

		// ReadPixels copies from the active render texture. The source rect is offset horizontally
		// by half the difference between the camera's pixel width and the texture width.
		RenderTexture.active = posetex;
		//実際にキャプチャーをする。キャプチャー場所は始点を
		img.ReadPixels(new Rect((createCamera.pixelWidth - posetex.width) / 2, 0, posetex.width, posetex.height), 0, 0);
		img.Apply();

		poseRawImage.texture = img;
		poseRawImage.enabled = true;

        // num 0 and num 1 both write texture slot 0; a higher num writes slot num - 1.
        texturePoses[m_sSelectActionNum - 1][(num != 0 ? num - 1 : num)] = img;
		
		createCamera.targetTexture = null;
        RenderTexture.active = null;
        posetex.Release();
        Destroy(posetex);

		#endregion
	}

	/// <summary>
	/// Clears the current row's thumbnails, the slot images and the PoseImage flags, and sets all
	/// frames back to unselected.
	/// </summary>
	private void _PoseUIUndo()
	{
		Poses[0].Frame.sprite = PoseNonSelect;
		Poses[1].Frame.sprite = PoseNonSelect;
		Poses[2].Frame.sprite = PoseNonSelect;
		Poses[3].Frame.sprite = PoseNonSelect;

        texturePoses[m_sSelectActionNum - 1][0] = null;
        texturePoses[m_sSelectActionNum - 1][1] = null;
        texturePoses[m_sSelectActionNum - 1][2] = null;
        texturePoses[m_sSelectActionNum - 1][3] = null;

        Poses[0].Image.texture = texturePoses[m_sSelectActionNum - 1][0];
        Poses[1].Image.texture = texturePoses[m_sSelectActionNum - 1][1];
        Poses[2].Image.texture = texturePoses[m_sSelectActionNum - 1][2];
        Poses[3].Image.texture = texturePoses[m_sSelectActionNum - 1][3];
		Poses[0].PoseImage = false;
		Poses[1].PoseImage = false;
		Poses[2].PoseImage = false;
		Poses[3].PoseImage = false;
	}

	/// <summary>
	/// Buttons become interactable only for slots that hold a captured texture; images of empty
	/// slots are hidden.
	/// </summary>
	private void _PoseUIDraw()
	{
        Poses[0].Button.interactable = false;
        Poses[1].Button.interactable = false;
        Poses[2].Button.interactable = false;
        Poses[3].Button.interactable = false;

        if (texturePoses[m_sSelectActionNum - 1][0] != null)
		{
			Poses[0].Image.texture = texturePoses[m_sSelectActionNum - 1][0];
			Poses[0].Image.enabled = true;
            Poses[0].Button.interactable = true;
        }
		else
		{
			Poses[0].Image.enabled = false;
        }
		
		if ((texturePoses[m_sSelectActionNum - 1][1]) != null)
		{
			Poses[1].Image.texture = texturePoses[m_sSelectActionNum - 1][1];
			Poses[1].Image.enabled = true;
            Poses[1].Button.interactable = true;
        }
		else
		{
			Poses[1].Image.enabled = false;
        }

		if ((texturePoses[m_sSelectActionNum - 1][2] != null))
		{
			Poses[2].Image.texture = texturePoses[m_sSelectActionNum - 1][2];
			Poses[2].Image.enabled = true;
            Poses[2].Button.interactable = true;
		}
		else
		{
			Poses[2].Image.enabled = false;
        }

		if ((texturePoses[m_sSelectActionNum - 1][3] != null))
		{
			Poses[3].Image.texture = texturePoses[m_sSelectActionNum - 1][3];
			Poses[3].Image.enabled = true;
            Poses[3].Button.interactable = true;
        }
		else
		{
			Poses[3].Image.enabled = false;
        }
	}


	/// <summary>
	/// Names are joined up through the parents until the direct child of m_ModuleObj, so
	/// m_ModuleObj/A/B gives "A/B".
	/// </summary>
	public string PathName(Transform child)
	{
		string path = child.name;

		if (child.parent.gameObject == m_ModuleObj)
		{
			return path;
		}

		if (child.parent != null)
		{
			path = PathName(child.parent) + "/" + child.name;
		}
		return path;
	}

    /// <summary>
    /// Walks up until a transform has a direct Parts child and makes the path relative to it. If X
    /// has a Parts child, X/Center/Inner gives "X/Center/Inner", and X alone gives "X".
    /// </summary>
    public string PathName2(Transform child)
    {
        string path = child.name;
        bool hasPartsChild = false;
        for (var i = 0; i < child.childCount; i++)
        {
            if (child.GetChild(i).GetComponent<Parts>() != null)
            {
                hasPartsChild = true;
            }
        }
        if (!hasPartsChild)
        {
            path = PathName2(child.parent) + "/" + child.name;
        }
        return path;
    }

    /// <summary>
    /// Converts a PathName2 path into one relative to moduleObj. The first segment is looked up by
    /// name in serchPartsList and that transform's ancestors are prefixed: "Arm/Center" with Arm
    /// under Body under moduleObj gives "Body/Arm/Center". If names repeat, the last match wins; if
    /// none match, childPath comes back unchanged.
    /// </summary>
    string ChildObjFullPath(string childPath, GameObject moduleObj, List<Transform> serchPartsList)
	{

		string serchObjName = childPath.Split(new string[] { "/" }, System.StringSplitOptions.None)[0];

		Transform moduleAllChild = moduleObj.GetComponentInChildren<Transform>();
		Transform serchObjForParents = null;
		foreach (Transform serchObj in serchPartsList)
		{
			if (serchObj.name == serchObjName)
			{
				serchObjForParents = serchObj;
			}
		}

		string pFullPath = string.Empty;
		if (serchObjForParents != null)
		{
			// Climbs to moduleObj; moduleObj's own name is not added to the path.
			while (serchObjForParents != moduleObj.transform)
			{
				serchObjForParents = serchObjForParents.parent;
				if (serchObjForParents != moduleObj.transform)
				{
					pFullPath = serchObjForParents.name + "/" + pFullPath;
				}
			}
		}
		return pFullPath + childPath;
	}

	/// <summary>
	/// Lists Module-tagged descendants depth-first, skipping any named ModuleCenter. Recursion goes
	/// only through matching children, so a tagged object under an untagged one is not listed.
	/// </summary>
	void ModuleObjSeach(List<Transform> objs, Transform parentObj)
	{
		for (var i = 0; i < parentObj.childCount; i++)
		{
			if (parentObj.GetChild(i).tag == "Module" && parentObj.GetChild(i).name != "ModuleCenter")
			{
				objs.Add(parentObj.GetChild(i));
				ModuleObjSeach(objs, parentObj.GetChild(i));
			}
		}
	}

	/// <summary>
	/// Adds 360 once, so inputs in [-360, 360) land in [0, 360).
	/// </summary>
	private float _Mod360(float angle)
	{
		return angle < 0 ? angle + 360 : angle;
	}

	/// <summary>
	/// Slope for the shorter way round between two angles. From 350 to 10 the difference is 20,
	/// giving 20/Δt. From 10 to 350 the difference is 340, which becomes -20/Δt.
	/// </summary>
	public float _GetLinearTangentForRotation(Keyframe from_keyframe, Keyframe to_keyframe)
	{
		float to_value = this._Mod360(to_keyframe.value);
		float from_value = this._Mod360(from_keyframe.value);
		float diff = this._Mod360(to_value - from_value);
		if (diff < 180)
		{
			return diff / (to_keyframe.time - from_keyframe.time);
		}
		else
		{
			return (diff - 360) / (to_keyframe.time - from_keyframe.time);
		}
	}

	/// <summary>
	/// sPoseTime is the clip time to show and sSelectNum the slot to highlight; they differ when
	/// playback stops (time 0, slot kept). The preview clip is rebuilt from the curve dictionary on
	/// every call.
	/// </summary>
	private void _SelectPoseChange(int sPoseTime, int sSelectNum)
	{
		m_sSelectPoseNum = sSelectNum;
		Poses[0].Frame.sprite = PoseNonSelect;
		Poses[1].Frame.sprite = PoseNonSelect;
		Poses[2].Frame.sprite = PoseNonSelect;
		Poses[3].Frame.sprite = PoseNonSelect;

		if (sSelectNum == 0) { Poses[0].Frame.sprite = PoseSelect; }
		if (sSelectNum == 1) { Poses[1].Frame.sprite = PoseSelect; }
		if (sSelectNum == 2) { Poses[2].Frame.sprite = PoseSelect; }
		if (sSelectNum == 3) { Poses[3].Frame.sprite = PoseSelect; }

		_PoseUIDraw();

		AnimationClip ani = _ModelingAnim(m_Module);

		// Samples only when the clip reaches sPoseTime. Otherwise the model falls back to
		// CreateManager's module clip at time 0. RotationController is refreshed only after the
		// first branch.
		if (ani != null && ani.length >= sPoseTime)
		{
			ani.SampleAnimation(m_ModuleObj, sPoseTime);
            SingletonMonoBehaviour<RotationController>.Instance.ParameterUpdate();
        }
		else if (m_ModuleObj != null)
		{
			SingletonMonoBehaviour<CreateManager>.Instance.m_Module.m_ModuleAnim.SampleAnimation(m_ModuleObj, 0);
		}

		List<Transform> pAddCenterObj = new List<Transform>();
		List<Transform> pAddPartsObj = new List<Transform>();

		if (m_ModuleObj != null)
		{
			FindChildObj2(m_ModuleObj.transform, ref pAddCenterObj, ref pAddPartsObj);
		}

		foreach (var tParts in pAddPartsObj)
		{
         }

		
	}

	/// <summary>
	/// Keys have the form "path_property". The split yields the PathName2 path and the property. A
	/// property containing "local" binds to Transform, and every other property binds to Parts.
	/// </summary>
	public AnimationClip _ModelingAnim(Module module)
	{
		Debug.Log("animationstart");
		AnimationClip pAnimClip = new AnimationClip();
		pAnimClip.legacy = true;

		List<Transform> pModuleChildObj = new List<Transform>();

		// These Module-tagged objects form the name lookup set for ChildObjFullPath.
		ModuleObjSeach(pModuleChildObj, module.transform);

		foreach (string keyPath in module.m_AnimCurveDic.Keys)
		{
			string[] splitPath = keyPath.Split(new string[] { "_" }, System.StringSplitOptions.None);
			string wholePath = ChildObjFullPath(splitPath[0], module.gameObject, pModuleChildObj);

			Type animType = typeof(Transform);
			if (splitPath[1].IndexOf("local") < 0)
			{
				animType = typeof(Parts);
			}
			pAnimClip.SetCurve(wholePath, animType, splitPath[1], module.m_AnimCurveDic[keyPath]);
		}

		return pAnimClip;
	}

	/// <summary>
	/// Pulses a frame while m_bIsPlay is set. Brightness rises by 0.06 each frame until it reaches
	/// 1, then falls until 0.6 or lower. The slot for the current time window pulses while the
	/// others stay white, and all frames return to white once playback ends.
	/// </summary>
	private IEnumerator AnimPlayTime()
	{
		float time = 0;
		float fColorValue = 0f;
		bool bColorReverse = false;

		while (m_bIsPlay)
		{
            if (bColorReverse == false)
			{
                fColorValue += 0.06f;
				if (fColorValue >= 1f)
				{
                    bColorReverse = true;
				}
			}
            else
			{
				fColorValue -= 0.06f;
                if (fColorValue <= 0.6f)
				{
					bColorReverse = false;
				}
			}

			//何ポーズ目かの判定
			if (0f <= time && time <= 1f)
			{
                //色
				Poses[0].Frame.color = new Color(1f, 1f, 1f, 1f);
                Poses[1].Frame.color = new Color(fColorValue, fColorValue, fColorValue, 1f);
                Poses[2].Frame.color = new Color(1f, 1f, 1f, 1f);
                Poses[3].Frame.color = new Color(1f, 1f, 1f, 1f);
			}
			if (1f < time && time <= 2f)
			{
				Poses[0].Frame.color = new Color(1f, 1f, 1f, 1f);
				Poses[1].Frame.color = new Color(1f, 1f, 1f, 1f);
                Poses[2].Frame.color = new Color(fColorValue, fColorValue, fColorValue, 1f);
                Poses[3].Frame.color = new Color(1f, 1f, 1f, 1f);
			}
			if (2f < time && time <= 3f)
			{
				Poses[0].Frame.color = new Color(1f, 1f, 1f, 1f);
				Poses[1].Frame.color = new Color(1f, 1f, 1f, 1f);
				Poses[2].Frame.color = new Color(1f, 1f, 1f, 1f);
                Poses[3].Frame.color = new Color(fColorValue, fColorValue, fColorValue, 1f);
			}

			yield return null;
		}

		Poses[0].Frame.color = new Color(1f, 1f, 1f, 1f);
		Poses[1].Frame.color = new Color(1f, 1f, 1f, 1f);
		Poses[2].Frame.color = new Color(1f, 1f, 1f, 1f);
		Poses[3].Frame.color = new Color(1f, 1f, 1f, 1f);
	}
}
