/*
 * Runs the candy-carrying mini-game. DeployGame spawns the balls listed for a level and one grey
 * marker per ball. CandeyShoot, called by the goal trigger, lights the next marker, and Update
 * advances the timer until every spawned ball is scored. On clear it records the time, opens the
 * podium panel and plays the finish effects. Reset destroys what was spawned, zeroes the counters
 * and disables the component. DeployGame must run before the play flag is set, because the clear
 * check compares two counters that both start at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;


/// <summary>
/// Per-level layout edited in the Inspector: a level number and the spawn points of its balls.
/// </summary>
[System.Serializable]
public class PlaceData
{
    public int level = 0;
    public List<Vector3> ballPosition = new List<Vector3>();
}


public class CarryingBall : MonoBehaviour
{

    [HideInInspector]
    public bool foldout = false;

    // Inspector
    public int level = 0;

    //経過タイム
    float m_sTime = 0;

    //生成オブジェクト
    public GameObject createBall;

    //数検知
    int ballNum = 0;
    /// <summary>
    /// Balls already scored; it also indexes the next marker in PointUI to light.
    /// </summary>
    int goalBallNum = 0;

    //モビリティID保存用
    int m_mobilityId;

    // ゴールポイント
    [HideInInspector]
    public List<PlaceData> placeData = new List<PlaceData>();

    /// <summary>
    /// Spawned balls, kept so Reset can destroy any left on the planet.
    /// </summary>
    List<GameObject> poolBallObject = new List<GameObject>();

    //ゴール判定オブジェクト
    public GameObject CheckObjParent;
    public Sprite NoPointImage;
    public Sprite GetPointImage;
    public ParticleSystem[] GoalParticle;

    /// <summary>
    /// Markers in spawn order, so index n belongs to the nth ball.
    /// </summary>
    List<GameObject> PointUI = new List<GameObject>();

    //アニメーター
    public Animator FinishAnimator;

    //ゴールの忍びガエル
    public Transform GoalCheckObj;

    void Start()
    {
        // Points the goal object's up axis away from its parent; Update spins it about that axis.
        GoalCheckObj.up = GoalCheckObj.position - GoalCheckObj.parent.position;   
    }

    void Update ()
    {
        if(!SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay)
        {
            return;
        }
        bool bFlag = false;

        //ゴールの忍びガエルのくるくる回るアレ
        GoalCheckObj.Rotate(GoalCheckObj.up, 1.0f, Space.World);

        // Cleared once scored equals spawned; e.g. with 3 balls deployed, the third CandeyShoot
        // makes both 3.
        if (ballNum == goalBallNum)
        {
            bFlag = true;
        }

        //クリア判定
        if (bFlag)
        {
            MiniGameClear();
            return;
        }
        else
        {
            m_sTime += Time.deltaTime;

            //画面に反映させる時間を最適化
            string[] timeNum = m_sTime.ToString("F2", CultureInfo.InvariantCulture).Split('.');
            SingletonMonoBehaviour<MiniGameManager>.Instance.playContents.TimeSecondsText.text = timeNum[0].PadLeft(2, '0');
            SingletonMonoBehaviour<MiniGameManager>.Instance.playContents.TimeMilliSecondsText.text = timeNum[1];
        }

        //ワールドに行っちゃったら取り消し用
        if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
    	{
	    	// Leaving for the world scene abandons the run, and because Reset disables this
	    	// component it happens once.
	    	SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay = false;
		    Reset();	
	    }
        
    }

    //ゲーム配置
    public void DeployGame(int level)
    {
        //チェック
        if (placeData.Count == 0)
        {
            Debug.LogError("Level not setting.");
            return;
        }
        // Only the first entry whose level matches is used; if none matches, the loop ends and the
        // error below is logged.
        foreach (var data in placeData)
        {
            if (data.level == level)
            {
                //更に別のチェック
                if (data.ballPosition.Count == 0)
                {
                    Debug.LogError("Ball position not setting.");
                    return;
                }

                //OKなら配置開始
                GoalCheckObj.gameObject.SetActive(true);

                int i = 0;
                foreach(var pos in data.ballPosition)
                {
                    GameObject obj = Instantiate(createBall, pos, Quaternion.identity);
                    // Parented to the planet so the balls move with it.
                    obj.transform.parent = SingletonMonoBehaviour<WorldManager>.Instance.m_Planet;
                    poolBallObject.Add(obj);

                    //対象をキャンディーに変えて終了
                    obj.GetComponent<CandyBall>().m_bIsMiniGameObj = true;
                    

                    //-----------------------------------
                    //必須LIST取得処理
                    //----------------------------------
                    //各indexごとにポイントオブジェクトを生成
                    GameObject check = new GameObject("poin");
                    Image checkpoin = check.AddComponent<Image>();
                    checkpoin.sprite = NoPointImage;

                    //親子設定
                    check.transform.parent = CheckObjParent.transform;
                    // Markers sit 70 units apart in one row; the third ball's marker is at x 140,
                    // y -20.
                    check.GetComponent<RectTransform>().localPosition = new Vector3(70 * i, -20, 0);
                    check.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
                    //色を白色に設定、アルファ値透過の無し
                    checkpoin.color = Color.white;

                    PointUI.Add(check);

                    // ballNum grows across calls to DeployGame until Reset clears it.
                    ballNum++;
                    i++;
                }


                return;
            }
        }

        Debug.LogError("Select level not found! '" + level + "'");
    }


    //クリア
    void MiniGameClear()
    {
        m_mobilityId = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.GetComponent<Mobilmo>().mobilmoId;

        //プレイを終了
        SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay = false;

        //スコア
        Dictionary<SCORETYPE, float> w_dScore = new Dictionary<SCORETYPE, float>();
        // Rounds the time down to one decimal: 12.37 s becomes 12.3.
        float TimenNum = Mathf.Floor (m_sTime*10)/ 10;
        w_dScore.Add (SCORETYPE.TIME, TimenNum);
        // The trailing 2 is passed here and to the API call below; TimeAttack passes 1 and
        // FruitsSlider 3.
        SingletonMonoBehaviour<MiniGameManager>.Instance.ResultScore (w_dScore, 2);

        //表彰台画面オープン
        SingletonMonoBehaviour<MiniGameManager>.Instance.ClearPannel.SetActive(true);

        //API投げる
        SingletonMonoBehaviour<ApiEventManager>.Instance.SendEventhistoryRequest(m_mobilityId, 0, TimenNum, 0, 2);

        //クリア表示の演出
        FinishAnimator.enabled = true;
        FinishAnimator.Play(0);
        foreach (var particle in GoalParticle)
        {
            particle.Play();
        }
    }

    //リセット
    public void Reset()
    {
        //データ削除
        foreach (var obj in poolBallObject)
        {
            Destroy(obj);
        }
        poolBallObject.Clear();

        GoalCheckObj.gameObject.SetActive(false);

        m_sTime = ballNum = goalBallNum = 0;

        foreach (var obj in PointUI)
        {
            Destroy(obj);
        }
        PointUI.Clear();

        SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay = false;
        enabled = false;


    }

    public void CandeyShoot()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.POINTGET);

        //UI変更
        Image img = PointUI[goalBallNum].GetComponent<Image>();
        // Lights the marker at the current scored count and then advances it, so markers fill left
        // to right whichever ball went in.
        img.sprite = GetPointImage;

        goalBallNum++;

        foreach (var particle in GoalParticle)
        {
            particle.Play();
        }

    }
}
