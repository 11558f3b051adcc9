using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Debug switches and startup settings for the whole game; the Option flags are copied into their
/// targets once in Start, so changing them later has no effect on title animation or camera follow.
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager>
{
    [Header("Option")]
    [Tooltip("タイトルアニメーション ON/OFF")]
    public bool TitleAnimation;
    [Tooltip("カメラ追従 ON/OFF")]
    public bool CameraFollow;
    [Tooltip("ユーザー登録演出スキップ 有効フラグ")]
    public bool SkipRegisterAnimation;
    [Tooltip("動的チュートリアルスキップ 有効フラグ")]
    public bool SkipDynamicTutorial;
    public bool DebugLogON;

    [Header("Option Reference")]
    public TitleAnimator m_TitleAnimator;
    public CameraFollow m_CameraFollow;

    [SerializeField]
    private Light m_lightObj;
    [SerializeField]
    private MeshRenderer[] m_bgObj;
    [SerializeField]
    private GameObject[] m_miniGameCharas;

    Light[] allLightSources;
    Rigidbody[] allRigidbodys = {};
    Collider[] allColliders = {};
    GameObject m_collisionObj;

    void Start ()
    {
        //Outside the editor
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            // Only device builds take DebugLogON; in the editor logging stays as it is.
            Debug.logger.logEnabled = DebugLogON;
        }

        //Set constant frame rate
        Application.targetFrameRate = 30;

        //Initialize DOTween
        DOTween.Init();
        DOTween.defaultEaseType = Ease.OutExpo;

        m_TitleAnimator.Enable = TitleAnimation;
        m_CameraFollow.Enable = CameraFollow;

        // Lights are collected once here, so ShadowOn never touches lights created after Start.
        allLightSources = FindObjectsOfType(typeof(Light)) as Light[];
    }

    /// <summary>
    /// toggleNum 0 to 3 picks Average, Minimum, Maximum or Multiply; any other value leaves the
    /// shared material unchanged. The change is made on the loaded asset, so every collider using
    /// it is affected.
    /// </summary>
    public void FrictionTypeChanged(int toggleNum)
	{
		PhysicMaterial physicMat = Resources.Load ("PhysicMaterials/MobilityPhysic") as PhysicMaterial;

		switch (toggleNum)
		{
			case 0:
				physicMat.frictionCombine = PhysicMaterialCombine.Average;
				break;
			case 1:
				physicMat.frictionCombine = PhysicMaterialCombine.Minimum;
				break;
			case 2:
				physicMat.frictionCombine = PhysicMaterialCombine.Maximum;
				break;
			case 3:
				physicMat.frictionCombine = PhysicMaterialCombine.Multiply;
				break;
		}
	}

    public void ShadowOn(bool on)
    {
        if (on)
        {
            foreach (Light lightSource in allLightSources)
            {
                lightSource.shadows = LightShadows.Hard;
            }
        }
        else
        {
            foreach (Light lightSource in allLightSources)
            {
                lightSource.shadows = LightShadows.None;
            }
        }
    }

    public void LightOn(bool on)
    {
        if (on)
        {
            SingletonMonoBehaviour<LightManager>.Instance.SimpleLight( eLIGHTTYPE.WORLD, true);
        }
        else
        {
            SingletonMonoBehaviour<LightManager>.Instance.SimpleLight(eLIGHTTYPE.WORLD, false);
        }
    }

    public void RenderBGOn(bool on)
    {
        if (on)
        {
            foreach (MeshRenderer obj in m_bgObj)
            {
                obj.enabled = true;
            }
        }
        else
        {
            foreach (MeshRenderer obj in m_bgObj)
            {
                obj.enabled = false;
            }
        }
    }

    public void RenderNPCOn(bool on)
    {
        if (on)
        {
            foreach (GameObject gameObj in SingletonMonoBehaviour<RecordingManager>.Instance.RecMobilityList)
            {
                gameObj.SetActive (true);
            }

            foreach(GameObject chara in m_miniGameCharas)
            {
                chara.SetActive(true);
            }
        }
        else
        {
            // The list is refreshed only when hiding, because inactive objects are not found by
            // tag; turning back on reuses this list.
            m_miniGameCharas = GameObject.FindGameObjectsWithTag("MiniGameChara");

            foreach (GameObject gameObj in SingletonMonoBehaviour<RecordingManager>.Instance.RecMobilityList)
            {
                gameObj.SetActive (false);
            }

            foreach (GameObject chara in m_miniGameCharas)
            {
                chara.SetActive(false);
            }
        }
    }
	
    /// <summary>
    /// Turning physics off freezes every Rigidbody and Collider in the scene, then re-enables the
    /// player and its parts so the player alone keeps moving.
    /// </summary>
    public void PhysicOn(bool on)
    {
		GameObject playerObj = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo.gameObject;

		// The player's SphereCollider is forced on in both branches.
		playerObj.gameObject.GetComponent<SphereCollider>().enabled = true;

        if (on)
        {
            // allRigidbodys and allColliders are filled only by the off branch, so calling with
            // true before any false call has nothing to iterate over.
            foreach (Rigidbody rb in allRigidbodys)
            {
                rb.isKinematic = false;
            }

            foreach (Collider col in allColliders)
            {
                col.enabled = true;
            }
        }
        else
        {
            allRigidbodys = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
            allColliders = FindObjectsOfType(typeof(Collider)) as Collider[];

            foreach (Rigidbody rb in allRigidbodys)
            {
                rb.isKinematic = true;
            }

            foreach (Collider col in allColliders)
            {
                col.enabled = false;
            }
        }

        switch (SingletonMonoBehaviour<WorldManager>.Instance.NowArea)
        {
            case eAREATYPE.DONUTS_PLAIN:
                // The first area floor collider is re-enabled so the player does not fall through
                // it while the rest of the world is frozen.
                SingletonMonoBehaviour<WorldManager>.Instance.EreaFloor[0].GetComponent<Collider>().enabled = true;
                break;

            case eAREATYPE.FRUITS_ICEBERG:
                break;

            case eAREATYPE.PENGUIN_MOUNTAIN:
                break;

            case eAREATYPE.RUNNY_NOSE_SEA:
                break;

        }

        Rigidbody[] playerPartsRb = playerObj.GetComponentsInChildren<Rigidbody>();
        Collider[] playerPartsCol = playerObj.GetComponentsInChildren<Collider>();

        // そいつの子供について...
        foreach (Rigidbody rb in playerPartsRb)
        {
            rb.isKinematic = false;
        }

        foreach (Collider col in playerPartsCol)
        {
            col.enabled = true;
        }
    }

    /// <summary>
    /// Both flags jump straight to creation and mark the tutorial done; register skip alone goes to
    /// the tutorial scene; tutorial skip alone only stores progress without changing scene.
    /// </summary>
    public void SkipTo()
    {
        if (GameManager.Instance.SkipRegisterAnimation && GameManager.Instance.SkipDynamicTutorial)
        {
            TutorialManager.Instance.SetTutorialNum(4);
            PlayerPrefs.SetInt("EndTutorial", 1);
            SceneManager.Instance.SceneChange(eSCENETYPE.CREATE);
        }
        else
        {
            if (GameManager.Instance.SkipRegisterAnimation)
            {
                SceneManager.Instance.SceneChange(eSCENETYPE.TUTORIAL);
            }
            else
            {
                if (GameManager.Instance.SkipDynamicTutorial)
                {
                    TutorialManager.Instance.SetTutorialNum(4);
                    PlayerPrefs.SetInt("EndTutorial", 1);
                }
            }
        }
    }
}
