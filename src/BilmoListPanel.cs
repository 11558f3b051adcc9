/*
 * Shows a fresh copy of the current mobility under this panel while it is enabled, and destroys
 * that copy when the panel is disabled.
 */
using UnityEngine;

public class BilmoListPanel : MonoBehaviour {

	/* local変数宣言 */
	GameObject	_mobilityObject;

	/**
	 * @brief マイページ画面へ遷移する
	 */
	public void OnCloseToMyPageReturn() {
		// マイページへ遷移
		SceneManager.Instance.SceneChange( SceneManager.Instance.PreviousTo() );
	}


	/**
	 * @brief 本パネルが有効になる際に処理されるメソッド
	 */
	private void OnEnable() {
		// 製造したmobilimoを３D空間にインスタンス作成
		_mobilityObject = Instantiate( MyPageManager.Instance.CurrentMobility );

		// 場所の調整
		_mobilityObject.transform.localPosition = new Vector3( 0, 0, 0 );
		_mobilityObject.transform.SetParent( transform );
		// The final local offset is applied after parenting, so the earlier zeroing does not
		// decide the position.
		_mobilityObject.transform.localPosition = new Vector3( 20, -20, -450 );

	}

	/**
	 * @brief 本パネルが有効でなくなった際に処理されるメソッド
	 */
	private void OnDisable(){
		// 製造したmobilimoをデストロイ
		Destroy( _mobilityObject );
	}
}
