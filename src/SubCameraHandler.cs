/*
 * Slides the small SubCamera view in and out and shifts ModelingCamera sideways to make room for
 * it. Each move is a DOTween tween on a local copy of the current value, and the tween writes that
 * value back to the camera on every update. UpdateDispOrHide reads CameraManager.IsSubCamera and
 * CreateManager's create type to choose between Disp and Hide, and to show or hide the panel
 * controls held by PartsPanelSliders. Reset clears the sliders and returns the cameras to the
 * hidden state, with SubCamera, MobilityCamera and FrontSubCamera turned off.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 右肩上にある部品モデル確認用カメラの制御
/// </summary>
public class SubCameraHandler : MonoBehaviour
{
    /// <summary>
    /// Receives every panel show and hide call made in this class, so it must be assigned before
    /// any of them run.
    /// </summary>
    public PartsPanelSliders PartsPanelSliders;

	/// <summary>
	/// Tween duration in seconds passed to DOTween. At 0.375 a slide takes 0.375 s with OutCubic
	/// easing.
	/// </summary>
	public float Speed = 0.375f;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Reset()
	{
		// The sliders are reset before the cameras are returned to their hidden state.
		_Reset();

		_Init();
	}

	/// <summary>
	/// 右上にある小さなウィンドウ表示or非表示
	/// </summary>
	public void UpdateDispOrHide()
	{
		// パーツからすぐ見られるモードになっている
		if( SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MODULE )
		{
			// 1<<2 selects only layer index 2 and replaces any mask set earlier.
			SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.cullingMask = 1<<2; // Ignore Raycast
		}

		// 表示状態
		if( SingletonMonoBehaviour<CameraManager>.Instance.IsSubCamera() == true )
		{
			Disp( 0f, 0f, Speed );

			// The sliders are shown only while CreObj is null. Inside this branch the argument
			// passed is always true.
			bool isCreating = ( SingletonMonoBehaviour<CreateManager>.Instance.CreObj != null );
			if( !isCreating )
			{
				ShowSliders( !isCreating );
			}
		}
		else
		{
			Hide( 0f, 0f, Speed );

			ShowSliders( false );
		}
	}

	private void _Init()
	{
		// Puts the flag, SubCamera and MobilityCamera back to off before the rect is reset.
		SingletonMonoBehaviour<CameraManager>.Instance.m_bSubCamera = false;
		SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.enabled = false;
		SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = false;

		// 右上のウィンドウのサイズと位置
		SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.rect = new Rect( 0f, 0f, 1f, 1f );

        SingletonMonoBehaviour<CameraManager>.Instance.FrontSubCamera.enabled = false;
	}

	/// <summary>
	/// 右上小ウィンドウ表示
	/// </summary>
	public void Disp(float distRectXSubCamera, float distPosXMainCamera, float speed )
	{
		// Fixed targets: SubCamera's viewport x eases toward -0.4 from wherever it is now,
		// starting at -1 when hidden, and ModelingCamera's local x eases toward -2.5.
		var distRectX = -0.4f;
        var distPosX = -2.5f;

		DispSubCamera( distRectX, speed );
		DispMainCamera( distPosX, speed );

		// 旋回用カメラは無条件でアタリ判定
		SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;
	}

	/// <summary>
	/// The tween starts from the current rect x, so a call made mid-slide continues from the
	/// position already reached.
	/// </summary>
	public void DispSubCamera( float distX, float speed )
	{
		var distanceX = SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.rect.x;
		DOTween.To( () => distanceX, (v) => distanceX = v, distX, speed ).SetEase( Ease.OutCubic )
			.OnUpdate( () => ChangeRectSubCamera( distanceX ) );
	}

	public void DispMainCamera( float distX, float speed )
	{
		var distanceX = SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.transform.localPosition.x;
		DOTween.To( () => distanceX, ( v ) => distanceX = v, distX, speed ).SetEase( Ease.OutCubic )
			.OnUpdate( () => ChangeLocalPosMainCamera( distanceX ) );
	}


	/// <summary>
	/// 右上小ウィンドウ消去
	/// </summary>
	public void Hide(float distRectXSubCamera, float distPosXMainCamera, float speed )
    {
		// Hide targets are a viewport x of -1, fully off screen, and a ModelingCamera local x of
		// 0.
		HideSubCamera( 0f, speed);
		HideMainCamera( 0f, speed );

		// パーツモード
		if( SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO ) return;
		// In MOBILMO mode this line is not reached, so MobilityCamera stays enabled after hiding.
		SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = false;
	}

	public void HideSubCamera( float distX, float speed )
	{
		var distanceX = SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.rect.x;
		DOTween.To( () => distanceX, ( v ) => distanceX = v, -1f, speed ).SetEase( Ease.OutCubic )
			.OnUpdate( () => ChangeRectSubCamera( distanceX ) );
	}

	public void HideMainCamera( float distX, float speed )
	{
		var distanceX = SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.transform.localPosition.x;
		DOTween.To( () => distanceX, ( v ) => distanceX = v, 0, speed ).SetEase( Ease.OutCubic )
			.OnUpdate( () => ChangeLocalPosMainCamera( distanceX ) );
	}

	/// <summary>
	/// Replaces only x, so the y and z values set by CameraSettings are kept.
	/// </summary>
	public void ChangeLocalPosMainCamera( float value )
	{
		var pos = SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.transform.localPosition;
		pos.x = value;
		SingletonMonoBehaviour<CameraManager>.Instance.ModelingCamera.transform.localPosition = pos;
	}

	/// <summary>
	/// Only x moves; y stays 0 and width and height stay 1, which slides the view without resizing
	/// it.
	/// </summary>
	private void ChangeRectSubCamera( float value )
	{
		SingletonMonoBehaviour<CameraManager>.Instance.SubCamera.rect = new Rect( value, 0, 1f, 1f );
	}

    public void SwitchPartsPanel(bool enable)
    {
        PartsPanelSliders.SwitchPartsPanel( enable );
    }

    public void ShowPartsViewPanel( bool isShow )
    {
        PartsPanelSliders.ShowPartsViewPanel( isShow );
    }

	/// <summary>
	/// 右に隠したパーツボタンを表示
	/// </summary>
	/// <param name="isShow"></param>
	public void ShowSliders(bool isShow)
	{
		// MOBILMO mode drives slider set 0, and every other create type drives set 1. In both, the
		// back-core-select button follows IsSubCamera instead of isShow.
		if ( SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO )
		{
			PartsPanelSliders.ShowPartsConfig( 0, isShow );
			PartsPanelSliders.ShowPartsPanel( 0, isShow );
            PartsPanelSliders.ShowBackCoreSelectButton( 0, !SingletonMonoBehaviour<CameraManager>.Instance.IsSubCamera() );
			PartsPanelSliders.ShowBackButton( 0, isShow );
		}
		else
		{
			PartsPanelSliders.ShowPartsConfig( 1, isShow );
			PartsPanelSliders.ShowPartsPanel( 1, isShow );
			PartsPanelSliders.ShowBackCoreSelectButton( 1, !SingletonMonoBehaviour<CameraManager>.Instance.IsSubCamera() );
			PartsPanelSliders.ShowBackButton( 1, isShow );
		}
	}

	private void _Reset()
	{
		// Delegates entirely to PartsPanelSliders.Reset.
		PartsPanelSliders.Reset();
	}

}
