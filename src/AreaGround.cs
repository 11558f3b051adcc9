/*
 * Handles contacts between the player's Mobilmo parts and a ground collider that belongs to one
 * area. Update counts SEtimer down once per frame, and OnCollisionEnter uses it as a cooldown for
 * the area's contact sound. During mini-game play the same contact can end the game when this
 * ground's area differs from the current one. Every qualifying contact records this area as the
 * next area.
 */
using UnityEngine;

public class AreaGround : MonoBehaviour {
	/// <summary>現在のエリアのタイプです</summary>
	public eAREATYPE areaType;

	/// <summary>
	/// Frames left before the contact sound may play again; it is set to 10 after a play and
	/// counted down in Update.
	/// </summary>
	private float SEtimer;

	void Update () {
		//timerは毎フレーム更新
		if( SEtimer > 0 )
		{
			SEtimer--;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		//触っているのがMOBの足の時かつ速度が一定以上の時
		if( collision.gameObject.layer == LayerMask.NameToLayer("Parts") && collision.transform.GetComponentInParent<Mobilmo>() != null &&
			( collision.transform.GetComponentInParent<Mobilmo>() == SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo ) )
		{
		//ステージがワールドの時
		if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD ||
			SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY)
		{
			if( SEtimer <= 0)
			{
				// Reads the speed of the player's whole Mobilmo body, not the touching part, so a
				// speed of 9 plays the sound but exactly 8 does not.
				if( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.GetComponent<Rigidbody>().velocity.magnitude > 8)
				{
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(areaType);
					SEtimer = 10;
				}
			}
			if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD )
			{
			}
		}

		//ミニゲーム時のエリア移動判定を追加
		if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY)
		{
			switch (SingletonMonoBehaviour<MiniGameManager>.Instance.gameChara.MiniGameType)
			{
				case MINIGAME.TIMEATTACK:
				case MINIGAME.CARRYINGBALL:
				{
					// Touching ground of an area other than WorldManager.NowArea ends these
					// mini-games with the localized area message.
					if (SingletonMonoBehaviour<WorldManager>.Instance.NowArea != areaType)
					{
						string desc = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents (Localization.LocalizeKey.W080_Area).Content;
						SingletonMonoBehaviour<MiniGameManager>.Instance.MiniGameOver (desc);
					}
					break;
				}

				// ジャンプ中(宙に浮いている時)はミニゲームオーバーにならないように
				case MINIGAME.FRUITSSLIDER:
				{
					if (!SingletonMonoBehaviour<MiniGameManager>.Instance.GetComponent<FruitsSlider> ().m_bIsJump)
					{
						if (SingletonMonoBehaviour<WorldManager>.Instance.NowArea != areaType)
						{
							string desc = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents (Localization.LocalizeKey.W080_Area).Content;
							SingletonMonoBehaviour<MiniGameManager>.Instance.MiniGameOver (desc);
						}
					}

					// While jumping, the area test above is skipped and the contact is passed to
					// FruitsSlider as a landing instead.
					if (SingletonMonoBehaviour<MiniGameManager>.Instance.GetComponent<FruitsSlider> ().m_bIsJump)
					{
						SingletonMonoBehaviour<MiniGameManager>.Instance.GetComponent<FruitsSlider> ().OnGround ();
					}
					break;
				}
			}
		}
		// Runs for every player-part contact in any scene, after the checks above.
		SingletonMonoBehaviour<WorldManager>.Instance.NextArea = areaType;
		}
	}
}
