/*
 * Drives the action-set screen: it moves to modeling or action-set mode, opens the action list and
 * the size-config panel, and plays the mobilmo's animation. Pressing play disables the play button
 * and fades its group to 25% opacity over 0.5 s, and the tween's completion sets m_bFadeOut.
 * Update then polls _RevertFadeIn every frame. Once ActionManager reports that the animation has
 * stopped, it fades the group back in, resets the part rotations and re-enables the button. Going
 * to the action set first runs a network check and then stops if the network is unreachable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/**
 * @brief アクションセットを操作するクラス
 */
public class ActionSet : MonoBehaviour {

	/* Inspector表示フィールド */
	public Button BackButton;					//!< 「戻る」ボタン
	public Button CompleteButton;				//!< 「造形完了」ボタン
	public Button ActionButton;					//!< 「アクション」ボタン
	public Button PlayButton;					//!< 「再生」ボタン
	public Button ConfigButton;					//!< 「コンフィグ」ボタン（サイズ設定）
	public Button ConfigCompleteButton;			//!< 「コンフィグサイズ決定」ボタン
	public ActionConfigPanel ActionConfigPanel;	//!< アクションコンフィグパネル
	public GameObject ActionTitle;				//!< （UI）「action」タイトル
	public GameObject PoseTitle;				//!< （UI）「pose」タイトル
	public GameObject ActionListPanel;			//!< （UI）アクションリストパネル
	public CanvasGroup PlayButtonGroup;			//!< （UI）「再生」ボタンのグループ
	public ActionButtons ActionButtons;			//!< （UI）アクションボタンセット

	/* local変数宣言 */
	private bool m_bFadeOut;					//!< @brief フェードアウト用 true:フェードアウトさせる false:させない @sa _RevertFadeIn()

	/**
	 * @brief 造形画面へ遷移
	 */
	public void OnMoveToModeling() {

		// ボタンセットの更新
		ActionConfigPanel.OnReset();  
		// 造形画面へ遷移
		ActionManager.Instance.OnBackButton();
	}

	/**
	 * @brief アクションセット画面へ遷移
	 */
	public void OnMoveToActionSet() {

		// ネットのチェック
		APIManager.Instance.CheckNetWork();

		// アクションセット画面へ遷移
		this.OnChangeToMyPage();
	}

	/**
	 * @brief マイページ状態へ移行させる
	 */
	private void OnChangeToMyPage() {
		// CheckNetWork has just refreshed isNotReachable in OnMoveToActionSet, so the screen does
		// not change while offline.
		if (APIManager.Instance.isNotReachable == true) return;

		ActionManager.Instance.IsActionSet();
	}

	/**
	 * @brief アクションボタンを押したときにアクションボタンリストの画面を表示する
	 * 
	 */
	public void OnActionListShow() {
		// アクションボタンを生成する
		ActionButtons.CreateActionItems();

		// アクションのパネルを表示する
		this.ActionListPanel.SetActive ( true );

		// ActionとPoseのタイトルロゴを非表示にする
		this.ActionTitle.SetActive( false );
		// Both titles are hidden so they don't sit under the action list panel.
		this.PoseTitle.SetActive( false );
	}

	/**
	 * @brief アクションを再生するメソッド
	 */
	public void OnActionPlay() {
		// ActionManagerのクラスからアニメーションを再生する
		ActionManager.Instance.OnPlayAnim();

		// 再生ボタンを押せないようにする
		this.PlayButton.enabled = false;

		// 再生中は選択部品なしとしておく
		CreateManager.Instance.m_SelectParts = null;

		// スライダーを非表示に設定する
		SliderMaster.Instance.SliderActive( false );

		// スライダーの値を記憶しておかないパーツ状態のリセット
		SliderMaster.Instance.SliderValueReset();
		// カラーのデータを初期化
		ColorManager.Instance.BrightInit();
		// Selection, sliders and colour selection are cleared so no part is edited while the
		// animation plays.
		ColorManager.Instance.SelectSetInit();

		// 再生中のフェードアウト処理でコールバック命令の追加
		PlayButtonGroup.DOFade( 0.25f, 0.5f )
					   .SetEase( Ease.InCubic )
					   .OnComplete ( () => { this.m_bFadeOut = true; } );
	}

	/**
	 * @brief コンフィグパネルを表示する画面を表示する
	 */
	public void OnConfigPanelShow() {
		// コンフィグパネルを表示する
		ActionConfigPanel.OnShow();
		// カメラもポジション調整のカメラに変える
		CameraManager.Instance.PosisioningPanelCamera( true );
		// 操作部品を消す
		CreateManager.Instance.OnDestroySelectParts();
	}

	/**
	 * @brief コンフィグパネルを隠すメソッド
	 */
	public void OnConfigCompleteHide() {
		// スライダーを非表示にする
		ActionConfigPanel.GetSlider().Hide();
		//　カメラをアクションのカメラに変える
		CameraManager.Instance.PosisioningPanelCamera( false );
	}

	void Start() {
		// No fade is pending at start, so _RevertFadeIn does nothing until a play fade-out
		// completes.
		this.m_bFadeOut = false;
	}

	void Update() {
		// Polled every frame because the end of the animation has no callback here.
		this._RevertFadeIn();
	}

	/**
	 * @brief ボタンを元の状態に戻す
	 */
	private void _RevertFadeIn() {
		// Waits for the fade-out tween to finish, so the fade-in cannot overlap a running fade-out
		// even if the animation ends first.
		if ( this.m_bFadeOut == false ) return;
		// フェードインさせる
		if ( ActionManager.Instance.IsPlayingAnim() == false ) {
			PlayButtonGroup.DOFade( 1.0f, 0.5f ).SetEase( Ease.InCubic );

			// パーツの動作停止
			ActionManager.Instance.ResetPartsAddRotate();

			// 再生ボタンを操作可能にする
			this.PlayButton.enabled = true;
			// Clearing the flag makes the restore run once per play.
			this.m_bFadeOut = false;
		}
	}
}
