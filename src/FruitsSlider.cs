/*
 * Runs the fruit long-jump mini-game. When the player's core enters the jump area, JumpAreaEnter
 * slows time, starts the camera move and shows the gauge. The gauge fills on its own; when it is
 * full, or when the button is pressed, OnJumpButton restores time and boosts the mobilmo along its
 * velocity. While jumping, Update shows the distance from JumpPos as the score, and OnGround ends
 * play and clears three seconds later. Reset restores time, UI and flags and disables the
 * component.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class FruitsSlider : MonoBehaviour
{
    /* キャッシュ
      kill()に使用。この機能を使う場合はここにコメントアウトを入れてください。
      ものが増えて管理が面倒くさくなったときは整理してもらえると助かります。
    */
    Tween JumpTw;
    Tween TimeScaleTw;

    public GameObject JumpArea; //飛距離を測定する範囲
    [HideInInspector] public Vector3 JumpPos = Vector3.zero; //ジャンプ開始位置
    public GameObject JumpButtonUI;     // ジャンプボタン
	public Image JumpGuage; //ジャンプゲージ

	[HideInInspector] public float JumpScore; //ジャンプスコア
	[HideInInspector] public bool m_bIsJump; //ジャンプ中
	/// <summary>
	/// Set by FruitsJumpArea to block a second entry; only Reset clears it.
	/// </summary>
	[HideInInspector] public bool m_bMobilmoCol; //Jump範囲内にいた
	private bool m_bCameraMove; //カメラ移動中
    //モビリティID保存用
    int m_mobilityId;

    void OnEnable()
	{
        JumpArea.SetActive(true);
	}
	
	void Update()
	{
        if (m_bIsJump && SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay)
        {   //ジャンプ中にスコアを算出して画面に反映する
            // Straight-line distance from JumpPos; e.g. 123.4 is shown as "000123".
            JumpScore = Vector3.Distance(JumpPos, SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position);

            string score = JumpScore.ToString("F0");
            SingletonMonoBehaviour<MiniGameManager>.Instance.playContents.ScoreText.text = score.PadLeft(6, '0');
        }

        // Runs from JumpAreaEnter until two seconds after the jump, when the delayed call clears
        // the flag.
        if (m_bCameraMove&&SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay)
        {   //カメラ移動中

            //カメラ移動
            SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.position =
                Vector3.Lerp(SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.position
                , JumpArea.transform.position + new Vector3(-10, 0, -8), 0.2f);

            UpdateJumpGuage();
		}
        // Entering the world scene resets; Reset disables this component, so this fires once.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
        {
            Reset();
        }
    }

    //ゲーム開始
    public void StartGame()
    {
        StartCoroutine(SingletonMonoBehaviour<LoadAssetBundle>.Instance.ReLoadAssetBundleAsBgm("w4_fruits_game_1", "bgm_mini.w4_fruits_game_1", eAUDIOBGM.MINIGAME_FRUITS));
    }

    //ひっぱったらゲージが溜まるやつ
    void UpdateJumpGuage()
	{
		if (!m_bIsJump)
		{
			// Each frame adds a small time term plus 10% of the current fill, so the gauge speeds
			// up as it fills: at 0.5 a frame adds about 0.05. Time.deltaTime is scaled, so the
			// slowed timeScale shrinks the time term.
			JumpGuage.fillAmount += Time.deltaTime * 0.2f + JumpGuage.fillAmount * 0.1f;
			
			if (JumpGuage.fillAmount >= 1)
			{//ゲージが満タンになったら
                // OnJumpButton reads the fill before it is zeroed, so the automatic jump always
                // uses a gauge of at least 1.
                OnJumpButton();
				JumpGuage.fillAmount = 0;
			}
		}
	}

    //飛距離を測定する範囲にパーツが触れたら
	public void JumpAreaEnter()
	{
		if (!m_bCameraMove && SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay)
		{
			m_bCameraMove = true;


            JumpGuage.fillAmount = 0;

            //お時間の一秒を伸ばしましょう
            TimeScaleTw = DOTween.To(()=> Time.timeScale, (x) => Time.timeScale = x, 0.04f, 0.8f);

            //カメラが移動したらジャンプ出来るようになる スゲージを有効化
            JumpGuage.transform.parent.parent.parent.gameObject.SetActive(true);
            JumpButtonUI.SetActive(true);
		}
	}

	//ゲージが貯まったら合体を崩してジャンプ
	public void OnJumpButton()
	{
        //お時間の演出を止める
        TimeScaleTw.Kill(false);
        JumpTw.Kill(false);

        //ゲージ非表示
        JumpButtonUI.SetActive(false);


        //演出が中断されるとお時間が停止したままになるので予め通常に戻しておく
        Time.timeScale = 1;

        // Scales the current velocity: a full gauge adds five times the velocity as an instant
        // change.
        float AddForceScore = JumpGuage.fillAmount * 5;

        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.GetComponent<Rigidbody>().AddForce(SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.GetComponent<Rigidbody>().velocity * AddForceScore, ForceMode.VelocityChange);
		m_bIsJump = true;
        //ジャンプボタンを押して２秒経ったらカメラを戻す
        DOVirtual.DelayedCall(2, () =>
        {
            //カメラを戻す
            m_bCameraMove = false;
        });
    }

	//地面に着いたらゲーム終了
	public void OnGround()
	{
		if (SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay)
		{
            //演出のスゲージを非表示にする
			JumpGuage.transform.parent.parent.parent.gameObject.SetActive(false);

            m_bIsJump = false;

            SingletonMonoBehaviour<UIManager>.Instance.CloseDiaLog();/////必要
            SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay = false;

            //地面に着いて3秒後にゲームクリア
            DOVirtual.DelayedCall(3, () =>
            {
                GameClear();
            });
		}
	}

    //ゲームクリア
    void GameClear()
    {
        //ダイアログを消す
        SingletonMonoBehaviour<UIManager>.Instance.CloseDiaLog();

        m_mobilityId = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.GetComponent<Mobilmo>().mobilmoId;

        Dictionary<SCORETYPE, float> w_dScore = new Dictionary<SCORETYPE, float>();
        // Floors the distance to one decimal, e.g. 45.67 becomes 45.6.
        float ScoreNum = Mathf.Floor(JumpScore * 10) / 10;
        w_dScore.Add(SCORETYPE.SCORE, ScoreNum);
        SingletonMonoBehaviour<MiniGameManager>.Instance.ResultScore(w_dScore, 3);

        //表彰台画面オープン
        SingletonMonoBehaviour<MiniGameManager>.Instance.ClearPannel.SetActive(true);

        //API投げる
        SingletonMonoBehaviour<ApiEventManager>.Instance.SendEventhistoryRequest(m_mobilityId, 0, 0, ScoreNum, 3);
    }



    //リセット
	public void Reset()
	{
        JumpTw.Kill(false);

        //ゲージ非表示
        JumpButtonUI.SetActive(false);

        //お時間の演出を止める
        TimeScaleTw.Kill(false);

        //演出が中断されるとお時間が停止したままになるので予め通常に戻しておく
        Time.timeScale = 1;

        JumpGuage.transform.parent.parent.parent.gameObject.SetActive(false);
		SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay = false;

		JumpScore = 0.0f;

		m_bCameraMove = false;
		m_bIsJump = false;
		m_bMobilmoCol = false;

		enabled = false;
	}

}
