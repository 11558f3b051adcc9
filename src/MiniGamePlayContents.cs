/*
 * Holds the in-play time and score UI that the game scripts write to. Retire opens the game-over
 * dialog with the localized give-up text, and the clear and over OK buttons both end the
 * mini-game.
 */
using UnityEngine;
using Localization;

public class MiniGamePlayContents : MonoBehaviour
{
    public GameObject Time;
    public UnityEngine.UI.Text TimeSecondsText;
    public UnityEngine.UI.Text TimeMilliSecondsText;

    public GameObject Score;
    public UnityEngine.UI.Text ScoreText;

    //リタイヤ（開始前）
    public void OnRetireToMiniGame()
    {
        string w_strMsg = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W080_Giveup).Content;
        SingletonMonoBehaviour<MiniGameManager>.Instance.MiniGameOverDialog(w_strMsg);
    }

	//クリアポップアップのＯＫ
	public void OnClearToMiniGame() 
	{
		SingletonMonoBehaviour<MiniGameManager>.Instance.EndMiniGame ();
	}

	//オーバーポップアップのＯＫ
	public void OnOverToMiniGame()
	{
		SingletonMonoBehaviour<MiniGameManager>.Instance.EndMiniGame ();
	}
}
