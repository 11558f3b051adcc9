/*
 * Drives a legacy Animation component for one module of a Mobilmo by building clips from curve
 * dictionaries keyed as "path_property". The text before the first underscore is the relative
 * transform path. The text between the first and second underscore names the property, and whether
 * it contains "local" decides if the curve targets Transform or Parts. SetDefaultAnim seeds the
 * end-pose curves, one key at time 0 per property, and loops that pose; FeedAnim and
 * FeedReverseAnim return false until those curves exist, and only process properties the end pose
 * holds. PlayAnim plays the forward or reverse clip and then rewrites the end pose from it. Update
 * and LateUpdate branch on the current scene type: they request playback, restore the pose once a
 * clip stops, and detach the module onto the core when its action-part joint is gone.
 */
using System.Collections.Generic;
using UnityEngine;

public class Module : MonoBehaviour
{
    [HideInInspector]
    public GameObject m_ModuleObj = null;//モジュールオブジェクト

    [HideInInspector]
    public GameObject m_CoreObj = null;//センターパーツオブジェクト

    [SerializeField]
    public Parts ParentParts = null;

    [SerializeField]
    public Animation m_Anim = null;

    [HideInInspector]
    public AnimationClip m_ModuleAnim = null;

    [HideInInspector]
    public AnimationClip m_ModuleReverseAnim = null;

    [HideInInspector]
    public Dictionary<string, AnimationCurve> m_AnimCurveDic = new Dictionary<string, AnimationCurve>();

    [HideInInspector]
    public Dictionary<string, AnimationCurve> m_ReverseCurveDic = new Dictionary<string, AnimationCurve>();

    /// <summary>
    /// Filled through ActionManager in SetDefaultAnim; the last key of each curve seeds the end
    /// pose.
    /// </summary>
    public Dictionary<string, AnimationCurve> m_pDefaultCurve = new Dictionary<string, AnimationCurve>();

    public AnimationClip m_DefaultClip = null;

    public string iconKey = "TES";

    private AnimationClip m_EndPoseClip = null;
    /// <summary>
    /// One curve per property, each holding a single key at time 0. Its key set decides which
    /// properties the feed methods process, and every dictionary passed to them must contain each
    /// of these keys.
    /// </summary>
    private Dictionary<string, AnimationCurve> m_pEndPoseCurve = new Dictionary<string, AnimationCurve>();

    /// <summary>
    /// 1 plays forward and -1 plays reverse; PlayAnim ignores any other value, and zero also stops
    /// Update from requesting playback.
    /// </summary>
    public int PlayModeNum = 0;//再生モード

    [HideInInspector]
    public bool m_bIsActionPlay = false;//アニメーション再生中のフラグ

    /// <summary>
    /// In action-part scenes this records that playback was seen running, so the energy reset
    /// happens once, on the change from playing to stopped.
    /// </summary>
    public bool m_bisTestAnim = false;

    /// <summary>
    /// Set by ChangeWorldMobilmo when an action-part joint is created; LateUpdate only checks for
    /// detachment while it is true.
    /// </summary>
    public bool m_bIsJointConnect = false;

    [HideInInspector]
    public string moduleJson;

    [SerializeField]
    public string m_moduleId;

    [SerializeField]
    public string m_moduleAnimId;

    [SerializeField]
    public int m_parentModuleNo;

    [SerializeField]
    public int m_ModuleNo;

    public string childPartsName = "";

    /// <summary>
    /// Chooses who Update asks to play: the module's own ParentMobilmo when true, or the player
    /// manager when false.
    /// </summary>
    public bool recModule = false;

    public Mobilmo ParentMobilmo;

    public int parentMobilmoId = 0;

    [SerializeField]//ジョイントにくっついてるパーツの名前Transform
    public Transform JointChildParts;

    [SerializeField]
    public int moduleColorId;

    [SerializeField]
    public int cloneModuleCreateUserId = 0; // このモジュールのオリジナルの所持者

    private void Awake()
    {
        // All four clips are created here, so SetEndKey, the feed methods and PlayEndPose can
        // write into them. m_EndPoseClip is private and is only ever created here.
        m_ModuleAnim = new AnimationClip();
        m_ModuleReverseAnim = new AnimationClip();
        m_DefaultClip = new AnimationClip();
        m_EndPoseClip = new AnimationClip();

        m_ModuleObj = gameObject;//オブジェクト確保
        m_Anim = GetComponent<Animation>();
        m_DefaultClip.name = "defaultAnim";
    }

    // Update is called once per frame
    void Update()
    {

        // World-like scenes: watch playback, forward play requests, and restore the end pose when
        // nothing plays.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD ||
           SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY ||
           SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.RECMOBILITY ||
           SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD ||
           SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLDMAP)

        { 

            // アニメーションが終Eしていたら
            if (!m_Anim.isPlaying)
            {
                m_bIsActionPlay = false;
            }

            //ワールド内でモジュールアニメを再生する条件
            if (!recModule && PlayModeNum != 0 && SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo.GetAnimReady())
            {
                SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.PlayerAnimPlay();
                return;
            }
            else if (recModule && PlayModeNum != 0 && ParentMobilmo.GetAnimReady())
            {
                // No return here, so the recorded-module path falls through to the refresh check
                // in the same frame.
                ParentMobilmo.PlayModuleAnim();
            }
            // Because the end-pose clip loops, isPlaying stays true after PlayEndPose, so this
            // block runs again only after some other clip stops or replaces it.
            if (m_Anim.isPlaying == false)
            {

                // パーツリストを取得
                List<Transform> partsList = new List<Transform>();
                // Each part's UpdateRotate runs before the end pose restarts.
                _GetPartsList(ref partsList, m_ModuleObj.transform);

                foreach (Transform partObj_tr in partsList)
                {
                    if (partObj_tr.GetComponentInChildren<Parts>() != null)
                    {
                        partObj_tr.GetComponentInChildren<Parts>().UpdateRotate();
                    }
                }
                PlayEndPose();
            }
        }

        //アクションパーツセットバトル用　-----------------
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSSET ||
           SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSPANEL ||
           SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTION)
        {
            // Action-part scenes: note the start of playback so the stop can be detected once.
            if (m_Anim.isPlaying == true && m_bisTestAnim == false)
            {
                m_bisTestAnim = true;
            }

            if (m_Anim.isPlaying == false && m_bisTestAnim == true)
            {
                m_bisTestAnim = false;
                
                List<Transform> child_list = new List<Transform>();
                _GetPartsList(ref child_list, m_ModuleObj.transform);
                foreach (Transform child_tr in child_list)
                {
                    // Assumes every listed transform has a first child with a Parts component;
                    // energy is zeroed only on parts that carry an EnagyParticle.
                    if (child_tr.GetChild(0).GetComponent<Parts>().EnagyParticle != null)
                    {
                        child_tr.GetChild(0).GetComponent<Parts>().EnagyValue = 0;
                    }
                }
            }


        }
    }

    private void LateUpdate()
    {
        // This scene list differs from the one in Update: it adds MINIGAME_Info and
        // ACTIONPARTSSET.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD ||
            SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY ||
             SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_Info ||
             SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.RECMOBILITY ||
             SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD ||
             SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSSET ||
             SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLDMAP)
        {
            //アクションパーツの接続解除処理
            if (GetComponentInParent<Mobilmo>() != null && ParentParts != null && m_bIsJointConnect)
            {
                // Counts as connected only if some FixedJoint on ParentParts is bound to
                // JointChildParts' Rigidbody. A null JointChildParts counts as disconnected, and a
                // joint that breaks past its 40000 limits no longer exists to match.
                bool isConect = false;
                if (JointChildParts != null)
                {
                    FixedJoint[] aa = ParentParts.gameObject.GetComponents<FixedJoint>();
                    foreach (FixedJoint joint in aa)
                    {
                        if (joint.connectedBody == JointChildParts.GetComponent<Rigidbody>())
                        {
                            isConect = true;
                        }
                    }
                }
                if (!isConect)
                {
                    // Only the player's own Mobilmo triggers BreakModule and the collision sound;
                    // every module still detaches.
                    if (ParentMobilmo == SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo)
                    {
                        Debug.Log("プレイヤーアクションパーツ分離！");
                        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.BreakModule();
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.COLLISION);
                    }
                    // Snaps to the core, adds its own Rigidbody, fixes that to the core's
                    // Rigidbody and reparents under the planet. Clearing ParentParts makes the
                    // enclosing condition false afterwards, so this runs once.
                    transform.position = m_CoreObj.transform.position;
                    gameObject.AddComponent<Rigidbody>();
                    FixedJoint newJoint = gameObject.AddComponent<FixedJoint>();
                    newJoint.connectedBody = m_CoreObj.GetComponent<Rigidbody>();
                    transform.parent = SingletonMonoBehaviour<WorldManager>.Instance.m_Planet;
                    ParentParts = null;
                }
            }

        }

    }

    /// <summary>
    /// Hands parts to physics: all child Rigidbodies become non-kinematic, joints are rebuilt,
    /// gravity is turned off per part, and parts are flattened under the module.
    /// </summary>
    public void ChangeWorldMobilmo()
    {
        //全Rigidbody剛体
        foreach (Rigidbody rb in m_ModuleObj.GetComponentsInChildren<Rigidbody>())
        {
            rb.isKinematic = false;
        }

        //モジュール内 Jointの再接続
        List<Transform> partsList = new List<Transform>();
        // The list is collected before any reparenting, so moving parts in the loop does not
        // change which parts are visited.
        _GetPartsList(ref partsList, m_ModuleObj.transform);

        foreach (Transform child_tr in partsList)
        {
            //モジュール内Joint
            if (child_tr.GetComponentInChildren<Parts>().parentJoint != null)
            {
                // The joint goes on the grandparent of parentJoint, and connects to this part's
                // "Center" Rigidbody.
                GameObject child = child_tr.GetComponentInChildren<Parts>().parentJoint.parent.parent.gameObject;
                // The joint is added only when both parts belong to the same Module: a FixedJoint
                // with no connected body would pin the part to the world.
                if (child.GetComponentInParent<Module>() != null && child.GetComponentInParent<Module>() == child_tr.GetComponentInParent<Module>())
                {
                    // Added only when both parts resolve to the same Module.
                    FixedJoint joint = child.AddComponent<FixedJoint>();
                    joint.connectedBody = child_tr.FindChild("Center").GetComponent<Rigidbody>();
                }
            }
            //アクションパーツ
            if (child_tr.GetComponentInChildren<Parts>().actionPartsParentJoint != null)
            {
                // Action-part joints get breakForce and breakTorque of 40000, so a strong enough
                // hit separates them; setting m_bIsJointConnect hands that case to LateUpdate.
                GameObject child = child_tr.GetComponentInChildren<Parts>().actionPartsParentJoint.parent.parent.gameObject;//事前に設定しておいた親アクションパーツ設Eandを取して接続
                FixedJoint joint = child.AddComponent<FixedJoint>();
                joint.breakForce = 40000.0f;
                joint.breakTorque = 40000.0f;
                joint.connectedBody = child_tr.GetComponentInChildren<Parts>().GetComponent<Rigidbody>();
                m_bIsJointConnect = true;
            }
            Parts parts = child_tr.GetComponentInChildren<Parts>();
            parts.GetComponent<Rigidbody>().useGravity = false;

            // Every listed part becomes a direct child of the module.
            child_tr.parent = m_ModuleObj.transform;
        }

    }

    /// <summary>
    /// Order matters: both curve sets are filled through ActionManager, then SetEndKey writes each
    /// default curve's last key into the end pose, and PlayEndPose loops it.
    /// </summary>
    public void SetDefaultAnim()
    {
        m_Anim = GetComponent<Animation>();
        SingletonMonoBehaviour<ActionManager>.Instance._SetKeyClip(0, ref m_pEndPoseCurve, ref m_EndPoseClip, transform);
        SingletonMonoBehaviour<ActionManager>.Instance._SetKeyClip(0, ref m_pDefaultCurve, ref m_DefaultClip, transform);
        SetEndKey(m_pDefaultCurve);
        PlayEndPose();

    }

    /// <summary>
    /// Key終了ポジション設定
    /// </summary>
    /// <param name="curveDic"></param>
    public void SetEndKey(Dictionary<string, AnimationCurve> curveDic)
    {

        // Turns the last key of each given curve into a single key at time 0 in the end-pose
        // curve. Example: "Body_localPosition.x" with keys (0,0) and (1,2.5) gives (0,2.5) on
        // Transform; a non-"local" property is zeroed and bound to Parts.
        foreach (string key in curveDic.Keys)
        {
            // A curve with no keys ends the whole loop, so the keys after it are left unchanged.
            if (curveDic[key].keys.Length == 0)
            {
                return;
            }
            Keyframe key_end = curveDic[key].keys[curveDic[key].keys.Length - 1];
            if (!m_pEndPoseCurve.ContainsKey(key))
            {
                m_pEndPoseCurve.Add(key, new AnimationCurve());
            }
            key_end.time = 0;

            // The key must contain an underscore, or split_key[1] is out of range.
            string[] split_key = key.Split('_');
            System.Type classType = typeof(Transform);
            if (split_key[1].IndexOf("local") == -1)
            {
                key_end.value = 0;
                classType = typeof(Parts);
            }

            // AddKey returns -1 when a key already exists at that time; MoveKey then overwrites
            // it, so each end-pose curve keeps exactly one key.
            int frameNo = m_pEndPoseCurve[key].AddKey(key_end);
            if (frameNo < 0)
            {
                //キーが登録されていればキーを変更する
                m_pEndPoseCurve[key].MoveKey(0, key_end);
            }

            m_EndPoseClip.SetCurve(split_key[0], classType, split_key[1], m_pEndPoseCurve[key]);
        }
    }

    /// <summary>
    /// In scenes other than WORLD, MINIGAME_PLAY and DEMOWORLD the flag stays false and nothing
    /// plays.
    /// </summary>
    public void PlayAnim() {
        switch (PlayModeNum) {
            case 1:
                bool canPlayAction = false;
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD ||
                SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY)
                {
                    canPlayAction = FeedAnim(m_AnimCurveDic);
                }
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD)
                {
                    // DEMOWORLD takes its curves from the demo model's module at index
                    // m_moduleAnimId, not from this module.
                    canPlayAction = FeedAnim(SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent.GetComponent<Mobilmo>().moduleList[int.Parse(m_moduleAnimId)].m_AnimCurveDic);
                }
                if (canPlayAction)
                {
                    m_Anim.AddClip(m_ModuleAnim, m_ModuleAnim.name);
                    // After the forward clip starts, the end pose is taken from the action's last
                    // keys, so the looped pose after playback holds the final position.
                    SetEndKey(m_AnimCurveDic);

                    m_Anim.clip = m_ModuleAnim;
                    m_Anim.Play(m_ModuleAnim.name);
                    m_bIsActionPlay = true;
                }

                break;
            case -1:
                bool canPlayReverseAction = false;
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD ||
                SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY)
                {
                    canPlayReverseAction = FeedReverseAnim(m_AnimCurveDic);
                }
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD)
                {
                    canPlayReverseAction = FeedReverseAnim(SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent.GetComponent<Mobilmo>().moduleList[int.Parse(m_moduleAnimId)].m_AnimCurveDic);
                }
                if (canPlayReverseAction)
                {
                    m_Anim.AddClip(m_ModuleReverseAnim, m_ModuleReverseAnim.name);
                    // The reverse clip's last keys become the end pose here.
                    SetEndKey(m_ReverseCurveDic);
                    m_Anim.clip = m_ModuleReverseAnim;
                    m_Anim.Play(m_ModuleReverseAnim.name);
                    m_bIsActionPlay = true;
                }
                break;
        }


    }

    /// <summary>
    /// Each call registers the clip again under the same name and restarts it. Loop wrap keeps the
    /// pose applied, and legacy must be set for the legacy Animation component.
    /// </summary>
    public void PlayEndPose()
    {
        m_EndPoseClip.name = "endPoseAnim";
        m_EndPoseClip.wrapMode = WrapMode.Loop;
        m_EndPoseClip.legacy = true;

        m_Anim.AddClip(m_EndPoseClip, m_EndPoseClip.name);
        m_Anim.clip = m_EndPoseClip;
        m_Anim.Play(m_EndPoseClip.name);
    }

    /// <summary>
    /// パーツの子を再帰的に取得
    /// </summary>
    /// <param name="partsList">パーツリスト</param>
    /// <param name="ParentObj">親オブジェクト</param>
    private void _GetPartsList(ref List<Transform> partsList, Transform ParentObj)
    {
        // Walks only direct children, and uses GetComponentInChildren, which includes the child
        // itself.
        foreach (Transform child_tr in ParentObj.transform)
        {

            if (child_tr.GetComponentInChildren<Parts>() == null)
            {
                // return, not continue: the first child with no Parts anywhere below it ends the
                // scan of that level, so its later siblings are skipped.
                return;
            }
            if (child_tr.GetComponentInChildren<Parts>().tag == "Module")
            {
                // Only parts whose Parts component is tagged "Module" are collected.
                partsList.Add(child_tr);
            }

            if (child_tr.GetComponentInChildren<Parts>().transform.FindChild("Child") != null)
            {
                // Recursion goes into the part's "Child" transform only when at least one
                // Rigidbody lies beneath it.
                if (child_tr.GetComponentInChildren<Parts>().transform.FindChild("Child").GetComponentsInChildren<Rigidbody>().Length > 0)
                {
                    _GetPartsList(ref partsList, child_tr.GetComponentInChildren<Parts>().transform.FindChild("Child"));
                }
            }
        }
    }
    /// <summary>
    /// アクション再生準備
    /// </summary>
    /// <param name="newAnim"></param>
    public bool FeedAnim(Dictionary<string, AnimationCurve> newAnim)
    {
        // Builds the forward clip from newAnim, but only for properties in the end pose. An empty
        // end pose returns false before any curve is set.
        m_ModuleAnim.legacy = true;
        Dictionary<string, AnimationCurve> end_pose_curve = m_pEndPoseCurve;
        Dictionary<string, AnimationCurve> curveDic = new Dictionary<string, AnimationCurve>();
        if (end_pose_curve.Count == 0)
        {
            return false;
        }

        string[] path_array = new string[end_pose_curve.Keys.Count];
        end_pose_curve.Keys.CopyTo(path_array, 0);
        for (int i = 0; i < path_array.Length; i++)
        {
            // Keys are added in time order, so index key_no in the copy matches the source key.
            curveDic.Add(path_array[i], new AnimationCurve());
            //Keyをそのまま取得すると値を変更した際に元データの値も変更されれてしまうので
            //アニメーション生成時は必要なデータをコピーして処理を行う
            //ポーズデータからキーフレームをコピー
            for (int key_no = 0; key_no < newAnim[path_array[i]].keys.Length; key_no++)
            {
                curveDic[path_array[i]].AddKey(newAnim[path_array[i]].keys[key_no]);
                //リニア補正
                if (key_no > 0)
                {
                    // Previous and current keys are read from newAnim, not from the copy, so
                    // earlier MoveKey changes do not feed into the next step.
                    Keyframe before_key = newAnim[path_array[i]].keys[key_no - 1];
                    Keyframe after_key = newAnim[path_array[i]].keys[key_no];
                    Keyframe b_key = new Keyframe(before_key.time, before_key.value, before_key.inTangent, before_key.outTangent);
                    Keyframe f_key = new Keyframe(after_key.time, after_key.value, after_key.inTangent, after_key.outTangent);
                    float inOutValue = 0;
                    // Energy curves become steps: infinite tangents hold a value, and each key
                    // takes its successor's value. Keys (0,0),(1,5),(2,3) end as
                    // (0,5),(1,3),(2,3), so every change lands one key early.
                    if (path_array[i].Split('_')[1].Contains("EnagyValue"))
                    {
                        inOutValue = Mathf.Infinity;
                        b_key.outTangent = inOutValue;
                        f_key.inTangent = inOutValue;
                        b_key.value = f_key.value;
                        curveDic[path_array[i]].MoveKey(key_no - 1, b_key);
                        curveDic[path_array[i]].MoveKey(key_no, f_key);
                    }
                    else
                    {
                        if (path_array[i].Split('_')[1].Contains("eulerAngle"))
                        {
                            inOutValue = SingletonMonoBehaviour<ActionManager>.Instance._GetLinearTangentForRotation(b_key, f_key);
                        }
                        else
                        {
                            // The slope is set as both tangents, which makes the segment straight.
                            // Example: (0,0) to (0.5,10) gives 20.
                            inOutValue = (f_key.value - b_key.value) / (f_key.time - b_key.time);
                        }
                        b_key.outTangent = inOutValue;
                        f_key.inTangent = inOutValue;
                        curveDic[path_array[i]].MoveKey(key_no - 1, b_key);
                        curveDic[path_array[i]].MoveKey(key_no, f_key);
                    }
                }
            }

            //終了ポーズからキーフレームをコピー
            Keyframe key_end = end_pose_curve[path_array[i]].keys[end_pose_curve[path_array[i]].keys.Length - 1];
            key_end.time = 0;
            string[] split_key = path_array[i].Split('_');
            System.Type classType = typeof(Transform);
            // For "local" Transform properties the first key is replaced by the end-pose value, so
            // the clip starts where the last action left the part. Other properties keep their
            // first key and bind to Parts.
            if (split_key[1].IndexOf("local") >= 0)
            {
                curveDic[path_array[i]].MoveKey(0, key_end);
            }
            else
            {
                classType = typeof(Parts);
            }

            m_ModuleAnim.SetCurve(split_key[0], classType, split_key[1], curveDic[path_array[i]]);
        }

        m_ModuleAnim.name = "FeedAnim";
        return true;
    }
    /// <summary>
    /// リバースアクション再生準備
    /// </summary>
    /// <param name="newAnim"></param>
    public bool FeedReverseAnim(Dictionary<string, AnimationCurve> newAnim)
    {

        // Builds the reverse clip. Like FeedAnim it needs a non-empty end pose and every end-pose
        // key present in newAnim.
        m_ModuleReverseAnim.legacy = true;
        Dictionary<string, AnimationCurve> end_pose_curve = m_pEndPoseCurve;
        Dictionary<string, AnimationCurve> curveDic = new Dictionary<string, AnimationCurve>();

        if (end_pose_curve.Count == 0)
        {
            return false;
        }
        string[] path_array = new string[end_pose_curve.Keys.Count];
        end_pose_curve.Keys.CopyTo(path_array, 0);

        for (int i = 0; i < path_array.Length; i++)
        {
            curveDic.Add(path_array[i], new AnimationCurve());

            //Keyをそのまま取得すると値を変更した際に元データの値も変更されれてしまうので
            //アニメーション生成時は必要なデータをコピーして処理を行う
            //アクションパーツポーズデータからキーフレームをコピー
            for (int key_no = 0; key_no < newAnim[path_array[i]].keys.Length; key_no++)
            {
                curveDic[path_array[i]].AddKey(newAnim[path_array[i]].keys[key_no]);

            }

            // Needs at least two keys because key_list[1] is read below. Returning here leaves the
            // curves already set for earlier properties on the clip.
            if (curveDic[path_array[i]].keys.Length < 2)
            {
                return false;
            }

            //リバースキーを用意

            string[] split_key = path_array[i].Split('_');
            if (m_ReverseCurveDic.ContainsKey(path_array[i]))
            {
                m_ReverseCurveDic[path_array[i]] = new AnimationCurve();
            }
            else
            {
                m_ReverseCurveDic.Add(path_array[i], new AnimationCurve());
            }

            Keyframe[] key_list = new Keyframe[curveDic[path_array[i]].keys.Length];
            curveDic[path_array[i]].keys.CopyTo(key_list, 0);
            // Key 0 is never mirrored; the end-pose key at time 0 takes its place later. Mirroring
            // maps t to last - t + first: with keys at 0, 0.2, 0.6, 1.0, the times 0.2, 0.6 and
            // 1.0 become 1.0, 0.6 and 0.2.
            float firstTime = key_list[1].time;
            float lastTime = key_list[key_list.Length - 1].time;
            bool isGoMove = false;

            for (int key_no = 1; key_no < key_list.Length; key_no++)
            {
                // For AddRotate, keys before the one whose index appears as "pose"+index in the
                // property name are dropped. That key is mirrored and negated, and the keys after
                // it are mirrored with value 0.
                if (path_array[i].Split('_')[1].Contains("AddRotate"))
                {
                    if (path_array[i].Split('_')[1].Contains("pose" + key_no))
                    {
                        key_list[key_no].time = (lastTime - key_list[key_no].time) + firstTime;
                        key_list[key_no].value = -key_list[key_no].value;
                        isGoMove = true;
                    }
                    else if (isGoMove)
                    {
                        key_list[key_no].time = (lastTime - key_list[key_no].time) + firstTime;
                        key_list[key_no].value = 0;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (path_array[i].Split('_')[1].Contains("Enagy"))
                {
                    // Energy keys use last - t with no offset and a negated value: with the times
                    // above, 0.2 goes to 0.8 and 1.0 goes to 0.
                    key_list[key_no].time = lastTime - key_list[key_no].time;
                    key_list[key_no].value = -key_list[key_no].value;
                }
                else
                {
                    key_list[key_no].time = (lastTime - key_list[key_no].time) + firstTime;
                }
                m_ReverseCurveDic[path_array[i]].AddKey(key_list[key_no]);

            }

            //終了ポーズからキーフレームをコピー
            Keyframe key_end = end_pose_curve[path_array[i]].keys[end_pose_curve[path_array[i]].keys.Length - 1];
            key_end.time = 0;
            System.Type classType = typeof(Transform);
            // AddRotate binds to Parts and gets a start key of 0. "local" binds to Transform and
            // starts at the end-pose value. Energy binds to Parts with no start key. Any other
            // property stays on Transform with no added key.
            if (split_key[1].Contains("AddRotate"))
            {
                classType = typeof(Parts);
                key_end.value = 0;
                m_ReverseCurveDic[path_array[i]].AddKey(key_end);
            }
            if (split_key[1].Contains("local"))
            {
                classType = typeof(Transform);
                m_ReverseCurveDic[path_array[i]].AddKey(key_end);
            }
            if (split_key[1].Contains("Enagy"))
            {
                classType = typeof(Parts);
            }

            //リニア補正
            for (int key_no = 0; key_no < m_ReverseCurveDic[path_array[i]].keys.Length; key_no++)
            {
                if (key_no > 0)
                {
                    Keyframe before_key = m_ReverseCurveDic[path_array[i]].keys[key_no - 1];
                    Keyframe after_key = m_ReverseCurveDic[path_array[i]].keys[key_no];
                    Keyframe b_key = new Keyframe(before_key.time, before_key.value, before_key.inTangent, before_key.outTangent);
                    Keyframe f_key = new Keyframe(after_key.time, after_key.value, after_key.inTangent, after_key.outTangent);
                    float inOutValue = 0;
                    if (path_array[i].Split('_')[1].Contains("EnagyValue"))
                    {
                        inOutValue = Mathf.Infinity;
                        b_key.outTangent = inOutValue;
                        f_key.inTangent = inOutValue;
                        m_ReverseCurveDic[path_array[i]].MoveKey(key_no - 1, b_key);
                        m_ReverseCurveDic[path_array[i]].MoveKey(key_no, f_key);
                    }
                    else
                    {
                        if (path_array[i].Split('_')[1].Contains("eulerAngle"))
                        {
                            inOutValue = SingletonMonoBehaviour<ActionManager>.Instance._GetLinearTangentForRotation(b_key, f_key);
                        }
                        else
                        {
                            inOutValue = (f_key.value - b_key.value) / (f_key.time - b_key.time);
                        }
                        b_key.outTangent = inOutValue;
                        f_key.inTangent = inOutValue;
                        m_ReverseCurveDic[path_array[i]].MoveKey(key_no - 1, b_key);
                        m_ReverseCurveDic[path_array[i]].MoveKey(key_no, f_key);
                    }
                }
            }

            // Binds the finished reverse curve to the relative path and property.
            m_ModuleReverseAnim.SetCurve(split_key[0], classType, split_key[1], m_ReverseCurveDic[path_array[i]]);
        }

        m_ModuleReverseAnim.name = "FeedReverseAnim";
        return true;
    }


}
