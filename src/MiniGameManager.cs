/*
 * Turns a tap on a mini-game character in the world scene into one of three mini-games (time
 * attack, carrying ball, fruits slider), moving the scene, cameras, HUD and music through the info
 * screen, play and back to the world. The tapped character is stored in gameChara, which then
 * drives which game component OnChallengeReady starts and EndMiniGame resets. The expected order
 * is a tap in Update, then OnChallengeReady, then ResultScore or MiniGameOver while playing, then
 * EndMiniGame. MiniGameOverDialog asks for confirmation before the game-over path runs.
 */
using Localization;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameManager : SingletonMonoBehaviour<MiniGameManager>
{

	public Text Text_GameTitle;
	public Text Text_GameDescription;
    /// <summary>
    /// Holds the score and time texts cleared in OnChallengeReady and the Time and Score objects
    /// switched on or off for each game type.
    /// </summary>
    public MiniGamePlayContents playContents;
	public GameObject ClearPannel;
	public GameObject GameOverPannel;

	public Text ResultChallengerValue;
	public Text ResultChampionValue;
	public Text GameOverText;

	[HideInInspector]
	public bool m_bIsGamePlay;
	/// <summary>
	/// Set to false when play starts in OnChallengeReady and to true once ResultScore shows a
	/// result.
	/// </summary>
	public bool IsGameFinish = false;
	public GameObject[] RankingObj;
	public string[] MobilityName;
	public string[] UserName;
	public float[] RankerTime;
	public string[] PrizedType;

    /// <summary>
    /// Set by a tap in Update and read directly by OnChallengeReady and EndMiniGame, so a tap must
    /// come before either runs; EndMiniGame sets it back to null.
    /// </summary>
    [HideInInspector] public MiniGameChara gameChara;
    public bool isCanTap = true;
	// Use this for initialization
	void Start ()
    {
        isCanTap = true;
	}

	// Update is called once per frame
	void Update ()
    {
        // Button 0 is the primary mouse button, and this is true only in the frame it goes down,
        // so holding it fires once.
        if (Input.GetMouseButtonDown(0))
        {

            // Taps are ignored during the tutorial and in any scene other than the world.
            if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
                return;

            if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType != eSCENETYPE.WORLD)
                return;

            // Casts a ray from the main camera; a null result means the tap hit nothing.
            var rayTrans = RayManager.Instance.GetRayTrans(CameraManager.Instance.MainCamera);

            if (rayTrans != null)
            {
                // Only objects tagged as mini-game characters react, and only while tapping is
                // allowed and AI mode is off.
                if (rayTrans.tag == "MiniGameChara" && isCanTap && !AIMode.Instance.AIFlagMode)
                {
                   
                                // Looking up the parent lets the collider that was hit sit on a
                                // child of the character object.
                                gameChara = rayTrans.GetComponentInParent<MiniGameChara>();
                                // Title and description come from the character's localization
                                // keys, so the info screen shows the right text before the game
                                // starts.
                                Text_GameTitle.text = LocalizeManager.Instance.GetLocalizeTextContents(gameChara.CaptionKey).Content;
                                Text_GameDescription.text = LocalizeManager.Instance.GetLocalizeTextContents(gameChara.LeadKey).Content;
                                // Each case enables its game component, opens the info scene with
                                // blur and the mobility camera, asks for champion data by id "1",
                                // "2" or "3", and logs the challenge event at index 0, 1 or 2. Any
                                // other type sets only the texts.
                                switch (gameChara.MiniGameType)
                                {
                                    case MINIGAME.TIMEATTACK:
                                        GetComponent<TimeAttack>().enabled = true;
                                        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MINIGAME_Info);
                                        SingletonMonoBehaviour<CameraManager>.Instance.SetBlur(true, 1f);

                                        CameraManager.Instance.MiniWorldCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
                                        CameraManager.Instance.MobilityCamera.enabled = true;
                                        ApiChampionManager.Instance.GetChampionResponse("1");
                                        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.ChallengeEvent[0]);
                                        break;
                                    case MINIGAME.CARRYINGBALL:
                                        GetComponent<CarryingBall>().enabled = true;
                                        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MINIGAME_Info);
                                        SingletonMonoBehaviour<CameraManager>.Instance.SetBlur(true, 1f);

                                        CameraManager.Instance.MiniWorldCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
                                        CameraManager.Instance.MobilityCamera.enabled = true;
                                        ApiChampionManager.Instance.GetChampionResponse("2");
                                        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.ChallengeEvent[1]);
                                        break;
                                    case MINIGAME.FRUITSSLIDER:
                                        GetComponent<FruitsSlider>().enabled = true;
                                        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MINIGAME_Info);
                                        SingletonMonoBehaviour<CameraManager>.Instance.SetBlur(true, 1f);

                                        CameraManager.Instance.MiniWorldCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
                                        CameraManager.Instance.MobilityCamera.enabled = true;
                                        ApiChampionManager.Instance.GetChampionResponse("3");
                                        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.ChallengeEvent[2]);
                                        break;

                                }
                            

                }
            }
        }
    }
	/// <summary>
	/// Moves from the info screen into play: resets the HUD, places the player's mobility and the
	/// camera at the character's start point, then starts the chosen game and its music.
	/// </summary>
	public void OnChallengeReady()
	{
        //PlayerPrized
        SingletonMonoBehaviour<PrizedManager>.Instance.getChallengerPrized();

        // Zero-filled placeholders, so no value from a previous run shows before the game writes
        // its own.
        playContents.ScoreText.text = "000000";
        playContents.TimeSecondsText.text = "00";
        playContents.TimeMilliSecondsText.text = "00";

        SceneManager.Instance.SceneChange(eSCENETYPE.MINIGAME_PLAY);
        CameraManager.Instance.SetBlur(false, 0.6f);
        CameraManager.Instance.MiniWorldCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
		// The player's mobility is moved to the character's start point and turned to face the
		// same way, so every attempt starts from the same pose.
		SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position = gameChara.GameStartobj.position; 
		SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.rotation = gameChara.GameStartobj.rotation;

		// Jointing is turned off while the main camera is reparented under MobilmoCenter and that
		// center is moved to the start point, then turned back on; after that the rig's parent
		// takes the start rotation.
		CameraManager.Instance.CameraJointing(false);
		CameraManager.Instance.MainCamera.transform.parent = CameraManager.Instance.MobilmoCenter;
        CameraManager.Instance.MobilmoCenter.position = gameChara.GameStartobj.position;
        CameraManager.Instance.CameraJointing(true);
        CameraManager.Instance.CameraParent.parent.rotation = gameChara.GameStartobj.rotation;
		IsGameFinish = false;
		// Time attack and carrying ball show the timer and hide the score; fruits slider does the
		// reverse. The first two play the same donut-game music track.
		switch( gameChara.MiniGameType)
		{
			case MINIGAME.TIMEATTACK:
                    playContents.Time.SetActive(true);
                    playContents.Score.SetActive(false);
                    GetComponent<TimeAttack>().enabled = true;
                    // Time attack receives the character's target position; carrying ball instead
                    // builds its course from its own level value.
                    GetComponent<TimeAttack>().SetPoint( gameChara.tagetPos);
                    StartCoroutine( LoadAssetBundle.Instance.ReLoadAssetBundleAsBgm("w1_donut_game_1", "bgm_mini.w1_donut_game_1", eAUDIOBGM.MINIGAME_DOUNUTS));
			break;
			case MINIGAME.CARRYINGBALL:
                    playContents.Time.SetActive(true);
                    playContents.Score.SetActive(false);
                    GetComponent<CarryingBall>().enabled = true;
                    GetComponent<CarryingBall>().DeployGame(GetComponent<CarryingBall>().level);
                    StartCoroutine(LoadAssetBundle.Instance.ReLoadAssetBundleAsBgm("w1_donut_game_1", "bgm_mini.w1_donut_game_1", eAUDIOBGM.MINIGAME_DOUNUTS));
			break;
			case MINIGAME.FRUITSSLIDER:
				playContents.Time.SetActive(false);
				playContents.Score.SetActive(true);
                GetComponent<FruitsSlider>().enabled = true;
                StartCoroutine(LoadAssetBundle.Instance.ReLoadAssetBundleAsBgm("w4_fruits_game_1", "bgm_mini.w4_fruits_game_1", eAUDIOBGM.MINIGAME_FRUITS));
			break;
        }


        //3Dアイテム非表示.
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.HideNearmobObject();

		// Motion禁止
        SingletonMonoBehaviour<MotionManager>.Instance.isPlaying = false;

	}


	/// <summary>
	/// Undoes OnChallengeReady: resets and disables the active game component, returns to the world
	/// scene, restores cameras, nearby items and motion, hides both result panels and switches back
	/// to area music.
	/// </summary>
	public void EndMiniGame()
	{
       
        // Reset runs before the component is disabled, so each game clears its own state before it
        // stops.
        switch (gameChara.MiniGameType)
		{
			case MINIGAME.TIMEATTACK:
                GetComponent<TimeAttack>().Reset();
                GetComponent<TimeAttack>().enabled = false;
            break;
			case MINIGAME.CARRYINGBALL:
			    GetComponent<CarryingBall>().Reset();
                GetComponent<CarryingBall>().enabled = false;
            break;
            case MINIGAME.FRUITSSLIDER:
                GetComponent<FruitsSlider>().Reset();
                GetComponent<FruitsSlider>().enabled = false;
                break;
        }

        m_bIsGamePlay = false;

        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.WORLD);
        CameraManager.Instance.SetBlur(false, 0.6f);
        CameraManager.Instance.MiniWorldCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
        // Turns the main camera's atmosphere effect back on for the world view.
        CameraManager.Instance.MainCamera.GetComponent<Syretec.FSEffect>().atmosphere = true;

        ApiChampionManager.Instance.DestoryRankingMobilityObject();
        //3Dアイテム表示.
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.DisplayNearmobObject();

        ClearPannel.SetActive(false);
        GameOverPannel.SetActive(false);
        SingletonMonoBehaviour<MotionManager>.Instance.isPlaying = true;
        // Cleared last because everything above still reads it; a new tap is needed before the
        // next game.
        gameChara = null;
        // Area music is chosen from the world's current area; the two names are passed empty.
        StartCoroutine( LoadAssetBundle.Instance.ReLoadAssetBundleAsAreaBgm(string.Empty, string.Empty, SingletonMonoBehaviour<WorldManager>.Instance.NowArea));
    }

	/// <summary>
	/// Fills the challenger text with one line per score value, in the dictionary's enumeration
	/// order. Each value starts with a newline, so {TIME: 12.5, SCORE: 300} gives "\n12.5\n300".
	/// </summary>
	public void ResultScore( Dictionary<SCORETYPE, float> score, int gameId )
	{

		int mobilityId = SingletonMonoBehaviour<MobilmoManager>.Instance.worldMobilmoObj.GetComponent<Mobilmo>().mobilmoId;
        IsGameFinish = true;

        ResultChallengerValue.text = String.Empty;
        foreach (SCORETYPE type in score.Keys)
		{
			ResultChallengerValue.text += "\n" + score[type];
		}

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.CONGRATULATION);
	}

    /// <summary>
    /// The flag is cleared first, so repeated calls while the panel is open show it and play the
    /// fail sound only once.
    /// </summary>
    public void MiniGameOver( string ReasonText)
    {
        if (m_bIsGamePlay)
        {
            m_bIsGamePlay = false;
            GameOverPannel.SetActive(true);
            GameOverText.text = ReasonText;
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.FAILD);
        }
    }

    public void MiniGameOverDialog(string ReasonText)
    {
        // Shows a confirm dialog on a white background; the first callback runs MiniGameOver with
        // the given reason, the second returns without changing anything.
        UIManager.Instance.ShowDialog(LocalizeKey.D000_MiniGame_End_Caption_Confirm, LocalizeKey.D000_MiniGame_End_Info_Continue, () =>
        {
            MiniGameOver(ReasonText);
        }, () =>
        {
            return;
        }, DIALOG_BACKGROUND_COLOR.WHITE);
    }
}
