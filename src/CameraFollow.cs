/*
 * Moves the main camera around the player on a planet. Each frame, UpdateTarget samples the player
 * position, a point above the ground beneath it and a heading. UpdateFollow then runs the follow
 * logic, but only in WORLD and MINIGAME_PLAY. Following is latched the first time an action is
 * playing and any action bar reaches full deflection. After that, the camera chases the player
 * while the core rigidbody moves faster than s_fMoveSpeedLimit, and after ten seconds without auto
 * follow or camera input it eases back to a fixed offset from the core. Init must run before the
 * first update.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CameraFollow : MonoBehaviour
{
	/// <summary>
	/// The heading timer and the previous-position timer both restart at this period, so the
	/// heading compares positions sampled up to half a second apart.
	/// </summary>
	public static readonly float			s_fLimitTime					= 0.5f;		// 座標取得間隔[s]
	public static readonly float			s_fLimitDefaultTime				= 10.0f;	// 自動追従までの時間[s]
	public static readonly float			s_fDamping						= 1.25f;	// ダンピング時の振動係数
	public static readonly float			s_fMoveSpeedLimit				= 1.50f;
	public bool								Enable;
	private bool							m_bAuto							= false;	// カメラが自動追従か.
	private bool							m_bFollowReady					= false;	// カメラが追従をしていいタイミングか.
	/// <summary>
	/// Set once any action bar reaches ±1 during an action, and only Init clears it. Until it is
	/// set, neither auto follow nor the reset can run.
	/// </summary>
	private bool							m_bFollowActionReady			= false;	// カメラが追従可能なActionを発動させたタイミングか.
	private bool							m_bReset						= false;	// ワールド開始時座標へリセットするか.

	private Rigidbody						m_TargetRigidBody				= null;		// プレイヤーの剛体情報.
	private float							m_fPlanetRadius					= 0.0f;		// プレイヤーが降り立っている星の半径.
	private Vector3							m_vPlanetPos					= Vector3.zero;		// プレイヤーが降り立っている星の座標.
	private Vector3							m_vCurrentPos					= Vector3.zero;		// プレイヤーの現在座標.
	private Vector3							m_vPrevPos						= Vector3.zero;		// プレイヤーの前時刻の座標.
	private Vector3							m_vMoveDirection				= Vector3.zero;		// 移動方向ベクトル.
	private Vector3							m_vDirectionFromPlanetCenterToMobilmo = Vector3.zero;	// 惑星中心からプレイヤーまでの方向ベクトル.
	private Vector3							m_vHeightPos					= Vector3.zero;		// プレイヤーが降り立っている星の惑星中心座標.
	private float							m_fTimeCountToPrevPos			= s_fLimitTime;		// 座標取得用のタイムカウンター
	private float							m_fTimeCountToDirection			= s_fLimitTime;		// 移動方向ベクトル取得用のタイムカウンター
	private float							m_fTimeCountToDefault			= s_fLimitDefaultTime;	// リセット用のタイムカウンター
	private float							m_fFollowDistanceOffset			= 20.0f;			// プレイヤーからのオフセット
	private float							m_fHeightOffset					= 10.0f;			// 惑星からのオフセット
	/// <summary>
	/// Seconds spent in auto mode since auto was last off. _FollowToCoreObj turns it into a Lerp
	/// factor, and _PlayFollow zeroes it whenever auto is off.
	/// </summary>
	private float							leapTime;											// カメラへの座標反映用深度.

	// 追従可能なタイミングか返す.
	public bool IsFollow()
	{
		return m_bFollowReady;
	}

	// Autoモードのタイミングか返す.
	public bool IsAuto()
	{
		return m_bAuto;
	}

	// 初期化.
	public void Init( Vector3 planetPos, float planetRadius )
	{
		m_TargetRigidBody			= SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj.GetComponent<Rigidbody>();
		m_vPlanetPos				= planetPos;
		m_fPlanetRadius				= planetRadius;
		m_bFollowActionReady		= false;
		m_bAuto						= false;
		m_bFollowReady				= false;
		m_bReset					= false;
		m_vCurrentPos				= Vector3.zero;
		m_vPrevPos					= Vector3.zero;
		m_vMoveDirection			= Vector3.zero;
	}

	/// <summary>
	/// The heading compares this frame's position with m_vPrevPos, which only _PlayFollow
	/// refreshes. If UpdateFollow stops running, m_vPrevPos keeps its last sample.
	/// </summary>
	public void UpdateTarget()
	{
		_UpdateCurrentPos();
		_CalcPlanetCenterFromHeight();
		_CalcMoveDirection();
	}

	public void UpdateFollow()
	{
		// シーンによって無効な場合は無効.
		if( _ApplySceneLimited() )
		{
			return;
		}

		_PlayFollow();
	}

	// シーンによって無効を返す.
	private bool _ApplySceneLimited()
	{
		eSCENETYPE scene = SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType;

		if( scene == eSCENETYPE.WORLD ||
			scene == eSCENETYPE.MINIGAME_PLAY )
		{
			return false;
		}

		return true;
	}

	// 追従開始.
	private void _PlayFollow()
	{
		// 常に実行.
		_UpdatePrevPos();

		// In AI mode, previous-position sampling continues but all camera movement is skipped.
		if( SingletonMonoBehaviour<AIMode>.Instance.AIFlagMode )
		{
			return;
		}

		if( !Enable )
			return;

		// The reset check runs before the auto flag is refreshed, so it sees the previous frame's
		// auto state.
		_ResetPosToWorldInitState();

		_ShouldFollowOnOrOff();

		if( IsAuto() )
		{
			if( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj == null )
			{
				return;
			}

			_FollowToCoreObj();
			_LookToCoreObj();
		}
		else
		{
			// Zeroing the clock makes the next auto phase start with a Lerp factor near zero.
			leapTime = 0.0f;
		}
	}

	// 追従するか判定する.
	private void _ShouldFollowOnOrOff()
	{
		// 追従可能なタイミングのとき.
		_IsPlayAction();

		// 剛体の速度が0以上のとき.
		_IsRigidbodyVelocity();
	}

	// Actionボタンを押したときのみ追従する.
	private void _IsPlayAction()
	{
		// 推進系Actionボタンを押した.
		if( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.IsPlayAction() )
		{
			EnableFollowReady();

			_JudgeActionPlay();
		}
		else
		{
			DisableFollowReady();
		}
	}

	// 追従可能なActionが実行されたことを確認する.
	private void _JudgeActionPlay()
	{
		// 追従可能なActionが実行されたことがないなら.
		if( _IsNotPlayActionOnce() )
		{
			// 各Actionbarの値をループで監視し、追従可能なActionの値が変化していたら実行済みにする.
			for( int i = 0; i < SingletonMonoBehaviour<ActionManager>.Instance.ActionUI.Length; i++ )
			{
				// Actionbarが一つでも変化していたら.
				if( Mathf.Approximately( SingletonMonoBehaviour<ActionManager>.Instance.ActionUI[i].value, 1.0f ) ||
					Mathf.Approximately( SingletonMonoBehaviour<ActionManager>.Instance.ActionUI[i].value, -1.0f ) )
				{
					// One bar at ±1 is enough to latch, and later bar values never undo it.
					_PlayActionOnce();
				}
			}
		}
	}

	private void _IsRigidbodyVelocity()
	{
		if( _IsNotPlayActionOnce() )
		{
			return;
		}

		if( m_TargetRigidBody != null )
		{
			// The distance from zero is the speed. Above 1.5, auto follow turns on; at or below
			// 1.5, it turns off. With no rigidbody, the auto flag keeps its old value.
			if( Vector3.Distance( Vector3.zero, m_TargetRigidBody.velocity ) > s_fMoveSpeedLimit )
			{
				EnableAuto();
			}
			else
			{
				DisableAuto();
			}
		}
	}

	// 現在座標を更新する.
	private void _UpdateCurrentPos()
	{
		// プレイヤーの現座標を更新.
		m_vCurrentPos = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position;
	}

	// プレイヤーの足元の惑星中心からの距離.
	private void _CalcPlanetCenterFromHeight()
	{
		// プレイヤーの位置 - 惑星の中心 = 方向.
		m_vDirectionFromPlanetCenterToMobilmo = ( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position - m_vPlanetPos ).normalized;

		// プレイヤーの位置.
		Vector3 origin = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj.transform.position;

		// 方向 = 惑星の中心へ向かう方向.
		Vector3 dir = -m_vDirectionFromPlanetCenterToMobilmo;

		RaycastHit hit;
		// The ray starts at the core and runs up to 100 units toward the planet center, testing
		// only the Planet layer; its direction comes from the mobilmo object. On a hit, the point
		// sits m_fHeightOffset out from the surface. On a miss, the point is the direction times
		// radius plus offset, measured from the world origin without adding m_vPlanetPos.
		if( Physics.Raycast( origin, dir, out hit, 100.0f, ( 1 << LayerMask.NameToLayer( "Planet" ) ) ) )
		{
			// 惑星にぶつかったなら.
			m_vHeightPos = hit.point + ( m_vDirectionFromPlanetCenterToMobilmo * m_fHeightOffset );
		}
		else
		{
			// 惑星にぶつからなかったなら.
			m_vHeightPos = m_vDirectionFromPlanetCenterToMobilmo * ( m_fPlanetRadius + m_fHeightOffset );
		}
	}

	// プレイヤーが進む方向ベクトルを算出する.
	private void _CalcMoveDirection()
	{
		m_fTimeCountToDirection -= Time.deltaTime;
		if( m_fTimeCountToDirection < 0.0f )
		{
			m_fTimeCountToDirection = s_fLimitTime;

			// Previous minus current points back along the path. For prev (0,0,0) and current
			// (3,0,4) this gives (-0.6,0,-0.8), so the follow offset puts the camera behind the
			// player.
			m_vMoveDirection = ( m_vPrevPos - m_vCurrentPos ).normalized;
		}
	}

	// プレイヤーの座標を更新.
	private void _UpdatePrevPos()
	{
		// 座標更新.
		m_fTimeCountToPrevPos -= Time.deltaTime;
		if( m_fTimeCountToPrevPos < 0.0f )
		{
			m_fTimeCountToPrevPos = s_fLimitTime;

			// If the core is missing, the old sample is kept while the timer still restarts.
			if( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj != null )
			{
				m_vPrevPos = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj.transform.position;
			}
		}
	}

	// プレイヤーの頭を注視する.
	private void _LookToCoreObj()
	{
		// Vector3.left is the up hint, and it sets the camera's roll.
		SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.LookAt( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj.transform, Vector3.left );
	}

	// プレイヤーのお尻についてくる.
	private void _FollowToCoreObj()
	{
		float	fLeap				= 20.0f;
		float	fProgress			= Mathf.Min( leapTime / fLeap, 1.0f );
		// This is a smoothstep of leapTime over 20 s. At 2 s the progress is 0.1 and the factor
		// 0.028; at 10 s both are 0.5. From 20 s on the factor is 1, and the camera jumps straight
		// to the target.
		float	fParabolla			= fProgress * fProgress * ( 3.0f - 2.0f * fProgress );
		Vector3 vNextCameraPos		= Vector3.zero;
		// The camera target is 20 units along the backward heading, added to the point above the
		// ground.
		Vector3 vDiagonalLeapOffset	= m_vMoveDirection * m_fFollowDistanceOffset;

		// 進む方向ベクトルに、見下ろしのオフセットを加える.
		vNextCameraPos = m_vHeightPos + vDiagonalLeapOffset;

		// カメラの位置を、プレイヤーから反対の進む方向へ上から見下ろすように変更し、主人公と地面が写っているようにする.
		SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.position = Vector3.Lerp( SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.position, vNextCameraPos, fParabolla );

		leapTime += Time.deltaTime;
	}

	// ワールド開始時の座標にリセットする.
	private void _ResetPosToWorldInitState()
	{
		// Until the action latch is set, the camera is never reset.
		if( !m_bFollowActionReady )
		{
			return;
		}

		// Auto following, a pinch, a horizontal swipe or input on the RollHorizontal axis each
		// restart the 10 s countdown and cancel a reset in progress.
		if( IsAuto() )
		{
			_DelayReset();
		}

		if( !Mathf.Approximately( -SingletonMonoBehaviour<InputManager>.Instance.Pinch(), 0.0f ) )
		{
			_DelayReset();
		}

		if( !Mathf.Approximately( SingletonMonoBehaviour<InputManager>.Instance.Swipe().x, 0.0f ) )
		{
			_DelayReset();
		}

		float fCrossPlatformHorizontal = 0.0f;
		if( CrossPlatformInputManager.AxisExists( "RollHorizontal" ) )
		{
			fCrossPlatformHorizontal = CrossPlatformInputManager.GetAxisRaw( "RollHorizontal" );
		}

		if( !Mathf.Approximately( fCrossPlatformHorizontal, 0.0f ) )
		{
			_DelayReset();
		}

		// Once the countdown runs out, m_bReset stays true and pulls the camera every frame until
		// one of the inputs above clears it.
		m_fTimeCountToDefault -= Time.deltaTime;
		if( m_fTimeCountToDefault < 0.0f )
		{
			m_fTimeCountToDefault = s_fLimitDefaultTime;
			m_bReset = true;
		}

		if( m_bReset )
		{
			SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.LookAt( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj.transform, Vector3.left );

			// さらに補正値を使って、プレイヤーから見て斜め上から見下ろすように微調整.
			Vector3 vForwardOffset = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj.transform.TransformDirection( Vector3.forward );
			Vector3 vCameraDefaultPos = new Vector3( -4.8f, -8.4f, 0.0f );

			// The target is the core position plus its unit forward vector plus a fixed
			// world-space offset. At 60 fps the factor is about 0.0167 × 1.25 × 0.5 ≈ 0.0104, so
			// the camera closes about one percent of the gap each frame.
			SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.position = Vector3.Lerp(
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.position,
				SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj.transform.position + vForwardOffset + vCameraDefaultPos,
				Time.deltaTime * s_fDamping * 0.5f );
		}
	}

	private void _DelayReset()
	{
		m_fTimeCountToDefault = s_fLimitDefaultTime;
		m_bReset = false;
	}

	private void _PlayActionOnce()
	{
		m_bFollowActionReady = true;
	}

	private bool _IsNotPlayActionOnce()
	{
		return !m_bFollowActionReady;
	}



	private bool IsFollowReady()
	{
		return m_bFollowReady;
	}

	private void EnableFollowReady()
	{
		m_bFollowReady = true;
	}

	private void DisableFollowReady()
	{
		m_bFollowReady = false;
	}

	private void EnableAuto()
	{
		m_bAuto = true;
	}

	private void DisableAuto()
	{
		m_bAuto = false;
	}
}
