/*
 * Info-panel buttons that forward to MiniGameManager, either to get ready for the challenge or to
 * end the mini-game.
 */
using UnityEngine;

public class MiniGameInfoContents : MonoBehaviour
{
    public void OnChallengeToMiniGame()
	{
        SingletonMonoBehaviour<MiniGameManager>.Instance.OnChallengeReady();
	}

	//ゲームを止める
	public void OnStopToMiniGame()
	{
		SingletonMonoBehaviour<MiniGameManager>.Instance.EndMiniGame();
	}
}
