/*
 * Starts a new mobilmo or module build. Both paths clear editing state, the parts number and the
 * core colour id. They then deactivate the parent object, switch CreateManager's create type and
 * notify MyPageManager. The module path also clears the pending child-parts list and logs an
 * analytics tap.
 */
using UnityEngine;

/**
 * @brief モジュールを製造するか、ロボットを製造するかを選択するクラス
 */
public class CreateModeSelect : MonoBehaviour {

	/**
	 * @brief モビリモ造形画面へ遷移
	 */
	public void OnMoveToMobilmo() {

		// モビリモ造形に遷移していることを保持する
		CreateManager.Instance.isEditing = false;

		// モビリモ造形に遷移しているので初期化
		CreateManager.Instance.m_sPartsNo = 0;
		ApiMobilityManager.Instance.corePartsColorId = 0;

		// このgomeobjectを消す
		this._CloseThisScene();

		// この画面を閉じて造形画面へ遷移
		CreateManager.Instance.ChangeCreateType ( eCreateType.MOBILMO.TypeNo() );

		// マイページから造形画面を生成する場合は専用のメソッドを通す
		MyPageManager.Instance.OnCreateMobilimo();
	}

	/**
	 * @brief モジュール造形画面へ遷移
	 */
	public void OnMoveToModule() {

		// モビリモ造形に遷移していることを保持する
		CreateManager.Instance.isEditing = false;

		// モビリモ造形に遷移しているので初期化
		CreateManager.Instance.m_sPartsNo = 0;
		ApiMobilityManager.Instance.corePartsColorId = 0;

		// このgomeobjectを消す
		this._CloseThisScene();

		// モジュールの子オブジェクト作成用リストを初期化する
		ApiModuleManager.Instance.newModuleChildPartsDic.Clear();
		// この画面を閉じて造形画面へ遷移
		CreateManager.Instance.ChangeCreateType ( eCreateType.MODULE.TypeNo() );

		// マイページから造形画面を生成する場合は専用のメソッドを通す
		MyPageManager.Instance.OnCreateModule();

		// アナリティクス：モジュール造形ボタンを押した
		AnalyticsManager.Instance.TapEventAnalyticsLog( ConstantManager.CreateModuleEvent );
	}

	/**
	 * @brief マイページへ戻る
	 */
	public void OnBackToMyPage() {
		// このgomeobjectを消す
		this._CloseThisScene();

		// マイページへ遷移
		SceneManager.Instance.SceneChange ( eSCENETYPE.MYPAGE );
	}

	/** 
	 * @brief 本オブジェクトを消滅させるメソッド
	 */
	private void _CloseThisScene() {
		// The parent is deactivated, which hides this object along with its siblings.
		this.transform.parent.gameObject.SetActive( false );
	}
}
