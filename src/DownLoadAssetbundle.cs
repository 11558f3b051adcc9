/*
 * Downloads named files from a base URL and saves each one into the app's persistent data folder,
 * driving the preload screen's gauge and percent text. The caller starts the DownFile coroutine
 * once per name; on success it passes the bytes to CreatFile, which writes the file and advances
 * the shared downLoadCnt. Progress is that count divided by the length of downLoadAssetName, so
 * the array should list every expected file, and Awake expects a PreloadingManager on the same
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
 
//ファイルをダウンロード保存するスクリプト
public class DownLoadAssetbundle : SingletonMonoBehaviour<DownLoadAssetbundle>
{
	/// <summary>
	/// ファイル保存場所を指定するアドレス
	/// </summary>
	string file_SaveUrl;

	/// <summary>
	/// ダウンロードアセットバンドルの名前
	/// </summary>
 	public string[] downLoadAssetName;

 	// プリロード情報管理
 	PreloadingManager m_preLoadingManager;
 	int downLoadCnt = 0;

 	/// <summary>
 	/// 一時保存場所取得
 	/// </summary>
 	/// <returns></returns>
 	internal static string GetDownLoadUrl()
	{
		return Application.persistentDataPath;
	}

	void Awake()
	{
		m_preLoadingManager = base.gameObject.GetComponent<PreloadingManager> ();
	}

	void Start()
	{
		file_SaveUrl = GetDownLoadUrl();
	}

	public IEnumerator DownFile(string url, string name)
	{
		//Get通信
		WWW www = new WWW (url + name);

		//www通信の完了を待つ
		yield return www;

		if (www.isDone == true) {
			if (!string.IsNullOrEmpty (www.error) || www.bytes == null || www.bytes.Length == 0) {
				Debug.LogError ("download failed==" + name + " " + www.error);
				yield break;
			}
			Debug.LogError ("下载完成==" + name);
			//書き込みコールバック
			byte[] b = www.bytes;
			CreatFile (b, name);
		} else {
			m_preLoadingManager.Guage.fillAmount = 1f;
			m_preLoadingManager.Raito.text = "100";
		}
	}

	/// <summary>
	/// ファイル書き込み
	/// </summary>
	/// <param name="bytes">Bytes.</param>
	/// <param name="name">Name.</param>
	void CreatFile(byte[] bytes, string name)
	{
		Stream stream;

		//Fileを開く
		FileInfo fileInfo = new FileInfo(file_SaveUrl + "//" + name);

		//ファイルがすでに存在しているかチェック
		if (fileInfo.Exists == false)
		{
			stream = fileInfo.Create();
		}
		else
		{
			//書き込みをやめる
			return;
		}

		//ファイルに書く
		stream.Write(bytes, 0, bytes.Length);

		//ストリームを閉じる
		stream.Close();

		//ストリームを開け放つ
		stream.Dispose();

		downLoadCnt++;

		// Example: with 4 names in downLoadAssetName and 3 files written, the fill is 0.75 and the
		// text reads 75.
		m_preLoadingManager.Guage.fillAmount = ((float)downLoadCnt / (float)downLoadAssetName.Length);
		m_preLoadingManager.Raito.text = (((float)downLoadCnt / (float)downLoadAssetName.Length) * 100).ToString ("F0");

		if ( ( (float)downLoadCnt / (float)downLoadAssetName.Length ) > 0.1f ) 
		{
			if (m_preLoadingManager.PercentRectTrans.anchoredPosition.x < 50f) {
				m_preLoadingManager.PercentRectTrans.anchoredPosition = new Vector2(55f,37.5f);
			}
		}
	}
			
}
