using UnityEngine;
using UnityEngine.UI;

/**
 * @brief [Obsolete] 画面遷移を行うボタン
 */
[RequireComponent(typeof(Button))]
public class ButtonOnClickChangeScene : MonoBehaviour {
	/// <summary>
	/// With None selected the scene manager is expected to go back to the previous scene, as the
	/// header says.
	/// </summary>
	[SerializeField]
	[Header ("Select next scene, None to back pre scene")]
	private eSCENETYPE	sceneTypeNext;	//!< @brief 次のシーンタイプ (Inspectorで設定する)
	private Button		button;			//!< @brief ボタン

	/**
	 * @brief オブジェクトのスタート時に処理されるメソッド
	 *
	 * ボタンを押したら画面遷移するように設定する
	 */
	void Awake() {
		// コンポーネントを受け取る
		button = GetComponent<Button>();

		// ボタンが将来的に削除されたことを考慮し、Destroy時に登録解除する関数を作る
		button.onClick.AddListener(() => {
			// シーンを切り替える
			SceneManager.Instance.SceneChange ( this.sceneTypeNext );
		} );
	}

	/*
	 * @brief 破棄された時にオブジェクトのメソッドが処理される
	 */
	void OnDestroy() {
		// エディタで設定したメソッドの登録を解除
		button.onClick.RemoveListener(() => {
			// シーンを切り替える
			SceneManager.Instance.SceneChange ( this.sceneTypeNext );
		} );
	}
}
