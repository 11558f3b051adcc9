/*
 * Wraps a pose slot's UI pieces as bool properties. Most toggle a component's enabled flag.
 * DeleteButton activates or deactivates the whole delete GameObject instead, so its children
 * follow it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pose : MonoBehaviour {

	//画像と枠
	public Button Button;
	public Image Frame;
	public RawImage Image;
	// 削除ボタン
	public GameObject Delete;
	// ボタンと＋アイコン
	public Button Plus;
	public Image PlusImage;

	public bool PoseButton {
		get {return Button.enabled;}
		set{Button.enabled = value;}
	}

	public bool PoseImage {
		get {return Image.enabled;}
		set{Image.enabled = value;}
	}

	public bool DeleteButton {
		get {return this.Delete.activeSelf;}
		set{this.Delete.SetActive (value);}
	}

	public bool PlusButton {
		get { return this.Plus.enabled; }
		set{ this.Plus.enabled = value; }
	}
	public bool PlusIcon {
		get { return this.PlusImage.enabled; }
		set{ this.PlusImage.enabled = value; }
	}
}
