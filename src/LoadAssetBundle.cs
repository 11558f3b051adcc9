using UnityEngine;
using System.Collections;

// ローカルのアセットバンドル
public class LoadAssetBundle : SingletonMonoBehaviour<LoadAssetBundle> {
	/// <summary>
	/// url
	/// </summary>
	public string url ;

	/// <summary>
	/// バージョン情報
	/// </summary>
	public int version = 0;

	/// <summary>
	/// アセットバンドルマニフェスト
	/// </summary>
	private string manifestName;

	/// <summary>
	/// 読み込んだ音源
	/// </summary>
	public AudioClip loadedAudioClip;

	WWW www;
	AssetBundle mab;

	/// <summary>
	/// 一時保存場所取得
	/// </summary>
	/// <returns></returns>
	internal static string GetLoadUrl()
	{
		return Application.persistentDataPath;
	}

	void Awake()
	{
		StartCoroutine(InitializeAssetBundlePath());
	}

	/// <summary>
	/// アドレス設定
	/// </summary>
	public IEnumerator InitializeAssetBundlePath()
	{
		url = "file://" + GetLoadUrl() + "/";
		manifestName = "Android";
		yield return StartCoroutine(SetAssetBundle());
	}

	/// <summary>
	/// アセットバンドル検索
	/// </summary>
	private IEnumerator SetAssetBundle()
	{
		www = new WWW(url + manifestName);

		Debug.LogError (url + manifestName);
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
		}

		mab = www.assetBundle;

		SingletonMonoBehaviour<UIManager>.Instance.UpdateSceneUI();
	}

	// audioManager(AudioSource)にAudioClipを渡して出す
	/// <summary>
	/// AssetBundleでBGMを換えるメソッド
	/// </summary>
	/// <returns>The load asset bundle as bgm.</returns>
	/// <param name="assetName">Asset name.</param>
	/// <param name="assetBundleName">Asset bundle name.</param>
	/// <param name="bgm">BGMのenumタイプ.</param>
	public IEnumerator ReLoadAssetBundleAsBgm(string assetName, string assetBundleName, eAUDIOBGM bgm)
	{
		url =  GetLoadUrl() + "/";

		manifestName = "Android";

		SingletonMonoBehaviour<AudioManager>.Instance.MainAudio.clip = new AudioClip();
		loadedAudioClip = new AudioClip();

		AssetBundle ab = AssetBundle.LoadFromFile(url + assetBundleName);
		loadedAudioClip = ab.LoadAsset(assetName) as AudioClip;

		// A key that is already present keeps its first cached clip, and the newly loaded one is
		// not stored.
		if (!SingletonMonoBehaviour<AudioManager>.Instance.BGMDic.ContainsKey (bgm))
		{
			SingletonMonoBehaviour<AudioManager>.Instance.BGMDic.Add (bgm, loadedAudioClip);
		}

		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM (bgm);

		yield return new WaitForEndOfFrame();
		// Unload(false) releases the bundle while leaving objects already loaded from it, such as
		// the clip, in memory.
		ab.Unload(false);
	}

	public IEnumerator ReLoadAssetBundleAsAreaBgm(string assetName, string assetBundleName, eAREATYPE areaType)
	{
		// The area type overrides both passed-in names; for an area not listed below, the caller's
		// assetName and assetBundleName are used unchanged.
		if (areaType == eAREATYPE.DONUTS_PLAIN) {
			assetName = "w1_donut_field_1";
			assetBundleName = "bgm_area.w1_donut_field_1";
		}

		if (areaType == eAREATYPE.PENGUIN_MOUNTAIN) {
			assetName = "w2_penguin_field_1";
			assetBundleName = "bgm_area.w2_penguin_field_1";
		}

		if (areaType == eAREATYPE.RUNNY_NOSE_SEA) {
			assetName = "w3_sea_field_1";
			assetBundleName = "bgm_area.w3_sea_field_1";
		}

		if (areaType == eAREATYPE.FRUITS_ICEBERG) {
			assetName = "w4_fruits_field_1";
			assetBundleName = "bgm_area.w4_fruits_field_1";
		}

		if (areaType == eAREATYPE.LUMBER_ROCK) {
			assetName = "w5_tsumiki_01";
			assetBundleName = "bgm_area.w5_tsumiki_01";
		}

		if (areaType == eAREATYPE.CANDY_DESERT) {
			assetName = "w6_candy_01";
			assetBundleName = "bgm_area.w6_candy_01";
		}

		if (areaType == eAREATYPE.CRYSTAL_CAVE) {
			assetName = "w7_crystal_01";
			assetBundleName = "bgm_area.w7_crystal_01";
		}

		if (areaType == eAREATYPE.FLOWER_CANAL) {
			assetName = "w8_flower_01";
			assetBundleName = "bgm_area.w8_flower_01";
		}

		if (areaType == eAREATYPE.WHALE_ROCK) {
			assetName = "w9_whale_01";
			assetBundleName = "bgm_area.w9_whale_01";
		}

		url =  GetLoadUrl() + "/";

		manifestName = "Android";

		SingletonMonoBehaviour<AudioManager>.Instance.MainAudio.clip = new AudioClip();
		loadedAudioClip = new AudioClip();

		AssetBundle ab = AssetBundle.LoadFromFile(url + assetBundleName);
		loadedAudioClip = ab.LoadAsset(assetName) as AudioClip;


		if (!SingletonMonoBehaviour<AudioManager>.Instance.AreaBGMDic.ContainsKey (areaType))
		{
			SingletonMonoBehaviour<AudioManager>.Instance.AreaBGMDic.Add (areaType, loadedAudioClip);
		}

		SingletonMonoBehaviour<AudioManager>.Instance.AreaBGMPlay (areaType);

		yield return new WaitForEndOfFrame();
		ab.Unload(false);
	}

}
