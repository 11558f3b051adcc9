/*
 * Keeps the world scene's planet state as a singleton. In the WORLD scene, each frame casts a ray
 * from above the player's vehicle toward the planet centre and maps the name of the object hit to
 * a pending area in NextArea. ChangeNextArea then commits that area to NowArea. Committing enables
 * that area's colliders and disables every other area's, except those on AreaGround objects. It
 * also updates the camera effect, donut prefab, area BGM and minimap, and starts a coroutine that
 * scatters rocks inside the area's latitude/longitude bounds. Start must run first, because it
 * fills areaObjects, which ChangeNextArea walks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class WorldManager : SingletonMonoBehaviour<WorldManager>
{
    /// <summary>
    /// Its position is the centre used by the area ray and DirectionFromPlanetCenter, and Start
    /// expects a child named PlanetMap under it.
    /// </summary>
    [SerializeField] public Transform m_Planet = null;     //　ワールド画面の惑星
    public GameObject PlanetMap = null; 				   // 惑星の地図

    [SerializeField] public Transform TitleMiniPlanet				= null;		   // タイトル用惑星
    [SerializeField] public Transform MiniPlanet					= null;		   // ミニ惑星
    [SerializeField] public Transform MyPageMiniPlanet				= null;	       // マイページ用惑星
    [SerializeField] public Transform m_DounutRock					= null;	       // ドーナツエリアで使用する岩石
    [SerializeField] public Transform m_WaterSpace					= null;	       // 水地表
    [SerializeField] public GameObject SnowEffect					= null;	       // 雪エフェクト
    [SerializeField] public GameObject PenStorm						= null;	       // ペンギン嵐
    [SerializeField] public Transform m_OaWaterSpace				= null;        // クジラ達の海
    [SerializeField] public Transform m_PenginArea					= null;        // ペンギンエリア
    [SerializeField] public WorldContents Contents					= null;		   // 解放の為の確認

    [SerializeField] public GameObject GetModulePanel				= null;        // モジュール獲得時に表示される確認パネル    
    [SerializeField] public GameObject[] DnaUiList					= null;        // DNA獲得時のUI	
    [SerializeField] public GameObject[] EreaFloor					= null;
    [SerializeField] public AreaParentObject[] AreaParentObject		= null;

    public  int			SelectSpot = 0;		       // 現在選択中の場所	
    public  float       Latitude = 0;              // 惑星に対する緯度
    public  float       Longitude = 0;             // 惑星に対する経度
    public  float       PlanetRadius = 0.0f;       // 惑星半径
	public GameObject	CubeRock;					// 岩石オブジェクト
	public GameObject   DounutRock;                 // ドーナツエリアで使用するプレハブ
	public Transform    DounutArea;                 // ドーナツエリアの親オブジェクト
	public float        rockNum;                    // 生成する岩石の数
    public  bool        inWater;                    // 水に入ってる判定
    [HideInInspector] public eAREATYPE rockArea;               // 岩石が生成されるエリア
    float lat;                                      // 緯度
    float lng;                                      // 経度
    Vector2 lonlat;                                 // エリアの緯度経度
    GameObject m_DounutRocks = null;                // ドーナツエリアの岩石

    /// <summary>
    /// Filled in Start from AreaParentObject; two entries with the same areaType make
    /// Dictionary.Add throw and stop the rest of Start.
    /// </summary>
    public Dictionary<eAREATYPE, GameObject> areaObjects = new Dictionary<eAREATYPE, GameObject>();
    public float[,] Ramlat = new float[6, 2];
    public float[,] Ramlon = new float[6, 2];

    /// <summary>
    /// Per-area bounds for rock placement: RandomRockArea reads min/max x as longitude and min/max
    /// y as latitude, for entries whose areaType equals NowArea.
    /// </summary>
    public List<LonLatitude> LonlatData = new List<LonLatitude>();

    public Dictionary<string, GameObject> rockDic = new Dictionary<string, GameObject>();


    /// <summary>
    /// Nine names read by int index; AreaName and SetAreaName do no bounds check, so an index
    /// outside 0..8 throws IndexOutOfRangeException.
    /// </summary>
    private string[] m_areaNames = new string[]
    {
        "DONUTS PLAIN",
        "PENGUIN MOUNTAIN",
        "FRUITS ICEBERG",
        "CANDY DESERT",
        "RUNNY NOSE SEA",
        "CRYSTAL CAVE",
        "WHALE ROCK",
        "FLOWER CANAL",
        "LUMBER ROCK",
    };

	public string AreaName(int index) { return m_areaNames[index];}
	public void SetAreaName(int index, string name) { m_areaNames[index] = name;}
    
    
    private string[] m_areaLeads = new string[]
    {
        "Lorem ipsum dolor sit amet, consectetur adip-@isicing elit, sed do eiusmod tempor incididunt ut@labore et dolore magna aliqua Ut enim ad minim",
        "Lorem ipsum dolor sit amet, consectetur adip-@isicing elit, sed do eiusmod tempor incididunt ut@labore et dolore magna aliqua Ut enim ad minim",
        "Lorem ipsum dolor sit amet, consectetur adip-@isicing elit, sed do eiusmod tempor incididunt ut@labore et dolore magna aliqua Ut enim ad minim",
        "Lorem ipsum dolor sit amet, consectetur adip-@isicing elit, sed do eiusmod tempor incididunt ut@labore et dolore magna aliqua Ut enim ad minim",
        "Lorem ipsum dolor sit amet, consectetur adip-@isicing elit, sed do eiusmod tempor incididunt ut@labore et dolore magna aliqua Ut enim ad minim",
        "Lorem ipsum dolor sit amet, consectetur adip-@isicing elit, sed do eiusmod tempor incididunt ut@labore et dolore magna aliqua Ut enim ad minim",
        "Lorem ipsum dolor sit amet, consectetur adip-@isicing elit, sed do eiusmod tempor incididunt ut@labore et dolore magna aliqua Ut enim ad minim",
        "Lorem ipsum dolor sit amet, consectetur adip-@isicing elit, sed do eiusmod tempor incididunt ut@labore et dolore magna aliqua Ut enim ad minim",
        "Lorem ipsum dolor sit amet, consectetur adip-@isicing elit, sed do eiusmod tempor incididunt ut@labore et dolore magna aliqua Ut enim ad minim",
    };
	/// <summary>
	/// Same indexing rule as AreaName, over the parallel m_areaLeads array.
	/// </summary>
	public	string	AreaLead( int index ) { return m_areaLeads[ index ];}
	public	void	SetAreaLead( int index, string lead ) { m_areaLeads[ index ] = lead;}

	/// <summary>
	/// Starting with NextArea at NONE means ChangeNextArea does nothing until AreaRay hits a known
	/// ground object.
	/// </summary>
	void Start()
    {
        PlanetMap = m_Planet.FindChild("PlanetMap").gameObject;
        foreach (AreaParentObject obj in AreaParentObject)
        {
            areaObjects.Add(obj.areaType, obj.ParentObject);
        }	

        NowArea = eAREATYPE.DONUTS_PLAIN;
        NextArea = eAREATYPE.NONE;
	}
    
	public bool  isActionSettingInWorld = false;   // ワールドでセッティング状態かどうか
    [HideInInspector] public eAREATYPE NextArea;               // 遷移先のエリア
    public eAREATYPE NowArea = eAREATYPE.DONUTS_PLAIN;          // 現在のエリア
	
	/// <summary>
	/// All work is skipped outside the WORLD scene, so area detection and water switching pause on
	/// other screens.
	/// </summary>
	void Update()
    {
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
        {
            if (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj)
            {
                // Turns the water surface to face the vehicle each frame while a vehicle exists.
                m_WaterSpace.LookAt(SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform);
            }

            // Five areas show the common water surface, WHALE_ROCK shows only the whale sea, and
            // any other area hides both.
            if (NowArea == eAREATYPE.PENGUIN_MOUNTAIN || NowArea == eAREATYPE.RUNNY_NOSE_SEA || NowArea == eAREATYPE.FLOWER_CANAL
                || NowArea == eAREATYPE.CANDY_DESERT || NowArea == eAREATYPE.LUMBER_ROCK)
            {
                m_WaterSpace.gameObject.SetActive(true);
                m_OaWaterSpace.gameObject.SetActive(false);
            }
            else if (NowArea == eAREATYPE.WHALE_ROCK)
            {
                m_OaWaterSpace.gameObject.SetActive(true);
                m_WaterSpace.gameObject.SetActive(false);
            }
            else
            {
                m_WaterSpace.gameObject.SetActive(false);
                m_OaWaterSpace.gameObject.SetActive(false);
            }
                
            // AreaRay needs the vehicle's position, so it runs only while one exists;
            // ChangeNextArea is still called every frame but returns at once unless a new area is
            // pending.
            if (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj != null)
            {
                AreaRay();
            }

            ChangeNextArea();
        }
	}
    
    /// <summary>
    /// 惑星の中心から見たターゲット座標への正規化ベクトル
    /// </summary>
    public Vector3 DirectionFromPlanetCenter(Vector3 target)
    {
        // For example, with the planet at (0,0,0) and target (0,0,10) this returns (0,0,1); a
        // target at the centre gives a zero vector.
        return (target - m_Planet.position).normalized;
    }

    /// <summary>
    /// 惑星とエリアの初期化処理
    /// </summary>
    public void WorldInit()
    {
        SingletonMonoBehaviour<ActionManager>.Instance.ResetToLevers();
        SingletonMonoBehaviour<WorldManager>.Instance.m_Planet.gameObject.SetActive(true);
        SingletonMonoBehaviour<CameraManager>.Instance.InitSceneCamera(eSCENETYPE.WORLD);
        SingletonMonoBehaviour<AIMode>.Instance.AIButtonInteractable();

        // When an area change is pending, the next ChangeNextArea call updates the minimap itself
        // while in the WORLD scene, so it is only refreshed here when nothing is pending.
        if (NextArea == eAREATYPE.NONE)
        {
            SingletonMonoBehaviour<WorldMapManager>.Instance.UpdateMiniMapArea(NowArea);				// ミニマップエリア更新
        }
		// Invoke looks the method up by its string name, so renaming PrizeChack silently stops the
		// prize check.
		Invoke ("PrizeChack", 1f);
    }

	void PrizeChack()
	{
        // The prize is granted only when a core exists and the world vehicle has no actions in any
        // of its four action lists combined.
        if (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj != null)
        {
			Mobilmo mobilmo = SingletonMonoBehaviour<MobilmoManager>.Instance.worldMobilmoObj.GetComponent<Mobilmo>();
			int count = mobilmo.ActionA.Count + mobilmo.ActionB.Count + mobilmo.ActionX.Count + mobilmo.ActionY.Count;
			if( count == 0 )
				SingletonMonoBehaviour<PrizedManager>.Instance.getOrnamentPrized();
		}
	}

	/// <summary>
	/// 生成した岩石をすべて削除
	/// </summary>
	public void RockInit()
	{
		// Clears the rocks that RandomRockArea parents under m_DounutRock; Destroy takes effect at
		// the end of the frame, not immediately.
		foreach( Transform child in m_DounutRock)
		{
			Destroy( child.gameObject );
		}
	}

    /// <summary>
    /// 自分のいるエリア判定
    /// </summary>
    void AreaRay()
    {
        // The ray starts 600 units outward from the vehicle and points at the planet centre, with
        // a 2000 reach on the Planet layer. For a vehicle 700 from the centre it starts 1300 out
        // and passes through the centre, so it reaches the surface under the vehicle.
        Vector3 downVector = m_Planet.transform.position - SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position;
        RaycastHit hit;
        Vector3 pos = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position + (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position - m_Planet.position).normalized * 600;
        if (Physics.Raycast(pos, downVector, out hit, 2000, 1 << LayerMask.NameToLayer("Planet")))
        {
            // Only the listed object names set NextArea; any other hit leaves the previous pending
            // value. Both "Cry" and "Cave" map to CRYSTAL_CAVE, and "SEA" maps to
            // PENGUIN_MOUNTAIN.
            switch (hit.transform.gameObject.name)
            {
                // ドーナツ平原
                case "Lv_D_D":
                    NextArea = eAREATYPE.DONUTS_PLAIN;
                    break;
                // ペンギン山
                case "Lv_P_P_top":
                    NextArea = eAREATYPE.PENGUIN_MOUNTAIN;
                    break;
                // 鼻水海
                case "Lv_P_P_btm":
                    NextArea = eAREATYPE.RUNNY_NOSE_SEA;
                    break;
				// 島
				case "I":
					NextArea = eAREATYPE.FRUITS_ICEBERG;
					break;
				case "De":
					NextArea = eAREATYPE.CANDY_DESERT;
					break;
				// くじら岩
				case "De_Oa":
					NextArea = eAREATYPE.WHALE_ROCK;
					break;
				// クリスタル
				case "Cry":
                    NextArea = eAREATYPE.CRYSTAL_CAVE;
					break;
				case "Sa":
					NextArea = eAREATYPE.FLOWER_CANAL;
					break;
                case "Cave":
                    NextArea = eAREATYPE.CRYSTAL_CAVE;
                    break;
                // 建材
                case "Bui":
                    NextArea = eAREATYPE.LUMBER_ROCK;
                    break;
                // 南海
                case "SEA":
                    NextArea = eAREATYPE.PENGUIN_MOUNTAIN;
                    break;
            }
        }
    }

    /// <summary>
    /// 遷移先のエリアに切り替えるための処理
    /// </summary>
    public void ChangeNextArea()
    {
        // Resetting NextArea to NONE makes the switch run once per change instead of every frame.
        if (NowArea != NextArea && NextArea != eAREATYPE.NONE)
        {
            NowArea = NextArea;
            NextArea = eAREATYPE.NONE;
            Debug.Log("ChangeArea:" + NowArea);

            foreach (var obj in areaObjects)
            {
                if (obj.Key == NowArea)
                {
                    // Colliders on objects with AreaGround keep their current state, so only the
                    // non-ground colliders of inactive areas are turned off.
                    foreach (var cld in obj.Value.GetComponentsInChildren<Collider>())
                    {
                        if (!cld.gameObject.HasComponent<AreaGround>())
                        {
                            cld.enabled = true;
                        }
                    }
                }
                else
                {
                    foreach (var cld in obj.Value.GetComponentsInChildren<Collider>())
                    {
                        if (!cld.gameObject.HasComponent<AreaGround>())
                        {
                            cld.enabled = false;
                        }
                    }
                }
            }

            SingletonMonoBehaviour<CameraEffect>.Instance.setAreaEffect(NowArea);

			// Rocks from an earlier area are cleared only when rockArea differs from the area just
			// entered.
			if (rockArea != NowArea)
			{
				RockInit ();
			}

			if (NowArea == eAREATYPE.DONUTS_PLAIN)
			{
				// The donut rock prefab is instantiated once and kept while the player stays in
				// DONUTS_PLAIN.
				if (m_DounutRocks == null)
				{
					m_DounutRocks = Instantiate (DounutRock);
					m_DounutRocks.transform.parent = DounutArea;
				}
			}
			else
			{
				if (m_DounutRock != null)
				{
					Destroy (m_DounutRocks);
				}
			}

			// Rock scattering and the area BGM reload both run as coroutines on this component;
			// each area change starts a new scattering coroutine.
			StartCoroutine (RandomRockArea ());
            StartCoroutine(SingletonMonoBehaviour<LoadAssetBundle>.Instance.ReLoadAssetBundleAsAreaBgm(string.Empty, string.Empty, NowArea));

            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
            {
                SingletonMonoBehaviour<WorldMapManager>.Instance.UpdateMiniMapArea(NowArea);
            }
        }

    }

    /// <summary>
    /// count is shared across all matching LonlatData entries, so an area gets at most as many
    /// rocks as the first integer not below rockNum, placed one per half second. For example,
    /// rockNum 3.5 yields four rocks, for counts 0 to 3. Switching to the MYPAGE scene clears the
    /// rocks and ends the loop.
    /// </summary>
    public IEnumerator RandomRockArea()
    {
        int count = 0;
        foreach (var lonlat in LonlatData)
        {
            if (NowArea == lonlat.areaType)
            {
                while ( count < rockNum )
                {
                    if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MYPAGE)
                    {
                        RockInit();
                        break;
					}

					yield return new WaitForSeconds (0.5f);

					lat = UnityEngine.Random.Range (lonlat.min.y, lonlat.max.y);
					lng = UnityEngine.Random.Range (lonlat.min.x, lonlat.max.x);

					GameObject rock = Instantiate (CubeRock);
					rock.transform.localScale = new Vector3 (50, 50, 50);
					rock.transform.position = new Vector3 (0, 0, 0);
				
					lat = UnityEngine.Random.Range (lonlat.min.y, lonlat.max.y);
					lng = UnityEngine.Random.Range (lonlat.min.x, lonlat.max.x);

					// The rock starts at the world origin, tilts -90 about world X, turns -lng
					// about world Z, then lat about world X. Moving it 700 units along its new up
					// axis leaves it on a sphere of radius 700 around the world origin.
					rock.transform.Rotate (new Vector3 (-90, 0, 0), Space.World);
					rock.transform.Rotate (new Vector3 (0, 0, -lng), Space.World);
					rock.transform.Rotate (new Vector3 (lat, 0, 0), Space.World);

					rock.transform.Translate (700 * rock.transform.up, Space.World);
					// Parenting after positioning keeps the rock's world placement, and the parent
					// is the container that RockInit empties.
					rock.transform.parent = m_DounutRock;
					count++;

				}
            }
        }
    }
}
