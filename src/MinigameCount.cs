/*
 * Sets the play flag that the mini-game timers and checks wait on.
 */
using UnityEngine;

public class MinigameCount : MonoBehaviour
{
	//カウント終わりにタイマースタート
	public void OnChallengeStart()
	{
        SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay = true;
	}
}
