using UnityEngine;
using System.Collections.Generic;
using Deserializer = MiniJSON.Json;


public class Champion : MonoBehaviour {

	/***** Champion *****/

	//【チャンピオン】
	public string test_Champion_Json = "{" + 
		"\"result_code\":0, " +
		"\"result_message\":\"ok\", " +
		"\"champion\":{" + 
		"\"weeks\":{" +
		"    \"1\":{" +
		"      \"userId\":1," +
		"      \"userName\":\"testUser\"," + 
		"      \"point\":1000" + 
		"      }," +
		"    \"2\":{" +
		"      \"userId\":2," +
		"      \"userName\":\"testUser2\"," +
		"      \"point\":2000" +
		"    }" + 
		"  }," +
		"\"months\":{" +
		"    \"1\":{" +
		"      \"userId\":1," +
		"      \"userName\":\"testUser\"," + 
		"      \"point\":1000" + 
		"    }," +
		"    \"2\":{" +
		"      \"userId\":2," +
		"      \"userName\":\"testUser2\"," +
		"      \"point\":2000" +
		"    }" +
		"  }" +
		"}" +
	"}";


	void Start () {
	}

	/*************************** EVENT ♡ **********************************/
	/************************* NETWORK CALLS ♡ ******************************/

	private void GetChampion()
	{
		Dictionary<string, string> postDataDictionary = new Dictionary<string, string>();
		postDataDictionary.Add ("eventId", "1");

		// Names and values come from APIManager's fields, so Inspector edits to them change what
		// is sent. Its uuid must already be loaded, or the UUID header is empty.
		var headerDictionary = new Dictionary<string , string>();
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.contentTypeName, SingletonMonoBehaviour<APIManager>.Instance.contentType);
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.uuidName, SingletonMonoBehaviour<APIManager>.Instance.uuid);
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.userAgentName, SingletonMonoBehaviour<APIManager>.Instance.userAgent);
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.authkeyName, SingletonMonoBehaviour<APIManager>.Instance.authkey);

		SingletonMonoBehaviour<WWWManager>.Instance.Connect (
			WWWConst.WWWLIST.API_GET_CHAMPION_DATA, 
			WWWConst.WWWCONNECTTYPE.GET, 
			null, 
			postDataDictionary, 
			headerDictionary, 
			OnGetChampionSuccess, 
			null);
	}

	private void OnGetChampionSuccess( WWW www )
	{
		// JSONパース
		Dictionary<string, object> dictionary = Deserializer.Deserialize(test_Champion_Json) as Dictionary<string, object>;

		//　ステータスコードの取得
		GetResultModel getResultModel = new GetResultModel();
		// Reads the shared result_code and result_message keys; with the test JSON these log as 0
		// and "ok".
		getResultModel.DeSerialize(dictionary);

		Debug.Log ("Result Code===="+getResultModel.result_code);
		Debug.Log ("Result Message===="+getResultModel.result_message);

		// ---------------------------------------------
		// 【チャンピオン】

		GetChampionItemModel getChampionItemModel = new GetChampionItemModel ();
		// The whole dictionary is passed, so the model gets the champion object along with the
		// result fields. The parsed model is kept only in this local variable.
		getChampionItemModel.DeSerialize (dictionary);

	}


}
