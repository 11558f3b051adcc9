/*
 * Component on one building part of an assembled vehicle: it keeps the part's identity, colour,
 * joint and save fields, and defines two records that hold a part's connection and transform
 * values for saving. Awake caches the part's Joint components and stops the energy particle, Start
 * adds a point light kept dark at range zero, and SetRotate must run before Update can turn
 * anything, because it finds the roll transform. Every frame, once m_bIsConnect is true and a roll
 * transform is set, Update turns that transform by the summed pose offsets. In play scenes it also
 * detaches the part when its fixed joints have gone, and it drives the energy particle and a push
 * force from EnagyValue. The two detach methods destroy joints, move the part under the planet and
 * disable this component, which ends its Update.
 */
using UnityEngine;

public class Parts : MonoBehaviour {

	public string nearmobObjectName = string.Empty;
	[HideInInspector]public GameObject ChildObj;

	//☆メンバ★*************************************************************************
	public Transform parentJoint;                    //つなげたいテヴァのジョイント//追加
	public Transform actionPartsParentJoint;         //つなげたいアクションTevaのジョイント

	public string mobilityName;                      //テヴァの名前
	public int PartsId; 							//パーツID
	public int ColorId; 							//色ID
	public string PartsName;						//パーツの名前
	public int parentNo;							//つなげたいjointの番目
	public int rollId;								//RollのID
	public int mobilityId;							//保存するときのテヴァパーツのID
	public int createdUserId;						//ユーザーテヴァを作った場合のユーザーid
	public bool nearMobool;							//他のパーツと近いか
	public SaveMobilityJsonData m_SaveMobilityJsonData;					//セーブ用
	public SaveModuleChildPartsData m_SaveModuleChildPartsData;		//モジュール合体パーツ用セーブJsonData
	public Transform m_RollTrans = null;						//テヴァn時のRollパーツのさ触り
	/// <summary>
	/// Filled in Awake from the child named "Joint"; stays null when that child is missing, so
	/// ResetJoint and GetParentConnectJoint then cannot index it.
	/// </summary>
	[HideInInspector] public Joint[] m_PartsJointList = null;				//パーツのジョイントのリスト
	/// <summary>
	/// Index into m_PartsJointList used by GetParentConnectJoint; with the default 0 it picks the
	/// first cached joint.
	/// </summary>
	[HideInInspector] public int m_sParentConectJointNum = 0;				//親につなげるべきジョイントのリスト
    [HideInInspector] public float mobilityLevel;
    [HideInInspector] public string mobilityCountryText;
    [HideInInspector] public string mobilityReactionText;               //テヴァの保存で使う変数たち
	public float addRotateParameter;				//パーツの回転補正値
    /// <summary>
    /// The three pose offsets are summed in Update and added to startRotate; SetRotate and
    /// UpdateRotate reset all three to 0.
    /// </summary>
    public float pose1AddRotate;
    public float pose2AddRotate;
    public float pose3AddRotate;
    public float[] additionalRotate = new float[3];                      //補正パラメータ
	/// <summary>
	/// Update does nothing, including the energy effects, until this is true and m_RollTrans is
	/// set.
	/// </summary>
	[HideInInspector]public bool m_bIsConnect;                              //つながっているか
    public ParticleSystem EnagyParticle;                               //クリーチャーが受けたエナジー量
    /// <summary>
    /// The sign selects the effect: above 0 gives the outward yellow effect, below 0 the inward
    /// blue one, and 0 stops the particle.
    /// </summary>
    public float EnagyValue;                                             //クリーチャーが受けたエナジー量

	[HideInInspector] public Light m_PartsLight;
	public bool m_bLeapFixed = true;
	/// <summary>
	/// startRotate is the base Y angle of the roll transform, and endRotate is the Y angle Update
	/// last applied; Update turns by their difference each frame.
	/// </summary>
	public float startRotate;
	public float endRotate;
	[SerializeField]public int m_parentMobilmoId = 0;


	//クラス宣言*************************************************************************
	public class SaveMobilityJsonData
	{//テヴァのデータを保存するためのクラス

		[SerializeField]public string partsType;					//ヴァーツの種類
		[SerializeField]public int moduleId;						//モジュールＩＤ
		[SerializeField]public string childPartsName;				//子パーツの名前
		[SerializeField]public int childPartsColor;					//子パーツの色番号
		[SerializeField]public int childPartsJointNo;				//子パーツの接続ジョイント番号
		[SerializeField]public string childPartsId;					//子パーツのＩＤ
		[SerializeField]public string parentPartsName;				//親パーツの名前
		[SerializeField]public int parentPartsId;					//親パーツのＩＤ
		[SerializeField]public int parentPartsJointNo;				//親パーツの接続ジョイント番号
		[SerializeField]public string jointChildPartsName;			//ジョイントオブジェクトの子パーツの名前
		[SerializeField]public float childObjPositionX;				//子オブジェクトポジション（親パーツのジョイント位置基準）X車
		[SerializeField]public float childObjPositionY;				//子オブジェクトポジション（親パーツのジョイント位置基準）Y車
		[SerializeField]public float childObjPositionZ;				//子オブジェクトポジション（親パーツのジョイント位置基準）Z车
		[SerializeField]public float childLeapRotationX;			//子オブジェクトの位置（親パーツのジョイントローテーション基準）X车
		[SerializeField]public float childLeapRotationY;			//子オブジェクトの位置（親パーツのジョイントローテーション基準）Y车
		[SerializeField]public float childLeapRotationZ;			//子オブジェクトの位置（親パーツのジョイントローテーション基準）Z车
		[SerializeField]public float childPartsPositionX;			//子ペータースポジションX车
		[SerializeField]public float childPartsPositionY;			//子ペータースポジションY车
		[SerializeField]public float childPartsPositionZ;			//子ペータースポジションZ车
		[SerializeField]public float childPartsRotationX;			//子パーツのローテーションX车
		[SerializeField]public float childPartsRotationY;			//子パーツのローテーションY车
		[SerializeField]public float childPartsRotationZ;			//子パーツのローテーションZ车
		[SerializeField]public float childPartsScaleX;				//子パーツのスケールX车
		[SerializeField]public float childPartsScaleY;				//子パーツのスケールY车
		[SerializeField]public float childPartsScaleZ;				//子パーツのスケールZ车
		[SerializeField]public float moduleScaleX;					//子パーツのモジュールスケールX车
		[SerializeField]public float moduleScaleY;					//子パーツのモジュールスケールY车
		[SerializeField]public float moduleScaleZ;					//子パーツのモジュールスケールZ车
		[SerializeField]public float moduleCenterX;					//モジュールのセンターローテーションX车
		[SerializeField]public float moduleCenterY;					//モジュールのセンターローテーションY车
		[SerializeField]public float moduleCenterZ;					//モジュールのセンターローテーションZ车
		[SerializeField]public float moduleLeapX;					//モジュールのレープローテーションX车
		[SerializeField]public float moduleLeapY;					//モジュールのレープローテーションY车
		[SerializeField]public float moduleLeapZ;					//モジュールのレープローテーションZ车
		[SerializeField]public float moduleRollX;					//モジュールのロールローテーションX车
		[SerializeField]public float moduleRollY;					//モジュールのロールローテーションY车
		[SerializeField]public float moduleRollZ;					//モジュールのロールローテーションZ车
		[SerializeField]public int   parentModuleId;				//Demoworld用


		/// <summary>
		/// Parameter order differs from field order: jointChildPartsName comes third, the
		/// childParentPosition values fill childObjPosition, and the childCenterRotation values
		/// fill childLeapRotation, so callers must follow the parameter list.
		/// </summary>
		public SaveMobilityJsonData(
			string partsType,					//パーツの種類
			int moduleId,						//モジュールＩＤ
			string jointChildPartsName,			//ジョイントオブジェクトの子パーツの名前
			string childPartsName,				//子パーツの名前
			int childPartsColor,				//子パーツの色番号
			int childPartsJointNo,				//子パーツの接続ジョイント番号
			string childPartsId,				//子パーツのＩＤ
			string parentPartsName,				//親パーツの名前
			int parentPartsJointNo,				//親パーツの接続ジョイント番号
			int parentPartsId,					//親パーツのＩＤ
			float childParentPositionX,			//子オブジェクトポジション（親パーツのジョイント位置基準）X车
			float childParentPositionY,			//子オブジェクトポジション（親パーツのジョイント位置基準）Y车
			float childParentPositionZ,			//子オブジェクトポジション（親パーツのジョイント位置基準）Z车
			float childPartsPositionX,			//子ペータースポジションX车
			float childPartsPositionY,			//子ペータースポジションY车
			float childPartsPositionZ,			//子ペータースポジションZ车
			float childPartsRotationX,			//子パーツのローテーションX车
			float childPartsRotationY,			//子パーツのローテーションY车
			float childPartsRotationZ,			//子パーツのローテーションZ车
			float childPartsScaleX,				//子パーツのスケールX车
			float childPartsScaleY,				//子パーツのスケールY车
			float childPartsScaleZ,				//子パーツのスケールZ车
			float childCenterRotationX,			//子オブジェクトの位置（親パーツのジョイントローテーション基準）X车
			float childCenterRotationY,			//子オブジェクトの位置（親パーツのジョイントローテーション基準）Y车
			float childCenterRotationZ,			//子オブジェクトの位置（親パーツのジョイントローテーション基準）Z车
			float moduleCenterX,				//モジュールのセンターローテーションX车
			float moduleCenterY,				//モジュールのセンターローテーションY车
			float moduleCenterZ,				//モジュールのセンターローテーションZ车
			float moduleLeapX,					//モジュールのレープローテーションX车
			float moduleLeapY,					//モジュールのレープローテーションY车
			float moduleLeapZ,					//モジュールのレープローテーションZ车
			float moduleRollX,					//モジュールのロールローテーションX车
			float moduleRollY,					//モジュールのロールローテーションY车
			float moduleRollZ,					//モジュールのロールローテーションZ车
			float moduleScaleX,					//子パーツのモジュールスケールX车
			float moduleScaleY,					//子パーツのモジュールスケールY车
			float moduleScaleZ,					//子パーツのモジュールスケールZ车
            int parentModuleId
			)
		{

			//モジュールコンバイン用のデータを代入
			this.partsType = partsType;
			this.moduleId = moduleId;
			this.childPartsName = childPartsName;
			this.childPartsColor = childPartsColor;
			this.childPartsJointNo = childPartsJointNo;
			this.childPartsId = childPartsId;
			this.parentPartsName = parentPartsName;
			this.parentPartsId = parentPartsId;
			this.parentPartsJointNo = parentPartsJointNo;
			this.jointChildPartsName = jointChildPartsName;
			
			//モジュールだけでコンバインしたときにつける値
			this.childObjPositionX = childParentPositionX;
			this.childObjPositionY = childParentPositionY;
			this.childObjPositionZ = childParentPositionZ;
			this.childLeapRotationX = childCenterRotationX;
			this.childLeapRotationY = childCenterRotationY;
			this.childLeapRotationZ = childCenterRotationZ;
			
			this.childPartsPositionX = childPartsPositionX;
			this.childPartsPositionY = childPartsPositionY;
			this.childPartsPositionZ = childPartsPositionZ;
			this.childPartsRotationX = childPartsRotationX;
			this.childPartsRotationY = childPartsRotationY;
			this.childPartsRotationZ = childPartsRotationZ;
			this.childPartsScaleX = childPartsScaleX;
			this.childPartsScaleY = childPartsScaleY;
			this.childPartsScaleZ = childPartsScaleZ;

			this.moduleCenterX = moduleCenterX;
			this.moduleCenterY = moduleCenterY;
			this.moduleCenterZ = moduleCenterZ;
			this.moduleLeapX = moduleLeapX;
			this.moduleLeapY = moduleLeapY;
			this.moduleLeapZ = moduleLeapZ;
			this.moduleRollX = moduleRollX;
			this.moduleRollY = moduleRollY;
			this.moduleRollZ = moduleRollZ;
			this.moduleScaleX = moduleScaleX;
			this.moduleScaleY = moduleScaleY;
			this.moduleScaleZ = moduleScaleZ;
            this.parentModuleId = parentModuleId;
        }
	}

	public class SaveModuleChildPartsData
	{//モンジュール合体したパーツを保存するクラス
		[SerializeField]public int parentPartsJointNum;				//親パーツのジョイント番号
		[SerializeField]public int childPartsJointNum;				//子パーツのジョイント番号
		[SerializeField]public float childObjPositionX;				//子オブジェクトポジション（親パーツのジョイント位置基準）X车
		[SerializeField]public float childObjPositionY;				//子オブジェクトポジション（親パーツのジョイント位置基準）Y车
		[SerializeField]public float childObjPositionZ;				//子オブジェクトポジション（親パーツのジョイント位置基準）Z车
		/// <summary>
		/// The child ID is an int here, while SaveMobilityJsonData stores childPartsId as a string.
		/// </summary>
		[SerializeField]public int childPartsId;					//子パーツのＩＤ
		[SerializeField]public string childPartsName;				//子パーツの名前
		[SerializeField]public int childPartsColor;					//子パーツの色番号
		[SerializeField]public string parentPartsName;				//親パーツの名前
		[SerializeField]public int parentPartsId;					//親パーツのＩＤ
		[SerializeField]public float childPartsPositionX;			//子ペータースポジションX车
		[SerializeField]public float childPartsPositionY;			//子ペータースポジションY车
		[SerializeField]public float childPartsPositionZ;			//子ペータースポジションZ车
		[SerializeField]public float childPartsRotationX;			//子パーツのローテーションX车
		[SerializeField]public float childPartsRotationY;			//子パーツのローテーションY车
		[SerializeField]public float childPartsRotationZ;			//子パーツのローテーションZ车
		[SerializeField]public float childPartsScaleX;				//子パーツのスケールX车
		[SerializeField]public float childPartsScaleY;				//子パーツのスケールY车
		[SerializeField]public float childPartsScaleZ;				//子パーツのスケールZ车
		[SerializeField]public float childLeapRotationX;			//モジュールのセンターローテーションX车
		[SerializeField]public float childLeapRotationY;			//モジュールのセンターローテーションY车
		[SerializeField]public float childLeapRotationZ;			//モジュールのセンターローテーションZ车
		[SerializeField]public float childRollRotationX;			//モジュールのロールローテーションX车
		[SerializeField]public float childRollRotationY;			//モジュールのロールローテーションY车
		[SerializeField]public float childRollRotationZ;			//モジュールのロールローテーションZ车
        [SerializeField] public int leapFixed;                      //子供が固定(Fixedか？)

		/// <summary>
		/// The child joint number is stored in childPartsJointNum and the parent joint number in
		/// parentPartsJointNum, which are not the parameter names.
		/// </summary>
		public SaveModuleChildPartsData(
			string childPartsName,				//子パーツの名前
			int childPartsColor,				//パーツの色番号
			int childPartsJointNo,				//子供の接続ジョイント番号
			int childPartsId,					//子供のＩＤ
			string parentPartsName,				//親パーツの名前
			int parentPartsJointNo,				//親パーツの接続ジョイント番号
			int parentPartsId,					//親パーツのＩＤ
			float childObjPositionX,			//子オブジェクトポジション（親パーツのジョイント位置基準）X车
			float childObjPositionY,			//子オブジェクトポジション（親パーツのジョイント位置基準）Y车
			float childObjPositionZ,			//子オブジェクトポジション（親パーツのジョイント位置基準）Z车
			float childPartsPositionX,			//子ペータースポジションX车
			float childPartsPositionY,			//子ペータースポジションY车
			float childPartsPositionZ,			//子ペータースポジションZ车
			float childPartsRotationX,			//子パーツのローテーションX车
			float childPartsRotationY,			//子パーツのローテーションY车
			float childPartsRotationZ,			//子パーツのローテーションZ车
			float childPartsScaleX,				//子パーツのスケールX车
			float childPartsScaleY,				//子パーツのスケールY车
			float childPartsScaleZ,				//子パーツのスケールZ车
			float childLeapRoationX,			//子オブジェクトの位置（親パーツのジョイントローテーション基準）X车
			float childLeapRoationY,			//子オブジェクトの位置（親パーツのジョイントローテーション基準）Y车
			float childLeapRoationZ,			//子オブジェクトの位置（親パーツのジョイントローテーション基準）Z车
            int leapFixed                       //子供が固定しているかどうか
			
			)
		{

			//モジュールコンバイン用のデータを代入
			this.childPartsName = childPartsName;
			this.childPartsColor = childPartsColor;
			this.childPartsJointNum = childPartsJointNo;
			this.childPartsId = childPartsId;
			this.parentPartsName = parentPartsName;
			this.parentPartsId = parentPartsId;
			this.parentPartsJointNum = parentPartsJointNo;
			
			//モジュールだけでコンバインしたときにつける値
			this.childObjPositionX = childObjPositionX;
			this.childObjPositionY = childObjPositionY;
			this.childObjPositionZ = childObjPositionZ;
			
			this.childPartsPositionX = childPartsPositionX;
			this.childPartsPositionY = childPartsPositionY;
			this.childPartsPositionZ = childPartsPositionZ;
			this.childPartsRotationX = childPartsRotationX;
			this.childPartsRotationY = childPartsRotationY;
			this.childPartsRotationZ = childPartsRotationZ;
			this.childPartsScaleX = childPartsScaleX;
			this.childPartsScaleY = childPartsScaleY;
			this.childPartsScaleZ = childPartsScaleZ;

			this.childLeapRotationX = childLeapRoationX;
			this.childLeapRotationY = childLeapRoationY;
			this.childLeapRotationZ = childLeapRoationZ;

			// The roll triplet is filled from the same leap rotation parameters, so after
			// construction childRollRotation equals childLeapRotation.
			this.childRollRotationX = childLeapRoationX;
			this.childRollRotationY = childLeapRoationY;
			this.childRollRotationZ = childLeapRoationZ;

            this.leapFixed = leapFixed;
		}
	}

	void Awake()
	{
		//パーツ初期設定のもろもろ

        if (EnagyParticle != null)
        {
            // Stopped at start so that no energy effect shows until SetEnagy or Update sets a
            // nonzero value.
            EnagyParticle.Stop();
        }

		if (transform.FindChild("Joint"))
		{
			// The same child is looked up twice; all Joint components under it, including those on
			// deeper children, become this part's joint list.
			m_PartsJointList = transform.FindChild("Joint").GetComponentsInChildren<Joint>();
		}

	}

	void Start()
	{
		//発光用のライト
		if(gameObject.HasComponent<Light>() == false)
		{
			// Only a Light that Start adds itself is stored in m_PartsLight. Zero range keeps it
			// dark, and zero bounce adds no indirect light, until SetLight raises the range.
			m_PartsLight = gameObject.AddComponent<Light>();
			m_PartsLight.bounceIntensity = 0;
			m_PartsLight.range = 0;
		}
		
	}
	
	//テヴァのロールとして使われているパーツは、その敵が移動するたびに回転させる.
	void Update()
	{
		if(m_RollTrans != null && m_bIsConnect == true)
		{
			float setrotate = 0;
			// Example: with startRotate 30, pose offsets summing to 15 and endRotate 30, endPosi
			// is 45. The roll turns by 15, endRotate becomes 45, and local euler angles are set to
			// (0, 45, 0).
			setrotate = pose1AddRotate + pose2AddRotate + pose3AddRotate;
			// The turn runs whenever an offset is pending, and in the world, demo world, minigame
			// and world map scenes it runs every frame even at zero offset, which reasserts the
			// current angle.
			if(setrotate != 0 || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD  || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD  || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_Info || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_Info || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLDMAP)
			{

                float endPosi = startRotate + setrotate;

                m_RollTrans.Rotate(new Vector3(0.0f,endPosi - endRotate , 0.0f));
                endRotate = endPosi;

                // This assignment sets X and Z to zero and Y to endRotate, whatever the previous
                // Rotate left.
                m_RollTrans.localEulerAngles = new Vector3(0.0f, endRotate, 0.0f);
    }

	   
			//テヴァが地面を移動中に、足の軸が斜め一定の回数地面に接触し続けてしまう現象への対応
			if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_Info || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLDMAP)
			{
				//姿勢ごとの流れるはずの軸当たり判定
				if(m_RollTrans.GetComponent<FixedJoint>() == null)
				{
					// A roll transform without its FixedJoint means the roll link is gone, so the
					// part is detached.
					BreakRollJoint();
				}
				
				//さらに良く見たら落っこちていることがあるので、のオブジェクトへの対策
				if(parentJoint != null && parentJoint.parent.parent.HasComponent<FixedJoint>())
				{
					bool bFlag = false;

					// Searches the FixedJoints on the parent joint's grandparent for one connected
					// to the rigidbody two levels above the roll transform; finding none means the
					// centre link is gone.
					foreach(FixedJoint st_Joint in parentJoint.parent.parent.GetComponents<FixedJoint>())
					{
						if(st_Joint.connectedBody == m_RollTrans.parent.parent.GetComponent<Rigidbody>())
						{
							bFlag = true;
						}
					}

					if(bFlag == false)
					{
						BreakCenterJoint();
					}
				}
			}

            if (EnagyParticle != null)
            {
                // These sign checks repeat SetEnagy's, so every frame reapplies the particle
                // settings and keeps the particle playing while the value is nonzero.
                if (EnagyValue > 0)
                {
                    ChangeEnagyBoost(true);
                }
                if (EnagyValue < 0)
                {
                    ChangeEnagyBoost(false);
                }
                if (EnagyValue == 0)
                {
                    EnagyParticle.Stop();
                }


                else
                {
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD ||
                         SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY ||
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD ||
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLDMAP)
                    {
                        // The push acts opposite the particle's forward axis. Example: EnagyValue
                        // 5 at a deltaTime of 0.02 gives 5/10 × 0.02 × 12000 = 120 against
                        // forward; a negative value pushes along forward.
                        gameObject.GetComponent<Rigidbody>().AddForce(EnagyParticle.transform.forward * (EnagyValue / 10) * Time.deltaTime * 12000 * -1.0f);
                    }
                }
            }  
		}
	}

	/// <summary>
	/// テヴァが動いたときに、回転させる基本設定
	/// </summary>
	public void SetRotate()
	{
		// Works only when the parent has a child named "Center"; the roll transform is that
		// Center's first child's first child, and its current local Y angle becomes both the base
		// and the last applied angle.
		if(transform.parent.FindChild("Center") != null)
		{
			startRotate = transform.parent.FindChild("Center").GetChild(0).GetChild(0).localEulerAngles.y;
            endRotate = transform.parent.FindChild("Center").GetChild(0).GetChild(0).localEulerAngles.y;

            pose1AddRotate = 0;
			pose2AddRotate = 0;
			pose3AddRotate = 0;
			m_RollTrans = transform.parent.FindChild("Center").GetChild(0).GetChild(0);
		}
	}

    public void UpdateRotate()
    {
        // Commits the current angle as the new base and clears the offsets, so later pose offsets
        // add on top of where the roll now stands instead of snapping back.
        if (m_RollTrans != null)
        {
            {
                startRotate = endRotate;
                pose1AddRotate = 0;
                pose2AddRotate = 0;
                pose3AddRotate = 0;
            }
        }
    }

    //パーツにエナジーを代入する
    public void SetEnagy(float Value)
    {
        // Without a particle system the value is not stored either, so EnagyValue and the push
        // force in Update stay unchanged.
        if (EnagyParticle != null)
        {
            if (Value > 0)
            {
                ChangeEnagyBoost(true);
            }
            if (Value < 0)
            {
                ChangeEnagyBoost(false);
            }
            if (Value == 0)
            {
                EnagyParticle.Stop();
            }

            EnagyValue = Value;
        }
    }


	public void SetLight(float Value)
	{
		// Start stores the Light only when it adds one itself, so this call relies on Start having
		// added that Light.
		m_PartsLight.range = Value;
	}
	
	/// <summary>
	/// 親の軸が回ることで、より親の軸につながっていたパーツの関節が回るのを防ぐ。
	/// </summary>
	void BreakRollJoint()
	{
		//ワールドエディットモードならスキップ
		if( SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld )
		{
			return;
		}

		// Needs a player vehicle object and a rigidbody on this part; otherwise the break is not
		// done.
		if(SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj == null || transform.GetComponent<Rigidbody>() == null)
		{
			return;
		}

		Debug.Log("パーツ分離！");
		if(transform.GetComponent<FixedJoint>() != null)
		{
			// Destroys every FixedJoint on this part, then every joint on the parent joint's
			// grandparent that still holds this part's sibling Center body.
			foreach(FixedJoint st_Joint in transform.GetComponents<FixedJoint>())
			{
				GameObject.Destroy(st_Joint);
			}
		}

		FixedJoint[] st_lJointList = parentJoint.parent.parent.GetComponents<FixedJoint>();
		
		foreach(FixedJoint st_Joint in st_lJointList)
		{
			if(st_Joint.connectedBody == transform.parent.FindChild("Center").GetComponent<Rigidbody>())
			{
				GameObject.Destroy(st_Joint);
			}
		}

		// Only when this part belongs to the player's vehicle: that vehicle's velocity is scaled
		// down by 0.00001, the manager's BreakParts is called and a collision sound plays.
		if(transform.GetComponentInParent<Mobilmo>() == SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo)
		{
			SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.GetComponent<Rigidbody>().velocity *= 0.00001f;
			SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.BreakParts();
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.COLLISION);
			UnityEngine.Debug.Log("player:Rollパーツ分離！");
		}
		
		// The part is moved under the planet before its old parent is destroyed, because
		// destroying a GameObject also destroys its children.
		GameObject destroyobj =  transform.parent.gameObject;
		transform.parent = SingletonMonoBehaviour<WorldManager>.Instance.m_Planet;
		GameObject.Destroy(destroyobj);
	
		transform.GetComponent<Rigidbody>().velocity *= 0.00001f;

		// Disabling the component stops Update, so the break runs once.
		this.enabled = false;
	}
	
	void BreakCenterJoint()
	{
		//ワールドエディットモードならスキップ
		if( SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld )
		{
			return;
		}

		// Unlike BreakRollJoint, this keeps the old parent, and besides its own joints it removes
		// only one FixedJoint from the roll transform.
		Debug.Log("パーツ分離！");
		if(transform.GetComponent<FixedJoint>() != null)
		{
			foreach(FixedJoint st_Joint in transform.GetComponents<FixedJoint>())
			{
				GameObject.Destroy(st_Joint);
			}
		}
		if(m_RollTrans != null && m_RollTrans.HasComponent<FixedJoint>())
		{
			GameObject.Destroy(m_RollTrans.GetComponent<FixedJoint>());
		}

		if(transform.GetComponentInParent<Mobilmo>() == SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo)
		{
			SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.GetComponent<Rigidbody>().velocity *= 0.00001f;
			SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.BreakParts();
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.COLLISION);
			UnityEngine.Debug.Log("player:Centerパーツ分離！");
		}
		
		// The part's velocity is scaled down by 0.00001 before it is moved under the planet.
		transform.GetComponent<Rigidbody>().velocity *= 0.00001f;
		transform.parent = SingletonMonoBehaviour<WorldManager>.Instance.m_Planet;

		this.enabled = false;
	}


    /// <summary>
    /// Both branches rewrite the main and shape modules of the same particle system and then call
    /// PlayEnagy, so whichever call is last sets the look.
    /// </summary>
    void ChangeEnagyBoost(bool on)
    {
        if (on == true)
        {
            var main = EnagyParticle.main;
            // Outward effect: yellow particles leave a narrow cone of 8 degrees at speed 2.
            main.startSize = 0.7f;
            main.startLifetime = 0.6f;
            main.startSpeed = 2;
            main.startColor = Color.yellow;
            var shape = EnagyParticle.shape;
            shape.shapeType = ParticleSystemShapeType.Cone;
            shape.angle = 8;
            shape.radius = 0.3f;
            PlayEnagy();
        }

        if (on == false)
        {
            var main = EnagyParticle.main;
            // Inward effect: a negative start speed of -2.6 moves blue particles back toward the
            // emitter from a wider 45 degree cone volume of length 1.5.
            main.startSize = 0.7f;
            main.startLifetime = 0.4f;
            main.startSpeed = -2.6f;
            main.startColor = Color.blue;
            var shape = EnagyParticle.shape;
            shape.shapeType = ParticleSystemShapeType.ConeVolume;
            shape.angle = 45;
            shape.radius = 0.4f;
            shape.length = 1.5f;
            PlayEnagy();
        }
    }

    public void PlayEnagy()
    { 
        if (EnagyParticle != null)
        {
            // Emission is set to 20 per second on each call, but Play is called only when the
            // particle is stopped, so a running effect is not restarted.
            var emission = EnagyParticle.emission;
			emission.rateOverTime = 20;
            if (EnagyParticle.isPlaying == false)
            {
                EnagyParticle.Play();
            }
        }
    }

    public void StopEnagy()
    {
        if (EnagyParticle != null)
        {
            var emission = EnagyParticle.emission;
            // A zero emission rate stops new particles while existing ones live out their
            // lifetime.
            emission.rateOverTime = 0;
            if (EnagyParticle.isPlaying == false)
            {
                EnagyParticle.Stop();
            }
        }
    }

	//軸を選択状態を初期化
	public void ResetJoint(Sprite noSelect)
	{
        
		// Sets every cached joint to the given sprite and clears its selected flag;
		// m_PartsJointList must have been filled in Awake.
		for(int i = 0; i < m_PartsJointList.Length; i++)
		{
			m_PartsJointList[i].SetJointSelect(noSelect);
			m_PartsJointList[i].m_bIsSelect = false;
		}
	}
	
	/// <summary>
	/// Gets the parent connect joint.
	/// </summary>
	/// <returns>The parent connect joint.</returns>
	public Joint GetParentConnectJoint()
	{
		// Returns the cached joint at m_sParentConectJointNum, which must lie inside the list.
		return m_PartsJointList[m_sParentConectJointNum];
	}

    //マテリアルをキラキラにする
    public void setMaterial()
    {
        // The .material getter gives this renderer its own material instance, so other objects
        // that share the material keep their look.
        Material mat =  GetComponent<MeshRenderer>().material;
        // The _EMISSION keyword must be on before the emission colour set below has any visible
        // effect.
        mat.EnableKeyword("_EMISSION");
        mat.SetColor("_Color", Color.grey);
        mat.SetColor("_EmissionColor", Color.grey);
        mat.SetFloat("_Metallic", 0.7f);
        mat.SetFloat("_Glossiness", 0.4f);
    }
}
