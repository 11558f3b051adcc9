/*
 * Deactivates this object on enable whenever RecordingManager.Instance.NPCMobGet is true.
 */
using UnityEngine;

public class CloneActionParts : MonoBehaviour {

	/**
	 * @brief 本クラスがActiveになったら行なう処理
	 * 
	 * 
	 */
	void OnEnable() {
		// オブジェクトが非表示なら処理を行なわない
		if ( gameObject.activeSelf == false ) return;

		// 現在NPCとモブの再生中でない時
		if ( RecordingManager.Instance.NPCMobGet ) {
			this.gameObject.SetActive ( false );
		}
	}
}
