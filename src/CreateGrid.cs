/*
 * Keeps this grid aligned with the model's rotation and 2 units below it along the model's up
 * axis; a child light is switched off at start.
 */
using UnityEngine;

public class CreateGrid : MonoBehaviour {

	//コアプレハブを格納する
	public GameObject model;

	// Use this for initialization
	void Start () {
		// ライトを消す。
		this.GetComponentInChildren<Light>().enabled = false;
	}

	/**
	 * @brief コアのモデルの追従する。
	 */
	void Update () {
		if ( this.model != null ) {
			this.transform.rotation = this.model.transform.rotation;
			this.transform.position = this.model.transform.position - ( this.model.transform.up.normalized * 2.0f );
		}
	}

}
