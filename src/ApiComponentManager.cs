using System;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;
using MiniJSON;
using UnityEngine.UI;

/// <summary>
/// パーツ情報生成API
/// </summary>
public class ApiComponentManager : SingletonMonoBehaviour<ApiComponentManager> {

	void Start () {}

	/// <summary>
	/// モビリティーの再生成
	/// </summary>
	/// <param name="mobilitId">Mobilit identifier.</param>
	private void SendGetComponentRequest(int mobilitId){
		// The mobility id is appended directly to the end of the API base URL.
		var request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_COMPONENT_DATA)+"{0}", mobilitId)), HTTPMethods.Get, OnGetComponentRequestFinished);

		APIManager.Instance.SendHeaerApiToServer(request);		//サーバーにリクエスト送信
	}

	void OnGetComponentRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		switch (request.State)
		{
				// The request finished without any problem.
			case HTTPRequestStates.Finished:
				// Any status below 400 counts as success. Failure clears the loading indicator.
				if (response.StatusCode < 400) {
					OnGetComponentSuccess(response.DataAsText);
				} 
				else 
				{
					Debug.LogError ("失敗時" + response.DataAsText);
					UIManager.Instance.SetLoading (false);
				}
				break;

				// The request finished with an unexpected error.
			case HTTPRequestStates.Error:
				APIManager.Instance.NetWorkErrorDialog();
				break;
				// The request aborted, initiated by the user via a RequestOptions callback
			case HTTPRequestStates.Aborted:
				break;
				// Ceonnecting to the server is timed out.
			case HTTPRequestStates.ConnectionTimedOut:
				break;
				// The request didn't finished in the given time.
			case HTTPRequestStates.TimedOut:
				break;
		}
	}

	private void OnGetComponentSuccess(string response)
	{
		// The result code and the build data are both read from the same parsed root dictionary.
		var wwwData = Json.Deserialize(response) as Dictionary<string, object>;

		GetResultModel _getResultModel = new GetResultModel ();
		//結果コード
		_getResultModel.DeSerialize(wwwData);
		Debug.Log("Result Code===="+_getResultModel.result_code);
		Debug.Log("Result Message===="+_getResultModel.result_message);

		//生成用情報
		GetComponentBaseModel _getComponentBaseModel = new GetComponentBaseModel ();
		_getComponentBaseModel.DeSerialize(wwwData);
	}
}
