/*
 * Posts an authentication request whose JSON body carries a fixed name, sending it through
 * APIManager so the shared headers are attached. The BestHTTP callback then handles the outcome:
 * errors and both kinds of timeout show APIManager's network error dialog.
 */
using UnityEngine;

using System;
using BestHTTP;


public class ApiAuthenticationsManager : SingletonMonoBehaviour<ApiAuthenticationsManager>
{
	// param格納用
	private String authenticationJson;

	void Start()
	{
	}

	/// <summary>
	/// JsonUtility writes public fields, so this serializes to {"name":"user1"}.
	/// </summary>
	public class GetAutheicationJson
	{
		public string name;
		public GetAutheicationJson(string _name)
		{
			name = _name;
		}

	}

	public void SendAuthenticationRequest()
	{
		var value = new GetAutheicationJson("user1");
		authenticationJson = JsonUtility.ToJson(value);
		var request = new BestHTTP.HTTPRequest(new Uri (string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_AUTHENTICATIONS_DATA))), HTTPMethods.Post, OnAuthenticationsRequestFinished);
		request.RawData = System.Text.Encoding.UTF8.GetBytes (authenticationJson);
		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
	}

	private void OnAuthenticationsRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		switch (request.State) {
		case HTTPRequestStates.Finished:
			// A finished request with status 400 or above logs the body and clears the loading
			// indicator. Lower statuses change nothing.
			if (response.StatusCode < 400) {
			} else {
				Debug.LogError("失敗時の処理"+response.DataAsText);
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
			}
			break;
		case HTTPRequestStates.Error:
			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
		// Aborts take no action here, so the loading indicator is not cleared on that path.
		case HTTPRequestStates.Aborted:
			break;
		case HTTPRequestStates.ConnectionTimedOut:
			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
		case HTTPRequestStates.TimedOut:
			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
		}

	}

}
