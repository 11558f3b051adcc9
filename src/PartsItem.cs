/*
 * Configures a parts list button at Start, replacing the inspector references with its own Button
 * and its first child's Image, which it sizes to 128 by 128.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartsItem : MonoBehaviour
{
	//!< パーツを選択する用ボタンが自分自身
	public Button SelectButton;

	//!< パーツのミニチュア画像
	public Image Tmb;
	//!< 画像の基本サイズ
	Vector2 TmbSize = new Vector2( 128, 128 );

	void Start()
	{
		SelectButton = GetComponent<Button>();
		Tmb = this.gameObject.GetChild( 0 ).GetComponent<Image>();
		Tmb.GetComponent<RectTransform>().sizeDelta = TmbSize;
	}
}
