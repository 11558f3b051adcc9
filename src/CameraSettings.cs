/*
 * Sets up the shared cameras for a newly entered scene. InitEachScene first has LightManager set
 * the scene's lighting. It then switches on the scene type and writes enable flags, depths,
 * culling masks, clear flags, viewport rects, background colours and transforms on the cameras
 * held by the CameraManager singleton. Each case touches only the properties it lists, so anything
 * a case leaves alone keeps the value the previous scene set, and the result depends on which
 * scene ran before. A scene type without a case, or MINIGAME_Info, changes nothing beyond the
 * lighting.
 */
using UnityEngine;

/// <summary>
/// カメラセッティング
/// </summary>
public class CameraSettings : MonoBehaviour {
	/// <summary>
	/// カメラの設定
	/// </summary>
	public void InitEachScene( eSCENETYPE scene ) {
		//ライトの設定
		SingletonMonoBehaviour<LightManager>.Instance.InitSceneLight( scene );

		// A cullingMask of 0 used in several cases makes a camera draw no objects at all, leaving
		// only its clear. Where a mask is built from LayerMask.NameToLayer, an unknown name
		// returns -1, and because C# masks the shift count to five bits, 1 << -1 becomes 1 << 31
		// rather than failing.
		switch( scene ) {
			case eSCENETYPE.TITLE:
				// MainCamera stays enabled but draws nothing. At depth -5 it renders before
				// StartCamera at depth -4, so StartCamera's image lands on top of MainCamera's
				// clear.
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.enabled = true;

				SingletonMonoBehaviour<CameraManager>.Instance.MiniWorldCamera.enabled = false;
				SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.enabled = false;

				SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.enabled = true;
				SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.depth = -4;

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.cullingMask = 0;	//何も映さない
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.depth = -5;

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localPosition = new Vector3( -2500, 250, -105 );
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localEulerAngles = new Vector3( 0, 90, 0 );
				break;
			// Only MobilityCamera is enabled here. MainCamera's enabled state and depth are
			// whatever the previous scene left; this case sets only its mask, background colour
			// and local pose.
			case eSCENETYPE.REGIS:
				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.cullingMask = 0;	//何も映さない
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.backgroundColor = new Color( 0.12156863f, 0.1254902f, 0.13725491f );

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localPosition = new Vector3( 0, 0, 0 );
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localEulerAngles = new Vector3( 0, 0, 0 );
				break;
			// Same camera setup as TITLE, plus the background colour also used by REGIS and
			// LOADING. MainCamera is reset to its local origin with no rotation instead of the
			// title pose.
			case eSCENETYPE.TUTORIAL:
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.enabled = true;

				SingletonMonoBehaviour<CameraManager>.Instance.MiniWorldCamera.enabled = false;
				SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.enabled = false;

				SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.enabled = true;
				SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.depth = -4;

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.cullingMask = 0;	//何も映さない
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.depth = -5;
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.backgroundColor = new Color( 0.12156863f, 0.1254902f, 0.13725491f );

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localPosition = new Vector3( 0, 0, 0 );
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localEulerAngles = new Vector3( 0, 0, 0 );
				break;
			// Shows the model-building view. MobilityCamera is widened to the full viewport and
			// limited to the Ignore Raycast, UI, Parts and LoadingObj layers. ModelingCamera then
			// takes over from MainCamera.
			case eSCENETYPE.CREATE:
				SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.enabled = false;
				SingletonMonoBehaviour<CameraManager>.Instance.MiniWorldCamera.enabled = false;

				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.rect = new Rect( 0, 0, 1, 1 );
				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.cullingMask = ( 1 << LayerMask.NameToLayer( "Ignore Raycast" ) ) | ( 1 << LayerMask.NameToLayer( "UI" ) ) | ( 1 << LayerMask.NameToLayer( "Parts" ) ) | ( 1 << LayerMask.NameToLayer( "LoadingObj" ) );

				// Called with false here; the WORLD cases call it with true only after placing
				// MobilmoCenter and the camera child.
				SingletonMonoBehaviour<CameraManager>.Instance.CameraJointing( false );

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.enabled = false;
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.enabled = true;
				// At depth -1 ModelingCamera renders after any camera with a lower depth.
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.depth = -1;
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.backgroundColor = new Color( 0.8156863f, 0.8156863f, 0.8156863f );
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.transform.localPosition = new Vector3( 0.0f, -0.5f, -18.0f );
				// For an orthographic camera this is half the visible height in world units, so 3
				// shows 6 units. CameraZoom changes this same value when pinching in CREATE.
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.orthographicSize = 3f;
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.transform.localEulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCameraCenter.transform.localEulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );

				// A viewport x of -1 with width 1 puts the SubCamera's whole view left of the
				// screen, so it is out of sight. SubCameraHandler later tweens this x to -0.4 to
				// slide the view in, and back to -1 to hide it.
				SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.rect = new Rect( -1f, 0f, 1f, 1f );
				SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.transform.localPosition = new Vector3( 0.63f, 0.0f, -7.0f );
				// With Depth clearing, SubCamera keeps the colour already drawn by lower-depth
				// cameras and draws over it.
				SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.clearFlags = CameraClearFlags.Depth;

				SingletonMonoBehaviour<CameraManager>.Instance.MobilmoCenter.localEulerAngles = new Vector3( 90f, 0f, 0f );

				// Moves MobilityArea to x -300; MYPAGE sets the same object's x back to 0.
				SingletonMonoBehaviour<CameraManager>.Instance.CameraAreaMonitor.AreaObjs.MobilityArea.transform.SetPosX( -300f );
				break;
			// Starts like CREATE. Unlike CREATE, it limits ModelingCamera to the Parts and
			// Modeling layers and uses SolidColor clearing on both ModelingCamera and SubCamera.
			// It leaves orthographicSize, ModelingCameraCenter and MobilityArea as they were.
			case eSCENETYPE.ACTION:
			case eSCENETYPE.NAME_NEW:
				SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.enabled = false;
				SingletonMonoBehaviour<CameraManager>.Instance.MiniWorldCamera.enabled = false;

				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.rect = new Rect( 0, 0, 1, 1 );
				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.cullingMask = ( 1 << LayerMask.NameToLayer( "Ignore Raycast" ) ) | ( 1 << LayerMask.NameToLayer( "UI" ) ) | ( 1 << LayerMask.NameToLayer( "Parts" ) ) | ( 1 << LayerMask.NameToLayer( "LoadingObj" ) );

				SingletonMonoBehaviour<CameraManager>.Instance.CameraJointing( false );

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.enabled = false;
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.enabled = true;
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.depth = -1;
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.backgroundColor = new Color( 0.8156863f, 0.8156863f, 0.8156863f );

				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.cullingMask = ( 1 << LayerMask.NameToLayer( "Parts" ) ) | ( 1 << LayerMask.NameToLayer( "Modeling" ) );
				// z is -7 here against -18 in CREATE, and x is 0 before SubCameraHandler may tween
				// it.
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.transform.localPosition = new Vector3( 0.0f, 0.0f, -7.0f );
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.transform.localEulerAngles = Vector3.zero;
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.clearFlags = CameraClearFlags.SolidColor;

				SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.rect = new Rect( -1f, 0f, 1f, 1f );
				SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.clearFlags = CameraClearFlags.SolidColor;

				SingletonMonoBehaviour<CameraManager>.Instance.MobilmoCenter.localEulerAngles = new Vector3( 90f, 0f, 0f );
				break;
			case eSCENETYPE.ACTIONPARTSSET:
				SingletonMonoBehaviour<CameraManager>.Instance.CameraJointing( false );
				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;
				break;
			// MainCamera and MiniWorldCamera render, and WorldMapCamera is switched off.
			case eSCENETYPE.WORLD:
			case eSCENETYPE.MINIGAME_PLAY:
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.enabled = true;

				SingletonMonoBehaviour<CameraManager>.Instance.MiniWorldCamera.enabled = true;
				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.enabled = false;
				SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.enabled = false;

				// Clearing the tag stops WorldMapCamera from being found through Camera.main;
				// WORLDMAP gives the MainCamera tag back to it.
				SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.tag = "Untagged";

				// Outside a tutorial, MobilityCamera keeps whatever enabled state the previous
				// scene left.
				if( SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial )
				{
					SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;
				}
				SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.enabled = false;

				// MobilmoCenter is moved to the player's saved position before the cameras are
				// joined.
				SingletonMonoBehaviour<CameraManager>.Instance.MobilmoCenter.position = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_vSavePos;
				// CameraZoom zooms the world view by moving this child along its local z, so
				// resetting it to zero drops any zoom left from an earlier visit.
				SingletonMonoBehaviour<CameraManager>.Instance.CameraParent.GetChild( 0 ).localPosition = Vector3.zero;
				SingletonMonoBehaviour<CameraManager>.Instance.CameraJointing( true );

				// Far clip is 1500 here, against 500 in DEMOWORLD and 10 in WORLDMAP and MYPAGE.
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.farClipPlane = 1500;
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.cullingMask = 180785;
				break;
			// MainCamera renders only the Default, Parts and Planet layers, out to 500 units.
			case eSCENETYPE.DEMOWORLD:
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.enabled = true;
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.farClipPlane = 500;
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.cullingMask = ( 1 << LayerMask.NameToLayer( "Default" ) ) | ( 1 << LayerMask.NameToLayer( "Parts" ) ) | ( 1 << LayerMask.NameToLayer( "Planet" ) );

				SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.enabled = false;

				// MobilityCamera is first disabled and then turned back on only in a tutorial, so
				// outside one it always ends disabled.
				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = false;

				if( SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial )
				{
					SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;
				}

				SingletonMonoBehaviour<CameraManager>.Instance.MiniWorldCamera.enabled = false;
				SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.enabled = false;

				// Resets the zoom child to its origin, as in WORLD.
				SingletonMonoBehaviour<CameraManager>.Instance.CameraParent.GetChild( 0 ).localPosition = Vector3.zero;

				// Both calls run in turn, false first and then true, each time this scene is set
				// up.
				SingletonMonoBehaviour<CameraManager>.Instance.CameraJointing( false );
				SingletonMonoBehaviour<CameraManager>.Instance.CameraJointing( true );
				break;
			case eSCENETYPE.MINIGAME_Info://プレイ中のミニゲーム情報表示
				break;
			// WorldMapCamera takes the MainCamera tag, so it becomes the camera that Camera.main
			// returns. MainCamera stays in whatever enabled state it had, but with mask 0 and a
			// far clip of 10 it draws nothing but its clear.
			case eSCENETYPE.WORLDMAP:
				SingletonMonoBehaviour<CameraManager>.Instance.MiniWorldCamera.enabled = false;
				SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.enabled = true;
				SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.tag = "MainCamera";

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.farClipPlane = 10;
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.cullingMask = 0;	//何も映さない

				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;

				SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.enabled = false;
				// The depth is set even though the camera is disabled, so it takes effect whenever
				// a later scene enables StartCamera without setting its depth.
				SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.depth = -1;
				break;

			// Only turns on blur and the mobility camera; every other camera keeps its previous
			// settings.
			case eSCENETYPE.RECMOBILITY:
				SingletonMonoBehaviour<CameraManager>.Instance.SetBlur( true );
				SingletonMonoBehaviour<CameraManager>.Instance.CreateMobilityCamera( true );
				break;
			case eSCENETYPE.MOBILITY_DNA:
				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.GetComponent<Camera>().enabled = true;
				break;

            // With Skybox clearing and mask 0, MainCamera shows its skybox and no objects. Its
            // pose is set further down.
            case eSCENETYPE.MYPAGE:
                SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.enabled = true;

                SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.clearFlags = CameraClearFlags.Skybox;
                SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.cullingMask = 0;   //何も映さない
                SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.farClipPlane = 10;

                SingletonMonoBehaviour<CameraManager>.Instance.SetBlur( false );

                SingletonMonoBehaviour<CameraManager>.Instance.StartCamera.enabled = false;

                SingletonMonoBehaviour<CameraManager>.Instance.MiniWorldCamera.enabled = false;

                SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;

                // Same layer set as CREATE, plus MiniPlanet.
                SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.cullingMask
                    = ( 1 << LayerMask.NameToLayer( "Ignore Raycast" ) )
                    | ( 1 << LayerMask.NameToLayer( "UI" ) )
                    | ( 1 << LayerMask.NameToLayer( "Parts" ) )
                    | ( 1 << LayerMask.NameToLayer( "LoadingObj" ) )
                    | ( 1 << LayerMask.NameToLayer( "MiniPlanet" ) );

                SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.enabled = false;

                SingletonMonoBehaviour<CameraManager>.Instance.CameraJointing( false );

                // The localPosition write that follows runs after this one, so MobilmoCenter ends
                // at its parent's origin.
                SingletonMonoBehaviour<CameraManager>.Instance.MobilmoCenter.position = SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.transform.parent.position;
                SingletonMonoBehaviour<CameraManager>.Instance.MobilmoCenter.localPosition = Vector3.zero;
                SingletonMonoBehaviour<CameraManager>.Instance.MobilmoCenter.localEulerAngles = Vector3.zero;

                SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localPosition = new Vector3( -107.5f, 11f, -12.25f );
                SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localEulerAngles = new Vector3( 45f, 25f, 0f );

                // Undoes the x -300 offset that CREATE applies to MobilityArea.
                SingletonMonoBehaviour<CameraManager>.Instance.CameraAreaMonitor.AreaObjs.MobilityArea.transform.SetPosX( 0f );

                break;

			// Only the far clip changes; every other camera setting is kept from the scene before.
			case eSCENETYPE.ACTIONPARTSPANEL:
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.farClipPlane = 50;
				break;

			// MobilityCamera draws only the LoadingObj layer, while MainCamera draws no objects
			// and keeps the shared dark background colour.
			case eSCENETYPE.LOADING:
				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;
				SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.cullingMask = 1 << LayerMask.NameToLayer( "LoadingObj" );
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.cullingMask = 0;
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.backgroundColor = new Color( 0.12156863f, 0.1254902f, 0.13725491f );

				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localPosition = new Vector3( 0, 0, 0 );
				SingletonMonoBehaviour<CameraManager>.Instance.MainCamera.transform.localEulerAngles = new Vector3( 0, 0, 0 );
				break;
		}
	}
}
