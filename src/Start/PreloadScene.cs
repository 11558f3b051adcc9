using UnityEngine;
using UnityEngine.UI;

// The "Preload" scene: the progress screen and the first run's bundle downloads.
public static partial class GameStart
{
	// The bundles that the first run downloads: the manifest, the scenes' BGM, the mini-games' and the areas'.
	public static readonly string[] BundleNames =
	{
		"Android", "bgm.start_1", "bgm.create_1", "bgm.mypage_1", "bgm_mini.w1_donut_game_1", "bgm_mini.w4_fruits_game_1",
		"bgm_area.w1_donut_field_1", "bgm_area.w2_penguin_field_1", "bgm_area.w3_sea_field_1",
		"bgm_area.w4_fruits_field_1", "bgm_area.w5_tsumiki_01", "bgm_area.w6_candy_01",
		"bgm_area.w7_crystal_01", "bgm_area.w8_flower_01", "bgm_area.w9_whale_01",
	};

	static void BuildPreload()
	{
		var canvas = new GameObject("PreloadCanvas", typeof(RectTransform), typeof(Canvas));
		var navit = Child(canvas, "Navit");
		var guage = Child(canvas, "Guage").AddComponent<Image>();
		guage.fillAmount = 0f;
		var raito = Child(canvas, "Raito").AddComponent<Text>();
		var percent = Child(canvas, "Percent");
		var complete = Child(canvas, "CompletePanel");
		complete.SetActive(false);

		var go = new GameObject("PreloadingManager");
		go.SetActive(false);
		var preloading = go.AddComponent<PreloadingManager>();
		preloading.Navit = navit.transform;
		preloading.Guage = guage;
		preloading.Raito = raito;
		preloading.PercentRectTrans = percent.GetComponent<RectTransform>();
		preloading.NavitSpeed = 1f;
		preloading.CompletePanel = complete;
		if (ServerUrl != null)
		{
			Player.SetField(preloading, "urlPath", ServerUrl + "/assets/android/");
		}
		go.AddComponent<DownLoadAssetbundle>().downLoadAssetName = BundleNames;
		go.SetActive(true);
	}

	// A UI child object with a RectTransform.
	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
