using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Index 0 of each array is for MOBILMO creation and index 1 is for the other create type.
/// </summary>
public class PartsPanelSliders : UnityEngine.MonoBehaviour
{
	//!< 概要文を表示する用パネル
	public SlideInOut[] PartsConfigs;
	//!< パーツ一覧表示するパネル
	public SlideInOut[] PartsPanel;
	//!< パーツ一覧を表示するに連動して、縮小するパネル
	public SlideInOut ActionPartsPanel;
	//!< パーツ一覧を表示して時に消すボタン類
	public GameObject[] PartsBarButton;
	//!< コンフィグを表示する時に消すボタン類
	public GameObject[] ConfigButton;
	//!< 設定表示用パネル
	public SlideInOut[] ConfigPanel;
	//!< 前のモードに戻るボタン
	public GameObject[] BackCoreSelectButton;
	//!< ひとつ前に戻るボタン
	public GameObject[] BackButton;
	//!< 完了ボタン
	public GameObject[] CompleteButton;
	//!< パーツのサイズ調整用パネル
	public SlideInOut PartsViewPanel;
	
	public bool IsSubWindow = false;

	/// <summary>
	/// The reset panel and side buttons are retweened every frame to match IsSubWindow.
	/// </summary>
	void Update()
	{
		_VisibleResetPanelAndButtons();
	}

	/// <summary>
	/// Puts the layout for the current create type back to its initial state. Panels start at x
	/// ±75, and ActionPartsPanel is only used for MOBILMO.
	/// </summary>
	public void Reset()
	{
		if( SingletonMonoBehaviour< CreateManager >.Instance.m_eCreateType == eCreateType.MOBILMO )
		{
			PartsPanel[0].GetComponent<RectTransform>().anchoredPosition = new UnityEngine.Vector2(-75f, 0f);
			ConfigPanel[0].GetComponent<RectTransform>().anchoredPosition = new UnityEngine.Vector2(75f, 0f);
			
			ShowBarButton( 0, true );
			ShowPartsConfig( 0, false );
			ShowPartsPanel( 0, false );
			ShowConfigButton( 0, true );
			ShowConfigPanel( 0, false );
			ShowBackCoreSelectButton( 0, true );
			ShowBackButton( 0, false );
			
			PartsPanel[0].gameObject.SetActive(true);
			ActionPartsPanel.gameObject.SetActive(true);
		}
		else
		{
			PartsPanel[1].GetComponent<RectTransform>().anchoredPosition = new UnityEngine.Vector2(-75f, 0f);
			ConfigPanel[1].GetComponent<RectTransform>().anchoredPosition = new UnityEngine.Vector2(75f, 0f);
			
			ShowBarButton( 1, true );
			ShowPartsConfig( 1, false );
			ShowPartsPanel( 1, false );
			ShowConfigButton( 1, true );
			ShowConfigPanel( 1, false );
			ShowBackCoreSelectButton( 1, true );
			ShowBackButton( 1, false );
			
			PartsPanel[1].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the parts view panel.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowPartsViewPanel( bool isShow )
	{
		if (isShow)
		{
			_SwitchPartsViewScaleButtons( true );
			PartsViewPanel.Show();
		}
		else
		{
			_SwitchPartsViewScaleButtons( false );
			PartsViewPanel.Hide();
		}
	}

	/// <summary>
	/// The scale buttons are blocked by disabling their EventTrigger, not the Button.
	/// </summary>
	void _SwitchPartsViewScaleButtons(bool enable)
	{
		if(SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO)
		{
			foreach (var item in SingletonMonoBehaviour<CreateManager>.Instance.MobilmoConect.PartsViewPanel.ScaleButtons)
			{
				item.GetComponent<UnityEngine.EventSystems.EventTrigger>().enabled = enable;
			}
		}
		else
		{
			foreach (var item in SingletonMonoBehaviour<CreateManager>.Instance.ModuleConect.PartsViewPanel.ScaleButtons)
			{
				item.GetComponent<UnityEngine.EventSystems.EventTrigger>().enabled = enable;
			}
		}
	}

	/// <summary>
	/// 設定パネルから設定ボタンを表示する
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void OnCofigPanelFromShowControlPartsBarButon( bool isShow )
	{
		if (SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO)
		{
			PartsBarButton[0].SetActive( isShow );
		}
		else
		{
			PartsBarButton[1].SetActive( isShow );
		}
	}
	
	/// <summary>
	/// Shows the parts config.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowPartsConfig( int index, bool isShow )
	{
	}
	
	/// <summary>
	/// Shows the parts panel.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowPartsPanel( int index, bool isShow )
	{
		// IsSubWindow becomes true as the show tween starts but only becomes false when the hide
		// tween ends. Because of that, the buttons stay hidden while the panel slides out.
		if (isShow)
		{
			// Scale buttons are switched off while the parts list is open.
			_SwitchPartsViewScaleButtons( false );
			DG.Tweening.Tweener tw = PartsPanel[index].Show();
			tw.OnStart(() => IsSubWindow = true);
			if(SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO) ActionPartsPanel.Show();
		}
		else
		{
			DG.Tweening.Tweener tw = PartsPanel[index].Hide();
			tw.OnComplete(() => IsSubWindow = false);
			if(SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO) ActionPartsPanel.Hide();
		}
	}

	/// <summary>
	/// パーツ選択、設定パネルから戻る連結ボタン
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SwitchPartsPanel( bool enable )
	{
		// The back button and the panel objects are switched on or off together.
		if (SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO)
		{
			ShowBackButton( 0, enable );
			PartsPanel[0].gameObject.SetActive(enable);
			ActionPartsPanel.gameObject.SetActive(enable);
		}
		else
		{
			ShowBackButton( 1, enable );
			PartsPanel[1].gameObject.SetActive(enable);
		}
	}

	/// <summary>
	/// Shows the bar button.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowBarButton( int index, bool isShow )
	{
		// The left-side buttons slide to x -125 to hide and back to 0 to show, over 0.5s with
		// OutExpo.
		float offsetX = -125f;
		float dTime = 0.5f;
		
		if (isShow)
		{
			PartsBarButton[index].GetComponent<RectTransform>().DOAnchorPosX( 0f, dTime ).SetEase(Ease.OutExpo);
			BackCoreSelectButton[index].GetComponent<RectTransform>().DOAnchorPosX( 0f, dTime ).SetEase(Ease.OutExpo);
		}
		else
		{
			PartsBarButton[index].GetComponent<RectTransform>().DOAnchorPosX( offsetX, dTime ).SetEase(Ease.OutExpo);
			BackCoreSelectButton[index].GetComponent<RectTransform>().DOAnchorPosX( offsetX, dTime ).SetEase(Ease.OutExpo);
		}
	}
	
	/// <summary>
	/// Shows the config button.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowConfigButton( int index, bool isShow )
	{
		// The right-side buttons slide to x +125, which is the mirror image of the bar buttons.
		float offsetX = 125f;
		float dTime = 0.5f;
		
		if (isShow)
		{
			ConfigButton[index].GetComponent<RectTransform>().DOAnchorPosX( 0f, dTime ).SetEase(Ease.OutExpo);
			CompleteButton[index].GetComponent<RectTransform>().DOAnchorPosX( 0f, dTime ).SetEase(Ease.OutExpo);
		}
		else
		{
			ConfigButton[index].GetComponent<RectTransform>().DOAnchorPosX( offsetX, dTime ).SetEase(Ease.OutExpo);
			CompleteButton[index].GetComponent<RectTransform>().DOAnchorPosX( offsetX, dTime ).SetEase(Ease.OutExpo);
		}
	}

	/// <summary>
	/// Shows the config panel.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowConfigPanel( int index, bool isShow )
	{
		if (isShow)
		{
			ConfigPanel[index].Show();
		}
		else
		{
			ConfigPanel[index].Hide();
		}
	}

	/// <summary>
	/// Shows the back core select button.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowBackCoreSelectButton( int index, bool isShow )
	{
		BackCoreSelectButton[index].SetActive( isShow );
	}

	/// <summary>
	/// Shows the back button.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowBackButton( int index, bool isShow )
	{
		BackButton[index].SetActive( isShow );
	}
	
	/// <summary>
	/// パーツサイズ用ボタンの表示・非表示・初期化ボタンの表示・非表示。
	/// </summary>
	void _VisibleResetPanelAndButtons()
	{
		int number = default(int);
		if(SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType == eCreateType.MOBILMO)
		{
			number = 0;

			// カメラ初期化ボタンの表示
			SingletonMonoBehaviour<CreateManager>.Instance.MobilmoConect.ShowResetPanel( !IsSubWindow);
		}
		else
		{
			number = 1;
			
			// カメラ初期化ボタンの表示
			SingletonMonoBehaviour<CreateManager>.Instance.ModuleConect.ShowResetPanel( !IsSubWindow);
		}
		//パーツ切替、設定切替ボタンの表示
		ShowBarButton( number, !IsSubWindow );
		ShowConfigButton( number, !IsSubWindow );
	}
}
