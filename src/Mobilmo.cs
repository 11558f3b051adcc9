/*
 * Holds an assembled vehicle's state and turns it into a physics-driven object in the world.
 * ChangeWorldMobilmo flattens the build hierarchy under this root, joins parts with breakable
 * FixedJoints and makes each child Rigidbody dynamic. The magnitude of m_sMotionNum, 1 to 4,
 * selects ActionA, ActionB, ActionX or ActionY; PlayModuleAnim plays that set, while the recording
 * coroutine walks recordingMotionDataList, sets each module's PlayModeNum from the sign, then
 * resets to the start pose and repeats.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class Mobilmo : MonoBehaviour
{
    [HideInInspector]
    public GameObject m_CoreObj;
	public Vector3 startPosition;
	public Vector3 startRotation;
	public int mobilmoId;
	public string mobilityName;
    public int m_nearMobUserId;     //自分の周りの一番近くにいるプレイヤー
    public List<int> PrizedMasterIdList = new List<int>();
    public int prizedIdListCnt;
	public int createdUserId;     //モビリモを作成したプレイヤーのID

	public string m_userName;
    public string m_userRank;

	[HideInInspector]
	public bool m_bRecMobility;
    [HideInInspector]
    public bool m_bCoreNone;

    [HideInInspector]
    public bool m_bTutorialCloneMobilmo;

    /// <summary>
    /// Magnitude picks the action set and sign gives direction: positive forward, negative
    /// backward, zero idle.
    /// </summary>
    [HideInInspector]
    public int m_sMotionNum;

    public Dictionary<int, Module> ActionA = new Dictionary<int, Module>();
    public Dictionary<int, Module> ActionB = new Dictionary<int, Module>();
    public Dictionary<int, Module> ActionX = new Dictionary<int, Module>();
    public Dictionary<int, Module> ActionY = new Dictionary<int, Module>();

    /// <summary>
    /// changeMotion reassigns this to one of the action dictionaries, so after playback it refers
    /// to that same dictionary object.
    /// </summary>
    public Dictionary<int, Module> moduleList = new Dictionary<int, Module>();

    [HideInInspector]
    public float m_fDefaultMoveTime = 3f;

    [HideInInspector]
    public List<RecordingManager.recordingMotionData> recordingMotionDataList = new List<RecordingManager.recordingMotionData>();

    public void ChangeWorldMobilmo()
	{
		// Nothing is converted on the my-page scene.
		if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MYPAGE)
		{
			return;
		}

		// プレイヤーの時のみ重力をかける。
		if(this == PlayerMobilmoManager.Instance.playerMobilmo)
		{
	        gameObject.AddComponent<PlanetGravity>();
		}

        // The trigger sphere is added with radius 3 and left disabled here.
        gameObject.AddComponent<SphereCollider>().isTrigger = true;
        gameObject.GetComponent<SphereCollider>().radius = 3f;
        gameObject.GetComponent<SphereCollider>().enabled = false;

        var modules = gameObject.GetComponentsInChildren<Module>();

        foreach (var item in modules)
        {
            // Moves every Module directly under the root before each module runs its own
            // conversion, so the second lookup sees the flattened hierarchy.
            item.transform.parent = gameObject.transform;
        }

        var ModulesNew = gameObject.GetComponentsInChildren<Module>();
        foreach (var m in ModulesNew)
        {
            m.ChangeWorldMobilmo();
        }

        var parts = gameObject.GetComponentsInChildren<Parts>();

        // Repeats passes until one changes nothing. A part qualifies while its grandparent is not
        // the root; once handled, its parent is moved under the root, so each part is joined once,
        // with the FixedJoint placed on its parentJoint's grandparent and linked to the part's
        // Rigidbody.
        bool loop = true;
        while (loop)
        {
            loop = false;
            foreach (var p in parts)
            {
                if (p.tag != "Module"
                    && m_CoreObj != p.gameObject
                    && p.parentJoint != null
                    && p.transform.HasComponent<FixedJoint>()
                    && p.transform.parent.parent != gameObject.transform)
                {
                    var fixedJoint = p.parentJoint.parent.parent.gameObject.AddComponent<FixedJoint>();
                    fixedJoint.connectedBody = p.GetComponent<Rigidbody>();

                    // The same 40000 limit applies to force and torque, so the joint breaks under
                    // either.
                    const float breakForce = 40000;
                    fixedJoint.breakForce = breakForce;
                    fixedJoint.breakTorque = breakForce;

                    //親partsを変えて階層を一つ上げる
                    p.transform.parent.parent = gameObject.transform;                    
                    loop = true;
                }
            }
        }

        foreach (var p in parts)
        {
            // Parts without their own FixedJoint lose their Rigidbody, and their parent loses any
            // FixedJoint and Rigidbody.
            if (p.tag != "Module"
                && m_CoreObj != p.gameObject
                && p.parentJoint != null
                && !p.transform.HasComponent<FixedJoint>())
            {
                if (p.HasComponent<Rigidbody>())
                {
                    p.RemoveComponentImmediate<Rigidbody>();
                }

                //FixedJointとRigidbodyが発生している箇所はここで消す
                // 前の親
                if (p.transform.parent.HasComponent<FixedJoint>())
                {
                    p.transform.parent.RemoveComponentImmediate<FixedJoint>();
                }

                if (p.transform.parent.HasComponent<Rigidbody>())
                {
                    p.transform.parent.RemoveComponentImmediate<Rigidbody>();
                }
            }
        }

        // すべてのアクティブなRigidBodyを非キネマティックにする
        var rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
        // Each body found here gets mass 1, no angular drag and continuous collision detection,
        // and falls under gravity.
        foreach (var rigidbody in rigidbodies)
        {
            rigidbody.isKinematic = false;
            rigidbody.useGravity = true;
            rigidbody.mass = 1;
            rigidbody.angularDrag = 0;
            rigidbody.interpolation = RigidbodyInterpolation.None;
            rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        }
	}

    public void PlayModuleAnim()
    {
        Dictionary<int, Module> tmpModule = new Dictionary<int, Module>();

        // Values other than plus or minus 1 to 4 leave the empty dictionary, so no module plays;
        // the sign is ignored here.
        if (Mathf.Abs(m_sMotionNum) == 1)
            tmpModule = ActionA;
        if (Mathf.Abs(m_sMotionNum) == 2)
            tmpModule = ActionB;
        if (Mathf.Abs(m_sMotionNum) == 3)
            tmpModule = ActionX;
        if (Mathf.Abs(m_sMotionNum) == 4)
            tmpModule = ActionY;

        foreach (var module in tmpModule.Values)
        {
            module.PlayAnim();
        }
    }

    public bool GetAnimReady()
    {
        // Returns true only when no module in moduleList is playing; an empty list counts as
        // ready.
        bool ready = true;
        //再生中のアニメーションがあるか確認する
        foreach (var module in moduleList.Values)
        {
            if (module.m_bIsActionPlay)
            {
                //再生中のアニメーションがあった場合
                ready = false;
            }
        }

        return ready;
    }

    public void StartRecMotion()
    {
        if (m_bRecMobility)
        {
            // Only recording vehicles start the loop; each call starts another coroutine.
            StartCoroutine(changeMotion());
        }
    }

    private IEnumerator changeMotion()
    {
        while(true)
        {
            //アニメーションが終わったらモーションを切り替える
            for (int i = 0; i < this.recordingMotionDataList.Count; ++i)
            {
                this.m_sMotionNum = this.recordingMotionDataList[i].motionNum;

                // A magnitude outside 1 to 4 keeps the previous moduleList, and zero leaves
                // PlayModeNum unchanged.
                if (Mathf.Abs(m_sMotionNum) == 1)
                    moduleList = ActionA;
                if (Mathf.Abs(m_sMotionNum) == 2)
                    moduleList = ActionB;
                if (Mathf.Abs(m_sMotionNum) == 3)
                    moduleList = ActionX;
                if (Mathf.Abs(m_sMotionNum) == 4)
                    moduleList = ActionY;

                if (m_sMotionNum > 0)
                {
                    foreach (var module in moduleList.Values)
                    {
                        module.PlayModeNum = 1; //前進
                    }
                }
                else if (m_sMotionNum < 0)
                {
                    foreach (var module in moduleList.Values)
                    {
                        module.PlayModeNum = -1; //後退
                    }
                }

                // Example: entries (2, 1.5) and (-2, 0.5) run ActionB forward for 1.5 seconds,
                // then backward for 0.5 seconds, before the default move wait.
                yield return new WaitForSeconds(this.recordingMotionDataList[i].motionStartTime);
            }

            //アニメーション完了時の時間まで待つ
            yield return new WaitForSeconds(this.m_fDefaultMoveTime);

            //再生が終わったら初期位置に戻す
            this.StopSpeed();                     //モビリモの移動を止める
            gameObject.transform.position = this.startPosition;
            // The start rotation is applied as local Euler angles.
            gameObject.transform.localEulerAngles = this.startRotation;
            this.m_sMotionNum = 0;                 //モーションを静止状態にする
        }
    }

	// ジョイントのアクティブ状態を全て切り替える
	public void ActiveJoint(bool on)
	{
		if (m_CoreObj != null)
		{
			// Passing true includes inactive joints, so hidden joints can be turned back on;
			// nothing happens without a core object.
			foreach (Joint joint in transform.GetComponentsInChildren<Joint>(true))
			{
				joint.gameObject.SetActive(on);
			}
		}
	}

    public void StopSpeed()
    {
        foreach (Rigidbody rigidbody in gameObject.GetComponentsInChildren<Rigidbody>())
        {
            // Only linear velocity is cleared; angular velocity is left as is.
            rigidbody.velocity = Vector3.zero;
        }
    }
}
