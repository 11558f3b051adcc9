using UnityEngine;
using System.Collections.Generic;
using Deserializer = MiniJSON.Json;

public class Migrate : MonoBehaviour {

	//【移行】
	public string test_Migrate_Json = "{" + 
		"\"result_code\":0, " +
		"\"result_message\":\"ok\", " +
		"\"migrate_code\":\"MigrateCodeString\"" +
		"}";

	// Use this for initialization
	void Start () {
				
	}

	private void GetMigrate()
	{
		// Sends a fixed migrateCode value; its success handler checks only the common result
		// fields.
		Dictionary<string, string> postDataDictionary = new Dictionary<string, string>();
		postDataDictionary.Add ("migrateCode", "migrate code");

		// Header values come from APIManager's fields, so its uuid must be loaded before this
		// runs.
		var headerDictionary = new Dictionary<string , string>();
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.contentTypeName, SingletonMonoBehaviour<APIManager>.Instance.contentType);
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.uuidName, SingletonMonoBehaviour<APIManager>.Instance.uuid);
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.userAgentName, SingletonMonoBehaviour<APIManager>.Instance.userAgent);
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.authkeyName, SingletonMonoBehaviour<APIManager>.Instance.authkey);

		SingletonMonoBehaviour<WWWManager>.Instance.Connect (
			WWWConst.WWWLIST.API_GET_MIGRATE_CODE, 
			WWWConst.WWWCONNECTTYPE.GET, 
			null, 
			postDataDictionary, 
			headerDictionary, 
			OnGetMigrateSuccess, 
			null);
	}

	private void OnGetMigrateSuccess( WWW www )
	{
		// JSONパース
		Dictionary<string, object> dictionary = Deserializer.Deserialize(test_Migrate_Json) as Dictionary<string, object>;

		//　ステータスコードの取得
		GetResultModel getResultModel = new GetResultModel();
		getResultModel.DeSerialize(dictionary);

		// With test_Migrate_Json this logs 0 and "ok".
		Debug.Log ("Result Code===="+getResultModel.result_code);
		Debug.Log ("Result Message===="+getResultModel.result_message);

		// ---------------------------------------------

	}




	//【移行コード発行】
	private void GetMigrateCode()
	{
		// Uses the same endpoint constant and GET type as GetMigrate; the two differ only in the
		// parameter key and success handler.
		Dictionary<string, string> postDataDictionary = new Dictionary<string, string>();
		postDataDictionary.Add ("userId", "1");

		var headerDictionary = new Dictionary<string , string>();
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.contentTypeName, SingletonMonoBehaviour<APIManager>.Instance.contentType);
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.uuidName, SingletonMonoBehaviour<APIManager>.Instance.uuid);
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.userAgentName, SingletonMonoBehaviour<APIManager>.Instance.userAgent);
		headerDictionary.Add(SingletonMonoBehaviour<APIManager>.Instance.authkeyName, SingletonMonoBehaviour<APIManager>.Instance.authkey);

		SingletonMonoBehaviour<WWWManager>.Instance.Connect (
			WWWConst.WWWLIST.API_GET_MIGRATE_CODE, 
			WWWConst.WWWCONNECTTYPE.GET, 
			null, 
			postDataDictionary, 
			headerDictionary, 
			OnGetMigrateCodeSuccess, 
			null);
	}

	private void OnGetMigrateCodeSuccess( WWW www )
	{
		// JSONパース
		Dictionary<string, object> dictionary = Deserializer.Deserialize(test_Migrate_Json) as Dictionary<string, object>;

		//　ステータスコードの取得
		GetResultModel getResultModel = new GetResultModel();
		getResultModel.DeSerialize(dictionary);

		Debug.Log ("Result Code===="+getResultModel.result_code);
		Debug.Log ("Result Message===="+getResultModel.result_message);

		// ---------------------------------------------

		GetMigrateCodeModel getMigrateCodeModel = new GetMigrateCodeModel ();
		// In the test JSON the migrate_code key holds "MigrateCodeString", and that dictionary is
		// what this model is given.
		getMigrateCodeModel.DeSerialize (dictionary);
		Debug.Log ("Migrate Code===="+getMigrateCodeModel._migrate_code);

	}


}
