/*
 * Holds the app's shared networking state as a singleton: the device UUID kept in PlayerPrefs, the
 * header names and values, and a reachability flag. Callers build a BestHTTP request with its
 * method, body and callback, then hand it to one of the Send methods, which add headers and send
 * it. Awake loads the stored UUID, and makeUUID creates one only when none is stored.
 * NetWorkErrorDialog and CheckNetWork report failures through UIManager and clear its loading
 * indicator.
 */
using UnityEngine;

using System.Collections.Generic;
using BestHTTP.WebSocket;
using BestHTTP.SignalR;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Connections;
using BestHTTP.SignalR.Connections.TransportEventArguments;
using BestHTTP.SignalR.Encoders;
using BestHTTP.SignalR.Hubs.LowLevel;
using Deserializer = MiniJSON.Json;
using Localization;

using Extensions.Reactive;
using Extensions;

public class APIManager : SingletonMonoBehaviour<APIManager> {

	public bool OFFLINE = false;

	// リクエスト時のヘッダー情報の定義

	[SerializeField]
	public string uuidName = "UUID";
	[SerializeField]
	public string contentTypeName ="Content-Type";
	[SerializeField]
	public string userAgentName = "User-Agent";
	[SerializeField]
	public string authkeyName = "authkey";
	/// <summary>
	/// Filled from the PlayerPrefs key "uuid" in Awake and makeUUID; an empty string means no UUID
	/// has been stored yet.
	/// </summary>
	[SerializeField]
	public string uuid = string.Empty;
	[SerializeField]
	public string contentType = "application/json; charset=UTF-8";
	[SerializeField]
	public string userAgent = "mobilmo/1.0.0 iPhone; iOS 9.0.2; Scale/3.00";
	[SerializeField]
	public string authkey = "YOUR_AUTH_KEY";

	/// <summary>
	/// The login mode is exposed for the Inspector.
	/// </summary>
	[SerializeField]
	public TitleLogin _titleLogin;


	// ネットワークの状態
	public bool isNotReachable = true;

	// Use this for initialization
	void Awake() {
		// Set in Awake so that requests created afterwards default to BestHTTP's alternate SSL
		// handling.
		BestHTTP.HTTPManager.UseAlternateSSLDefaultValue = true;

		// GetString returns an empty string for a missing key, so on first launch uuid stays empty
		// until makeUUID runs.
		uuid = PlayerPrefs.GetString("uuid");

	}

	/// <summary>
	/// Repeated calls keep the same identifier, because a stored value makes the method return
	/// early. Only an empty value leads to a new GUID in its default 36-character hyphenated form.
	/// </summary>
	public void makeUUID()
	{
		uuid = PlayerPrefs.GetString("uuid");
		// UUIDがデータが空であるか判定する
		if(uuid != string.Empty)
		{
			return ;
		}

		var uuidLocal = System.Guid.NewGuid();//空だったらUUIDをつくる
		var uuidString = uuidLocal.ToString();
		uuid = uuidString;

		PlayerPrefs.SetString("uuid", uuid);
	}


	// Requestが失敗したときの処理
	public void OnRequestFailed(WWW www)
	{
		//サーバー側から失敗したとき
		Dictionary<string, object> dictionary = Deserializer.Deserialize(www.text) as Dictionary<string, object>;
		ErrorModel errorModel = new ErrorModel();

		// The as-cast gives null rather than throwing when the body is not a JSON object.
		errorModel.DeSerialize (dictionary);
		Debug.LogError ("error"+errorModel._error_code);

		Debug.LogError("Failed");
	}

	//リクエスト用
	public void SendHeaerApiToServer( BestHTTP.HTTPRequest request )
	{
		//HTTPヘッダーに情報を付与する
		request.AddHeader("Content-Type", "application/json; charset=UTF-8");
		request.AddHeader("User-Agent", "mobilmo/1.0.0 iPhone; iOS 9.0.2; Scale/3.00");
		request.AddHeader("authkey", "YOUR_AUTH_KEY");
		// Every header except UUID is a literal here, so the Inspector fields do not change these
		// requests. Send is called at the end, so callers must finish setting up the request
		// before passing it in.
		request.AddHeader("UUID", uuid);
		request.Send();
	}



	//モビリオ
	public void SendMobilioDelApiHearToServer( BestHTTP.HTTPRequest request )
	{
		//HTTPヘッダーに情報を付与する
		request.AddHeader("User-Agent", "mobilmo/1.0.0 iPhone; iOS 9.0.2; Scale/3.00");
		// Same as SendHeaerApiToServer but without a Content-Type header.
		request.AddHeader("authkey", "YOUR_AUTH_KEY");
		request.AddHeader("UUID", uuid);
		request.Send();
	}


	//AccessTokenを取得する
	public void SendTokenApiHearToServer( BestHTTP.HTTPRequest request )
	{

		//HTTPヘッダーに情報を付与する
		request.AddHeader("Content-Type", "application/json; charset=UTF-8");
		request.AddHeader("authkey", "YOUR_AUTH_KEY");
		request.AddHeader("UUID", uuid);
		request.AddHeader("User-Agent", "mobilmo/1.0.0 Mozilla/5.0 (Linux; Android 5.0.2; SOV31 Build/28.0.D.5.25; wv) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/52.0.2743.91 Mobile Safari/537.36");
		request.Send();
	}

	/// <summary>
	/// Shows the network-failure dialog with a no-op callback and stops the loading indicator. On
	/// the my-page scene it also re-enables the world button and asks WorldManager to move back to
	/// my page.
	/// </summary>
	public void NetWorkErrorDialog(){

		SingletonMonoBehaviour<UIManager>.Instance.ShowDialog(LocalizeKey.D000_Error_Network_Caption_Failed, LocalizeKey.D000_Error_Network_Info_Again_Radio_Condition, ()=>{return;}, DIALOG_BACKGROUND_COLOR.WHITE, true);												
		SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);


		//マイページにいるなら、"ぶらり"ボタンを有効
		if(SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MYPAGE){

			SingletonMonoBehaviour<MyPageManager>.Instance.Contents.WorldButtonEvent.enabled = true;

			SingletonMonoBehaviour<WorldManager>.Instance.Contents.OnMoveToMyPage ();

		}
	}

	//ネットワーク状態チェック関数
	public void CheckNetWork()
	{
		// Starting from true means the flag stays set if the reachability value matches no case.
		isNotReachable = true ;
		//通信状態
		switch( Application.internetReachability )
		{
		case NetworkReachability.NotReachable:	//ネットワークに到達不可
			Debug.Log( "ネットワークには到達不可" );
			isNotReachable = true ;
			// Only this case shows the dialog. The reachable cases just clear the flag, so callers
			// read isNotReachable after this returns.
			SingletonMonoBehaviour<UIManager>.Instance.ShowDialog(LocalizeKey.D000_Error_Network_Caption_Failed, LocalizeKey.D000_Error_Network_Info_Again_Radio_Condition, ()=>{return;}, DIALOG_BACKGROUND_COLOR.WHITE, true);												
			SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);						
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork://キャリアデータネットワーク経由で到達可能
			Debug.Log( "キャリアデータネットワーク経由で到達可能" );
			isNotReachable = false ;
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:	//Wifiまたはケーブル経由で到達可能
			Debug.Log( "Wifiまたはケーブル経由で到達可能" );
			isNotReachable = false ;
			break;
		}
	}

}
