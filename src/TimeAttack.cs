/*
 * Runs the checkpoint time-attack mini-game. SetPoint spawns a checkpoint at each given position
 * and one UI marker per checkpoint, keyed by its TimeAttackPoint. While play is on, Update lights
 * the object and marker of each newly passed checkpoint. It clears once all are passed and
 * otherwise advances the timer. Clearing records the floored time and opens the podium panel, and
 * Reset destroys spawned objects, zeroes the timer and disables the component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;

public class TimeAttack : MonoBehaviour
{
    //ゴール判定オブジェクト
    public List<Vector3> CheckPointPos = null;
    public List<GameObject> CheckPointList = new List<GameObject>();
    public GameObject CheckObjParent;

    public GameObject PointObj;
    public Sprite PointImage;

    public Sprite CheckUIOn;
    public Sprite CheckObjOn;

    /// <summary>
    /// Maps each checkpoint's component to its marker so Update can light the right one.
    /// </summary>
    Dictionary<TimeAttackPoint, GameObject> PointUI = new Dictionary<TimeAttackPoint, GameObject>();

    //経過タイム
    float m_sTime = 0;

    //モビリティID保存用
    int m_mobilityId;

    void Update ()
    {
        
        if (SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay)
        {
            // Starts true, and any unpassed checkpoint clears it. With no checkpoints spawned, the
            // run clears on its first frame, so SetPoint must come before play starts.
            bool bFlag = true;

            foreach (var point in CheckPointList)
            {
                TimeAttackPoint checkpoint = point.GetComponent<TimeAttackPoint>();

                if (checkpoint.bIsCheckPass)
                {
                    // The sprite doubles as an already-handled mark, so the sound and the marker
                    // swap happen once per checkpoint.
                    if (checkpoint.GetComponent<SpriteRenderer>().sprite != CheckObjOn)
                    {
                        checkpoint.GetComponent<SpriteRenderer>().sprite = CheckObjOn;
                        PointUI[checkpoint].GetComponent<Image>().sprite = CheckUIOn;
                        //獲得音
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.POINTGET);
                    }
                    
                }
                else
                {
                    bFlag = false;
                }
            }

            //クリア判定
            if (bFlag)
            {
                MiniGameClear();
                return;
            }
            else
            {
                //キャッチできたらタイマースタート
                m_sTime += Time.deltaTime;

                //画面に反映させる時間を最適化
                string[] timeNum = m_sTime.ToString("F2", CultureInfo.InvariantCulture).Split('.');
                SingletonMonoBehaviour<MiniGameManager>.Instance.playContents.TimeSecondsText.text = timeNum[0].PadLeft(2, '0');
                SingletonMonoBehaviour<MiniGameManager>.Instance.playContents.TimeMilliSecondsText.text = timeNum[1];
            }

            //ワールドに行っちゃったら取り消し用
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
            {
                // Leaving for the world scene abandons the run; Reset disables this component.
                SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay = false;
                Reset();
            }
        }
    }

    //ポイントの配置
    public void SetPoint(List<Vector3> checkPos)
    {
        // Keeps the caller's list itself, not a copy.
        CheckPointPos = checkPos;

        for(int i = 0; i < CheckPointPos.Count; i++)
        {

            //-----------------------------------
            //必須LIST取得処理
            //----------------------------------

            //指定された位置にポイントオブジェクト生成
            GameObject obj = Instantiate(PointObj, CheckPointPos[i], Quaternion.identity);
            // Parented to the planet so checkpoints move with it.
            obj.transform.parent = SingletonMonoBehaviour<WorldManager>.Instance.m_Planet;
            CheckPointList.Add(obj);


            //-----------------------------------
            //必須LIST取得処理
            //----------------------------------
            //各indexごとにポイントオブジェクトを生成
            GameObject check = new GameObject("poin");
            Image checkpoin = check.AddComponent<Image>();
            checkpoin.sprite = PointImage;
            
            //親子設定
            check.transform.parent = CheckObjParent.transform;
            // Markers are 70 units apart in one row; the third is at x 140, y -20.
            check.GetComponent<RectTransform>().localPosition = new Vector3(70 * i, -20, 0);
            check.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            //色を白色に設定、アルファ値透過の無し
            checkpoin.color = Color.white;
            

            PointUI.Add(obj.GetComponent<TimeAttackPoint>(), check);
        }
    }

    //クリア
    void MiniGameClear()
    {
        m_mobilityId = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.GetComponent<Mobilmo>().mobilmoId;

        //プレイを終了
        SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay = false;

        //スコア
        Dictionary<SCORETYPE, float> w_dScore = new Dictionary<SCORETYPE, float>();
        // Floors to one decimal, e.g. 12.37 s becomes 12.3.
        float TimenNum = Mathf.Floor(m_sTime * 10) / 10;
        w_dScore.Add(SCORETYPE.TIME, TimenNum);
        // This game passes 1 here and to the API call.
        SingletonMonoBehaviour<MiniGameManager>.Instance.ResultScore(w_dScore, 1);

        //表彰台画面オープン
        SingletonMonoBehaviour<MiniGameManager>.Instance.ClearPannel.SetActive(true);

        //API投げる
        SingletonMonoBehaviour<ApiEventManager>.Instance.SendEventhistoryRequest(m_mobilityId, 0, TimenNum, 0, 1);
    }

    //リセット
    public void Reset()
    {
        //データ削除
        foreach (var point in CheckPointList)
        {
            Destroy(point);
        }
        foreach (var point in PointUI.Values)
        {
            Destroy(point);
        }


        // Cleared only after both loops, since each loop enumerates these collections.
        CheckPointList.Clear();
        PointUI.Clear();

        m_sTime = 0;

        SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay = false;
        enabled = false;
    }
}
