/*
 * Builds a demo world from the mobilmo under construction. On enable it clones CreateManager's
 * model and makes it the player mobilmo, then replaces any previous demo field. It positions the
 * model above the field and applies the shared physic material to every part. Its modules are
 * registered by animation id, and the source model's A, B, X and Y action maps are rebuilt to
 * point at the clone's modules. DemoEnd destroys the player object and the field, and removes
 * leftover "Clone"/"Module" children of the planet.
 */
using UnityEngine;

public class DemoWorld : MonoBehaviour {
	private GameObject m_DemoField;
	public GameObject FieldPrefab;

	// Demoシーンのスタート時にDemo実行
	private void OnEnable () {
		this.DemoStart();
	}

	public void DemoStart(){

		//作った体を生成
		GameObject model = Instantiate (CreateManager.Instance.m_ModelParent);
		//子供の全てのレンダラーを受け取り描画　これやらないといけない
		foreach (Renderer renderer in model.GetComponentsInChildren<Renderer> () ) {
			// Every renderer in the clone is enabled explicitly.
			renderer.enabled = true;
		}
		PlayerMobilmoManager.Instance.SetPlayerMobilmo (model);

		//全てのJointのアクティブ化を解除
		PlayerMobilmoManager.Instance.playerMobilmo.ActiveJoint (false);


		//ステージを破壊してから生成（シーンの切り替わるタイミング良くわからなかった）
		if (m_DemoField != null) {
			// A field left over from an earlier run is destroyed so only one exists.
			Destroy (m_DemoField);
		}
		//Bodyを一番原点においてから、ステージを生成
		m_DemoField = Instantiate (FieldPrefab);
		m_DemoField.transform.position = new Vector3 (0f, 0f, 0f);
		// The field sits at the origin and the model starts 10 units above it.
		model.transform.position = new Vector3 (0f, 10f, 0f);

		//カメラ中心placeを生成した作ったモデルに付ける
		CameraManager.Instance.MobilmoCenter.position = model.transform.position;
		//カメラの初期位置作成
		CameraManager.Instance.InitSceneCamera (eSCENETYPE.DEMOWORLD);


		//パーツごとに物理マテリアル設定
		foreach (Parts part in model.GetComponentsInChildren<Parts>()) {
			part.GetComponent<Collider> ().material = CreateManager.Instance.MobilityPhysicMaterial; 
			//ジョイントの名前付ける
			if (part.transform.parent.FindChild ("Center") != null) {
				// Where a part's parent has a "Center" child, the first child of "Center/Leap" is
				// renamed "Roll".
				part.transform.parent.FindChild ("Center/Leap").GetChild (0).name = "Roll";
			}
		}

		//ワールド用のModelにチェンジlist用の配列もセットする
		PlayerMobilmoManager.Instance.playerMobilmo.ChangeWorldMobilmo ();


		//モジュールを子供から探す
		Module[] modules = model.GetComponentsInChildren< Module >();
		foreach (Module module in modules) {
			// m_moduleAnimId must be a numeric string, because int.Parse throws on anything else.
			PlayerMobilmoManager.Instance.playerMobilmo.moduleList.Add (int.Parse(module.m_moduleAnimId), module);
			module.SetDefaultAnim();
		}
		// Each key in the source model's action maps is looked up in moduleList, so it must match
		// a module id registered in the loop above.
		foreach (int key in CreateManager.Instance.m_ModelParent.GetComponent<Mobilmo>().ActionA.Keys) {
			PlayerMobilmoManager.Instance.playerMobilmo.ActionA.Add (
				key,
				PlayerMobilmoManager.Instance.playerMobilmo.moduleList [key]
			);
		}
		//セットした物を、プレイヤーのモバに渡す
		foreach (int key in CreateManager.Instance.m_ModelParent.GetComponent<Mobilmo>().ActionB.Keys) {
			PlayerMobilmoManager.Instance.playerMobilmo.ActionB.Add (
				key,
				PlayerMobilmoManager.Instance.playerMobilmo.moduleList [key]
			);
		}
		foreach (int key in CreateManager.Instance.m_ModelParent.GetComponent<Mobilmo>().ActionX.Keys) {
			PlayerMobilmoManager.Instance.playerMobilmo.ActionX.Add (
				key,
				PlayerMobilmoManager.Instance.playerMobilmo.moduleList [key]
			);
		}
		foreach (int key in CreateManager.Instance.m_ModelParent.GetComponent<Mobilmo>().ActionY.Keys) {
			PlayerMobilmoManager.Instance.playerMobilmo.ActionY.Add (
				key,
				PlayerMobilmoManager.Instance.playerMobilmo.moduleList [key]
			);
		}
	}

	//SceneChangeのEndRocessが呼ばれるタイミングで呼ぶ
	public void DemoEnd(){
		Destroy (PlayerMobilmoManager.Instance.m_MobilmoObj);
		Destroy (m_DemoField);
		//PlayerMobilmoManagerの中身を初期化
		PlayerMobilmoManager.Instance.Init ();

		//作ったステージ内に存在するツールを削除
		foreach (Transform child in WorldManager.Instance.m_Planet){
			// Removes only planet children whose names contain "Clone" or "Module".
			if ( child.name.Contains( "Clone" ) || child.name.Contains( "Module" ) )
				Destroy( child.gameObject );
		}
	}
}
