/*
 * Turns pinch input into zoom steps for the create, action and world modes. Each public entry
 * point reads InputManager.Pinch, negates it and scales it: by 4 for the world scenes and by 0.1
 * for create and action. It then checks a limit pair and applies the step through _ZoomInOut. In
 * WORLD, DEMOWORLD and MINIGAME_PLAY, _ZoomInOut moves the first child of CameraParent along its
 * local z; in every other scene it changes ModelingCamera's orthographic size. Limits are tested
 * on both the current state and the state after the step, so a step that would cross a limit is
 * dropped whole rather than clipped.
 */
using UnityEngine;

/// <summary>
/// ズーム制御
/// </summary>
public class CameraZoom : MonoBehaviour
{
    /// <summary>
    /// In CREATE these bound ModelingCamera.orthographicSize as computed by
    /// _DistanceOfCameraAndCoreParts.
    /// </summary>
    public static readonly float s_LimitZoomMin = 2f;
    public static readonly float s_LimitZoomMax = 5f;

    /// <summary>
    /// In the world scenes these bound the distance in world units between the player's mobilmo and
    /// the zoom camera.
    /// </summary>
    public static readonly float s_LimitZoomMinToWorld = 5f;
    public static readonly float s_LimitZoomMaxToWorld = 200f;

    /// <summary>
    /// 作成モードのズームイン・アウト
    /// </summary>
    public void ZoomInOutToCreate()
    {
        // Nothing to zoom on until a model parent exists, and no zoom while the SubCamera view is
        // shown.
        if( SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent == null ) return;

        if( SingletonMonoBehaviour<CameraManager>.Instance.IsSubCamera() == false )
        {
            _ZoomInOutToCreateAndAction();
        }
    }

    /// <summary>
    /// アクションモードのズームイン・アウト
    /// </summary>
    public void ZoomInOutToAction()
    {
        // The action path needs the player's mobilmo object, since the world distance check reads
        // its position.
        if( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj == null ) return;
        _ZoomInOutToCreateAndAction();
    }

	/// <summary>
	/// ワールドモードのズームイン・アウト
	/// </summary>
	public void ZoomInOutToWorld()
	{
		// After negation a positive value means zoom in. For example, Pinch() returning -0.5 gives
		// 0.5, an offset of 2, and the camera child moves 2 units along local z.
		var pinchValue = -SingletonMonoBehaviour<InputManager>.Instance.Pinch();
		if( pinchValue > 0.0f )
		{
            var zoomOffset = pinchValue * 4f;
			if( _IsLimitZoomIn( s_LimitZoomMinToWorld, zoomOffset ) ) return;
            _ZoomInOut( zoomOffset );
		}

		// A separate if rather than else; a value is never both positive and negative, so at most
		// one branch runs, and 0 does nothing.
		if( pinchValue < 0.0f )
		{
            var zoomOffset = pinchValue * 4f;
            if( _IsLimitZoomOut( s_LimitZoomMaxToWorld, zoomOffset ) ) return;
            _ZoomInOut( zoomOffset );
		}
	}

    /// <summary>
    /// アクション、作成ズームイン・ズームアウト
    /// </summary>
    private void _ZoomInOutToCreateAndAction()
    {
		var pinchValue = -SingletonMonoBehaviour<InputManager>.Instance.Pinch();
		if( pinchValue > 0.0f )
		{
            // For example, a pinch of -1 gives an offset of 0.1, so an orthographic size of 3
            // becomes 2.9.
            var zoomOffset = pinchValue * 0.1f;
            if( _IsLimitZoomIn( s_LimitZoomMin, zoomOffset ) ) return;
            _ZoomInOut( zoomOffset );
        }

		if( pinchValue < 0.0f )
        {
            var zoomOffset = pinchValue * 0.1f;
            if( _IsLimitZoomOut( s_LimitZoomMax, zoomOffset ) ) return;
            _ZoomInOut( zoomOffset );
		}
	}

    /// <summary>
    /// A positive offset moves the world camera child forward or shrinks the orthographic size; a
    /// negative offset does the reverse.
    /// </summary>
    private void _ZoomInOut( float offset )
    {
        if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD
            || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD
            || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY )
        {
            // ワールドはきゅーんと近づいていくように。
            SingletonMonoBehaviour<CameraManager>.Instance.CameraParent.GetChild( 0 ).localPosition +=
                new Vector3( 0f, 0f, offset );
        }
        else
        {
            SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.orthographicSize += -offset;
        }
    }

    /// <summary>
    /// Returns the measure the limits are compared against, with value added as a trial step. Any
    /// scene other than the three world scenes and CREATE returns 0.
    /// </summary>
    private float _DistanceOfCameraAndCoreParts( float value )
    {
        float result = 0;

        if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD
            || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD
            || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY )
        {
            // Distance from the mobilmo to the point the camera child would reach after moving
            // value along its forward vector.
            result = Vector3.Distance( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position,
                SingletonMonoBehaviour<CameraManager>.Instance.CameraParent.GetChild( 0 ).position + SingletonMonoBehaviour<CameraManager>.Instance.CameraParent.GetChild( 0 ).forward * value );
        }
        if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.CREATE )
        {
            result = SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.orthographicSize + value;
        }

        return result;
    }

    /// <summary>
    /// Returns true to block a zoom-in step. For example, with the world scale of 4, any pinch
    /// above 2.5 gives an offset above 10 and is rejected outright.
    /// </summary>
    private bool _IsLimitZoomIn( float limit, float offset )
    {
        // テレった時の対策
        if( offset > 10f ) return true;
        // 現在の距離が制限値を超えている
        if( _DistanceOfCameraAndCoreParts( 0f ) < limit ) return true;
        // 1回ズーム後、制限値を超過する。
        if( _DistanceOfCameraAndCoreParts( offset ) < limit ) return true;

        return false;
    }

    /// <summary>
    /// Here offset is negative; the step is blocked if the measure already exceeds the limit or
    /// would exceed it after the trial step.
    /// </summary>
    private bool _IsLimitZoomOut( float limit, float offset )
    {
        if( _DistanceOfCameraAndCoreParts( 0f ) > limit ) return true;
        if( _DistanceOfCameraAndCoreParts( offset ) > limit ) return true;

        return false;
    }
}
