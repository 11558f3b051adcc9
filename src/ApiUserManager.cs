/*
 * Manages the player's account against the game server: registering a new user, loading the
 * profile, checking names against a server word list, and sending profile updates. Each operation
 * builds a BestHTTP request, hands it to APIManager, and handles the result in a matching callback
 * that switches on the request state. Name entry runs in a fixed order:
 * PressCreateUserNameOkButton or GetNgWordResponse fetches the word list, OnGetNgWordSuccess picks
 * the check by the current scene, and only a clean name goes on to SendUserNewRequest,
 * SendUserUpdateRequestInEditUserNamePanel or mobility creation. Profile loads fill the shared
 * fields (id, name, rank, points, start pose) that later update requests read back. The stored
 * user id in PlayerPrefs links launches: Awake reads it and Login uses it to choose between
 * registration and a profile fetch.
 */
using UnityEngine;
using System.Collections.Generic;
using BestHTTP;
using MiniJSON;
using System;
using UnityEngine.UI;

/// <summary>
/// Single scene instance whose public fields hold the logged-in user's state; the API callbacks
/// write them and the update requests read them back.
/// </summary>
public class ApiUserManager : SingletonMonoBehaviour<ApiUserManager> {
	/// <summary>
	/// ユーザーNEW送る用のJSON
	/// </summary>
	public class GetUserNewJson{
		public string name;
		public int countryNo; 
		public int languageNo;

		public GetUserNewJson(string _name, int _countryNo, int _languageNo) {
			name = _name;
			countryNo = _countryNo;
			languageNo = _languageNo;
		}
	}

	/// <summary>
	/// Last JSON body sent to the user-new endpoint, kept visible in the Inspector.
	/// </summary>
	[SerializeField] public string usernewJson;

	[SerializeField] public string userupdateJson;
	/// <summary>
	/// Request body for the user-update endpoint; JsonUtility writes each public field under its
	/// own name, so these field names are the JSON keys.
	/// </summary>
	public class GetUserUpdateJson{
		public int userId;
		public string name;
		public int countryNo;
        public int mainmobilityId;
        /// <summary>
        /// This initializer reads LocalizeManager at construction time, and the constructor does
        /// not assign _languageNo, so this value is what gets serialized.
        /// </summary>
        public int languageNo = SingletonMonoBehaviour<LocalizeManager>.Instance.LanguageNo;
		
		public float startPositionX;
		public float startPositionY;
		public float startPositionZ;
		public float startRotationX;
		public float startRotationY;
		public float startRotationZ;
	
		/// <summary>
		/// All position and rotation values are copied as given; callers decide whether X carries
		/// the load offset.
		/// </summary>
		public GetUserUpdateJson(int _userId,string _name,int _countryNo,int _languageNo, int _mainmobilityId,float _startPosX,float _startPosY,float _startPosZ,float _startRotX,float _startRotY,float _startRotZ) {
			userId = _userId;
			name = _name;
			countryNo = _countryNo;
			mainmobilityId = _mainmobilityId;

			startPositionX = _startPosX;
			startPositionY = _startPosY;
			startPositionZ = _startPosZ;
			startRotationX = _startRotX;
			startRotationY = _startRotY;
			startRotationZ = _startRotZ;
		}
	}
	

	/// <summary>
	/// Only cleared in this class, after a successful name edit.
	/// </summary>
	[HideInInspector] public List<GetUserUpdateJson> userUpdateList = new List<GetUserUpdateJson>();

	/// <summary>
	/// Zero means no account yet: Login and PressCreateUserNameOkButton both branch on this.
	/// </summary>
	[SerializeField]public int loginedUserId;/// <summary>ログインしているユーザーID</summary>
	[SerializeField]public string userName;/// <summary>ユーザーNAME</summary>
	[SerializeField]public int languageNo;/// <summary>言語</summary>
	[SerializeField]public int countryNo;/// <summary>国</summary>
	[SerializeField]public string userRank;/// <summary>現在のランク名</summary>
	[HideInInspector] public int userPoint;/// <summary>現在のポイント</summary>
	[HideInInspector] public int userRankupPoint;/// <summary>現在のランクアップに必要なポイント</summary>
	[HideInInspector] public int userCopiedCount;/// <summary>コピーされた回数</summary>
	[HideInInspector] public int mainMobilityId;/// <summary>現在のメインモビリティ</summary>
	[HideInInspector] public int mobilityCount;/// <summary>所持モビリティ数</summary>
	
	/// <summary>
	/// Holds the server value minus 10, as set by both profile-load handlers; the name-edit update
	/// adds the 10 back.
	/// </summary>
	[HideInInspector] public float startPositionX;//スタート地点X
	[HideInInspector] public float startPositionY;//スタート地点Y
	[HideInInspector] public float startPositionZ;//スタート地点Z	
	[HideInInspector] public float startRotationX;//スタート時の回転のX度
	[HideInInspector] public float startRotationY;//スタート時の回転のY度	
	[HideInInspector] public float startRotationZ;//スタート時の回転のZ度	

	/// <summary>
	/// Appended to by OnGetCountiesRequestFinished and emptied only after a successful name edit,
	/// so repeated country fetches without an edit in between add duplicate entries.
	/// </summary>
	public List<CountryData> m_countyDataList = new List<CountryData>();
	public class CountryData
	{
		public string countryName;
		public int countryNo;
	}


	[SerializeField]public Text _userNameText;
	[SerializeField]public Text _userRankText;
	[SerializeField]public Text _userPointText;
	[SerializeField]public Text _recUserNameText;
	[SerializeField]public Text _recUserRankText;
	[SerializeField]public Text _recUserCountoryText;
	[SerializeField]public Text _userRankupPointText;
	public Image _EmblemImage;
	public Image _RankGageImage;
	[SerializeField] public InputField userNameInputField;

	[SerializeField]string createNewMobName;//モビリティ新規作成時のモビリティネーム保持
	[SerializeField]public string editUserName;//編集時のユーザーネーム保持変数

	[SerializeField]UserNameCreator userNameCreator;
	[SerializeField]MobilityNameEditPanel NameNewPanel;
	[SerializeField]MobilityNameEditPanel NameEditPanel;
	[SerializeField]public UserSetting m_UserSetting;

	bool isNgword;//使ってはいけない文字が正しいか// ユーザーネーム新規作成時推奨名入力時//モビリティネーム新規作成時//モビリティネーム編集時

	void Awake()
	{
		// PlayerPrefs.GetInt returns 0 when the key is absent, so a fresh install starts with no
		// account and Login sends it to registration.
		loginedUserId = PlayerPrefs.GetInt("userId");
	}

	/// <summary>
	/// ログイン処理
	/// タイトルシーン(MyPageManager)から呼ばれる
	/// </summary>
	public void Login(){
		// Does nothing outside the title scene.
		if (SceneManager.Instance.m_SceneType == eSCENETYPE.TITLE) {
			// ログイン処理
			if (loginedUserId == 0) {
				SceneManager.Instance.SceneChange(eSCENETYPE.REGIS);
			} else {
				// The profile fetch ends in OnGetUserSuccess, which resumes the tutorial or
				// continues to My Page.
				GetUserResponse(loginedUserId.ToString());
			}
		}
	}
	/// <summary>
	/// ユーザーネーム入力画面のOKボタン押した時の処理
	/// 何か入力してあれば新規でユーザー作成リクエストを送る
	/// </summary>
	public void PressCreateUserNameOkButton(){
		// Only acts while no account exists; once registered, the button press is ignored.
		if (loginedUserId == 0) {

			// Returns before the loading indicator is shown, so there is nothing to hide on this
			// path.
			if (String.IsNullOrEmpty(userNameInputField.text)) {
				Debug.LogWarning("Text null");
				return;
			}
			SingletonMonoBehaviour<UIManager>.Instance.SetLoading (true);
			userName = userNameInputField.text;

			// userName must be set before this call, because the REGIS branch of
			// OnGetNgWordSuccess checks and sends userName.
			GetNgWordResponse(userName);
		}

	}
	/// <summary>
	/// ログインした先にマイページに着いたタイミングでモビリティ取得リクエストを送る
	/// モビリティ取得リクエスト結果で現在の情報を登録した状態でマイページに戻る
	/// </summary>
	public void LoginToMyPage(){
		// The mobility fetch result carries the user on to My Page.
		SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMyMobilityResponse();
	}



	void Update () {
		// Pressing Q logs the stored id, name and uuid at error level.
		if(Input.GetKeyDown(KeyCode.Q)){
			Debug.LogError("NewCreate!userId: " + PlayerPrefs.GetInt("userId") 
				+ "userName: "+ PlayerPrefs.GetString("userName") 
				+ "uuid: "+ PlayerPrefs.GetString("uuid"));
		}
	}

	/// <summary>
	/// ユーザー情報新規登録・登録のリクエストを送る
	/// </summary>
	public void SendUserNewRequest(string name,int countryNo,int languageNo)
	{
		// The uuid is created before the body is built and the request sent.
		SingletonMonoBehaviour<APIManager>.Instance.makeUUID();

		usernewJson = JsonUtility.ToJson(new GetUserNewJson(name,countryNo,languageNo));

		HTTPRequest req = new HTTPRequest(
			                  new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_USER_NEW_DATA))),
			                  HTTPMethods.Post, OnUserNewRequestFinished);

		// The body is the JSON text as UTF-8 bytes.
		req.RawData = System.Text.Encoding.UTF8.GetBytes(usernewJson);

		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(req);
	}

	/// <summary>
	/// ユーザー情報新規登録・登録のリクエスト後の処理
	/// </summary>
	private void OnUserNewRequestFinished(HTTPRequest request, HTTPResponse response) {
		// Only the Finished state carries a response; the other states end here without parsing
		// anything.
		switch (request.State) {
			// リクエストが正常に終わったときの処理
		case HTTPRequestStates.Finished:
			// サーバーから200番(正常)が帰ってきたときの処理
			if (response.StatusCode < 400)
			{
				Debug.LogError("成功"+response.DataAsText);

				Dictionary<string, object> d = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
				// Both models read the same dictionary; a duplicate name arrives as result_code
				// 204 inside a successful HTTP response, not as an HTTP error status.
				GetResultModel result = new GetResultModel ();
				result.DeSerialize(d);
				UserNewModel data = new UserNewModel();
				data.DeSerialize(d);
				//重複している場合のエラーコード処理
				if(result.result_code.Equals(204)) {
					SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
					Debug.LogError("すでに登録されている場合のエラーコード"+result.result_code);
					//重複していますのダイアログ表示
					SingletonMonoBehaviour<UIManager>.Instance.ShowDialog (Localization.LocalizeKey.D000_Nickname_Caption_Duplication, Localization.LocalizeKey.D000_Nickname_Info_Duplication, () => 
						{
							return;
						}, DIALOG_BACKGROUND_COLOR.WHITE,true,false);				
					return;
				}else {
					
					// 作成ボタンが押された後 
					SingletonMonoBehaviour<TutorialManager>.Instance.SetTutorialNum(0);
					// Success path: the name panel closes and the new id becomes the logged-in id.
					userNameCreator.Hide();
					loginedUserId = data._user_new_id;

					PlayerPrefs.SetString("userName",userName);
					// Awake reads this key on the next launch, so Login goes straight to the
					// profile fetch instead of registration.
					PlayerPrefs.SetInt("userId",data._user_new_id);
					Debug.LogError("NewCreate!userId: " + PlayerPrefs.GetInt("userId") 
						+ "userName: "+ PlayerPrefs.GetString("userName") 
						+ "uuid: "+ PlayerPrefs.GetString("uuid")
						+ "DeviceToken: " + PlayerPrefs.GetString("deviceToken"));

					// Loading is ended before the device-token request is started.
					SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);

					//デバイストークンリクエスト送信
					SingletonMonoBehaviour<ApiTokenManager>.Instance.makeDeviceToken();
				}

			// サーバーから200番以外が返ってきたときの処理 // エラー処理
			} else {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
				// The error body is parsed only for the log; the dialog asks the user to retry the
				// name.
				Dictionary<string, object> d = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
				ErrorModel result = new ErrorModel ();
				result.DeSerialize(d);
				Debug.LogError("error"+result._error_code);

				Debug.LogError("Failed");
				SingletonMonoBehaviour<UIManager>.Instance.ShowDialog (Localization.LocalizeKey.D000_Error_Server_Caption_Failed, Localization.LocalizeKey.D000_Error_Server_Info_Again_Username, () => 
					{
						return;
					}, DIALOG_BACKGROUND_COLOR.WHITE,true,false);
			}

			break;

			//通信エラー
			case HTTPRequestStates.Error:

				SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
				break;
				//Wifiリクエストがアボートされたときの処理 Wifiを切る
			case HTTPRequestStates.Aborted:
				// Aborts and timeouts only end the loading here; only HTTPRequestStates.Error shows
				// the network dialog.
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
				break;
			case HTTPRequestStates.ConnectionTimedOut:
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
				break;
			case HTTPRequestStates.TimedOut:
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
				break;
		}
	}


	/// <summary>
	/// ユーザー情報更新のリクエストを送る
	/// </summary>
	public void SendUserUpdateRequest()
	{
		// Without a world mobility object nothing is sent and no callback runs.
		if (SingletonMonoBehaviour<MobilmoManager>.Instance.worldMobilmoObj == null) {
			return;
		}
		//モビリティの座標を取得する
		Transform mobilTransform = SingletonMonoBehaviour<MobilmoManager>.Instance.worldMobilmoObj.transform;
	
		//API用jsonデータ
		userupdateJson = JsonUtility.ToJson(new GetUserUpdateJson(loginedUserId
			, userName
			, countryNo
			, SingletonMonoBehaviour<LocalizeManager>.Instance.LanguageNo
			, mobilTransform.GetComponent<Mobilmo>().mobilmoId
			,mobilTransform.position.x
			,mobilTransform.position.y
			,mobilTransform.position.z
			,mobilTransform.localEulerAngles.x
			,mobilTransform.localEulerAngles.y
			,mobilTransform.localEulerAngles.z
			));

		// The body carries the object's world position but its local Euler angles, which Unity
		// reports in the 0 to 360 degree range, and that object's mobilmoId as the main mobility.
		HTTPRequest req = new HTTPRequest(
			new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_USER_UPDATE_DATA))),
			HTTPMethods.Post, OnUserUpdateRequestFinished);

		req.RawData = System.Text.Encoding.UTF8.GetBytes(userupdateJson);

		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(req);
	}

	/// <summary>
	/// ユーザー情報更新のリクエスト後の処理 マイページからの更新
	/// </summary>
	private void OnUserUpdateRequestFinished(HTTPRequest request, HTTPResponse response) {
		switch (request.State) {
		// リクエストが正常に終わったときの処理
		case HTTPRequestStates.Finished:
			// Success needs no handling; only an error status ends the loading, and aborts or
			// timeouts change nothing.
			if (response.StatusCode < 400)
			{
			} else {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			}

			break;

			//通信エラー
		case HTTPRequestStates.Error:

			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
			//Wifiリクエストがアボートされたときの処理 Wifiを切る
		case HTTPRequestStates.Aborted:
			break;
		case HTTPRequestStates.ConnectionTimedOut:
			break;
		case HTTPRequestStates.TimedOut:
			break;
		}
	}

	/// <summary>
	/// ユーザー情報更新のリクエストを送る「プロフィール編集」からの
	/// </summary>
	public void SendUserUpdateRequestInEditUserNamePanel() 
	{
		// Unlike SendUserUpdateRequest, this sends the start position and main mobility kept from
		// the last profile load, so editing the name does not move the start point.
		userupdateJson = JsonUtility.ToJson(new GetUserUpdateJson(loginedUserId
			, editUserName
			, countryNo
			, SingletonMonoBehaviour<LocalizeManager>.Instance.LanguageNo
			, mainMobilityId
			, startPositionX+10
			, startPositionY
			, startPositionZ
			, startRotationX
			, startRotationY
			, startRotationZ));
		// Logs the exact body before sending.
		Debug.LogError("/////////"+userupdateJson);
		// Same endpoint as SendUserUpdateRequest, but the result goes to the name-edit handler,
		// which checks for duplicates.
		HTTPRequest req = new HTTPRequest(
			new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_USER_UPDATE_DATA))),
			HTTPMethods.Post, OnEditUserNameRequestFinished);

		req.RawData = System.Text.Encoding.UTF8.GetBytes(userupdateJson);

		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(req);
	}

	/// <summary>
	/// ユーザー情報更新のリクエスト後の処理
	/// </summary>
	private void OnEditUserNameRequestFinished(HTTPRequest request, HTTPResponse response) {
		switch (request.State) {
			// リクエストが正常に終わったときの処理
		case HTTPRequestStates.Finished:
			if (response.StatusCode < 400)
			{
				Debug.LogError ("############"+response.DataAsText);

				//サーバーにユーザーネームが被ってるのでエラー処理
				Dictionary<string, object> d = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
				// A duplicate name again comes back as result_code 204 in a successful response;
				// the dialog is shown and nothing local changes.
				GetResultModel result = new GetResultModel ();
				result.DeSerialize(d);
				//重複している場合のエラーコード処理
				if(result.result_code.Equals(204)) {
					SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
					Debug.LogError("すでに登録されている場合のエラーコード"+result.result_code);
					//重複していますのダイアログ表示
					SingletonMonoBehaviour<UIManager>.Instance.ShowDialog (Localization.LocalizeKey.D000_Nickname_Caption_Duplication, Localization.LocalizeKey.D000_Nickname_Info_Duplication, () => 
						{
							return;
						}, DIALOG_BACKGROUND_COLOR.WHITE,true,false);				
					return;
				}
				
				//保存していた国リストをリセットする
				m_countyDataList.Clear();
				
				// The country list emptied just above is rebuilt from scratch on the next country
				// fetch, since that fetch only appends.
				Debug.LogError ("成功"+response.DataAsText);
				// An empty edit name leaves the current name, label and PlayerPrefs value
				// untouched.
				if(editUserName!= string.Empty  ) {
					userName = editUserName;
					_userNameText.text = editUserName;
					PlayerPrefs.SetString("userName",editUserName);
				}

				// After a successful edit the pending update list is emptied and the name panel
				// closed.
				userUpdateList.Clear();
				//通常終了時閉じる
				SingletonMonoBehaviour<MyPageManager>.Instance.closeUserNamePanel();
			} else {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			}

			break;

			//通信エラー
		case HTTPRequestStates.Error:

			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
			//Wifiリクエストがアボートされたときの処理 Wifiを切る
		case HTTPRequestStates.Aborted:
			break;
		case HTTPRequestStates.ConnectionTimedOut:
			break;
		case HTTPRequestStates.TimedOut:
			break;
		}
	}

	/// <summary>
	/// ユーザー情報取得のリクエストを送る
	/// </summary>
	public void GetUserResponse(string id){
		// The id is appended directly to the endpoint path, for example id "42" becomes the base
		// address followed by 42.
		HTTPRequest req = new HTTPRequest(
			                  new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_USER_DATA) + string.Format("{0}",id)),
			HTTPMethods.Get, OnGetUserRequestFinished);

		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(req);

	}
	/// <summary>
	///　ユーザー情報取得のリクエスト後の処理
	/// </summary>
	private void OnGetUserRequestFinished(HTTPRequest request, HTTPResponse response) {
		switch (request.State) {
			// リクエストが正常に終わったときの処理
		case HTTPRequestStates.Finished:
			// サーバーから200番(正常)が帰ってきたときの処理
			if (response.StatusCode < 400)
			{
				Debug.LogError("成功"+response.DataAsText);

				// OnGetUserSuccess parses the same text again into its own models.
				Dictionary<string, object> d = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
				GetUserModel result = new GetUserModel ();
				result.DeSerialize(d);
				OnGetUserSuccess(response.DataAsText);

			} else {
				// An error status only ends the loading; no dialog is shown.
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			}
			break;

			//通信エラー
		case HTTPRequestStates.Error:

			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
			//Wifiリクエストがアボートされたときの処理 Wifiを切る
		case HTTPRequestStates.Aborted:
			SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			break;
		case HTTPRequestStates.ConnectionTimedOut:
			SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			break;
		case HTTPRequestStates.TimedOut:
			SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			break;
		}
	}


	/// <summary>
	/// Copies the fetched profile into the labels, rank gauge, emblem, PlayerPrefs and shared
	/// fields, then decides where the title or My Page flow goes next.
	/// </summary>
	void OnGetUserSuccess(string response)
	{
		Dictionary<string, object> d = Json.Deserialize(response) as Dictionary<string, object>;
		GetResultModel result = new GetResultModel ();
		result.DeSerialize(d);
		GetUserModel data = new GetUserModel ();
		data.DeSerialize(d);

		// Saving the id and name here keeps PlayerPrefs in step with the server after every login.
		PlayerPrefs.SetString("userName",data.user_name);
		PlayerPrefs.SetInt("userId",data.user_Id);	
		userName = data.user_name;
		_userNameText.text = data.user_name;
		_userRankText.text = data.user_rank;
		_userPointText.text = data.user_point.ToString ();
		//評価ポイント0報じではない
		int nextRankPoint = data.user_rankup_point;
		_userRankupPointText.text = nextRankPoint.ToString ();
		// The float casts keep the ratio fractional: 30 points with 120 needed gives 0.25, where
		// integer division would give 0.
		_RankGageImage.fillAmount = (float)data.user_point/(float)nextRankPoint;
		//Resources.Load内の画像ファイルパス
		string imagePassName = "Emblem/";
		imagePassName += data.user_rank;

		// The sprite path is the rank name under Emblem/, for example rank "Rank E" loads
		// "Emblem/Rank E"; Resources.Load returns null when no such sprite exists.
		_EmblemImage.sprite = Resources.Load<Sprite>(imagePassName);

		loginedUserId = data.user_Id;
		userName = data.user_name;
		countryNo = data.user_country_No;
		// Language comes from the local LocalizeManager, not from the response.
		languageNo = SingletonMonoBehaviour<LocalizeManager>.Instance.LanguageNo;
		userRank = data.user_rank;
		userPoint = data.user_point;
		userRankupPoint = data.user_rankup_point;
		mobilityCount = data.user_mobility_count;
		userCopiedCount = data.user_copied_count;
		mainMobilityId = data.user_main_mobId;

		// X is shifted by 10 on load, for example a stored 25 becomes 15.
		startPositionX =  data.user_startPosition_X-10;
		startPositionY =  data.user_startPosition_Y;
		startPositionZ =  data.user_startPosition_Z;
		startRotationX =  data.user_startRotation_X;
		startRotationY =  data.user_startRotation_Y;
		startRotationZ =  data.user_startRotation_Z;

		// On the title scene an unfinished tutorial takes priority; only when it is finished does
		// the title flow go to My Page, while a fetch made from My Page moves to the world.
		Debug.Log ("scene:"+SceneManager.Instance.m_SceneType+ " "+SingletonMonoBehaviour<TutorialManager>.Instance.m_bEndTutorial);
		//起動後、チュートリアルに入る前にユーザー登録リクエスト済→チュートリアル始めることができるためここに記載
		if(SceneManager.Instance.m_SceneType == eSCENETYPE.TITLE  && SingletonMonoBehaviour<TutorialManager>.Instance.m_bEndTutorial == false) {
			SingletonMonoBehaviour<TutorialManager>.Instance.Resumption ();
		} else {
			if (SceneManager.Instance.m_SceneType == eSCENETYPE.TITLE) {
				// The counter is set to 2 before the mobility fetch that continues to My Page.
				SingletonMonoBehaviour<MyPageManager>.Instance.pressMyPageCount = 2;
				LoginToMyPage ();

			}

			//マイページボタン押した時の処理
			if (SceneManager.Instance.m_SceneType == eSCENETYPE.MYPAGE) {
				// The scene switches to the world first, then the selected mobility is requested
				// by its id.
				SingletonMonoBehaviour<SceneManager>.Instance.SceneChange (eSCENETYPE.WORLD);
				SingletonMonoBehaviour<ApiMobilityManager>.Instance.GetMobilityResponse (SingletonMonoBehaviour<MyPageManager>.Instance.SelectMoblityId . ToString (),true,false); 
				//チュートリアル終了後、チュートリアルリセットされたが通知されない対策
				if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) {
					SingletonMonoBehaviour<TutorialManager>.Instance.TalkPanelHide (false,false);
				}

				//オーディオデータを読み込む前にBGMが鳴らないように、オーディオデータの読み込みに依存するBGM再生処理をここに移動する
				StartCoroutine(SingletonMonoBehaviour<LoadAssetBundle>.Instance.ReLoadAssetBundleAsAreaBgm(string.Empty, string.Empty, SingletonMonoBehaviour<WorldManager>.Instance.NowArea));
			}

		}
	}


	/// <summary>
	/// ユーザー検索取得のリクエストを送る
	/// </summary>
	public void GetRecordUserResponse(string id){
		// Same endpoint as GetUserResponse, but the result only fills the record panel labels and
		// leaves the logged-in user's fields alone.
		HTTPRequest req = new HTTPRequest(
			new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_USER_DATA) + string.Format("{0}",id)),
			HTTPMethods.Get, OnRecordUserRequestFinished);

		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(req);

	}

	/// <summary>
	///　ユーザー検索リクエスト後の処理
	/// </summary>
	private void OnRecordUserRequestFinished(HTTPRequest request, HTTPResponse response) {
		switch (request.State) {
		// リクエストが正常に終わったときの処理
		case HTTPRequestStates.Finished:
			// サーバーから200番(正常)が帰ってきたときの処理
			if (response.StatusCode < 400)
			{
				OnGetRecordUserSuccess(response.DataAsText);
				// During the tutorial the UI is hidden once the record is shown.
				if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) {
					SingletonMonoBehaviour<UIManager>.Instance.UIHide (true);
				}

			} else {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			}
			break;

		//通信エラー
		case HTTPRequestStates.Error:

			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
		//Wifiリクエストがアボートされたときの処理 Wifiを切る
		case HTTPRequestStates.Aborted:
			break;
		case HTTPRequestStates.ConnectionTimedOut:
			break;
		case HTTPRequestStates.TimedOut:
			break;
		}
	}

	/// <summary>
	///　ユーザー検索のリクエスト成功後の処理
	/// </summary>
	void OnGetRecordUserSuccess(string respose)
	{
		// Parses the looked-up user and shows name, rank and the country number as plain text.
		Dictionary<string, object> d = Json.Deserialize(respose) as Dictionary<string, object>;
		GetResultModel result = new GetResultModel ();
		result.DeSerialize(d);
		GetUserModel data = new GetUserModel ();
		data.DeSerialize(d);
		_recUserNameText.text = data.user_name;
		_recUserRankText.text = data.user_rank;


		// A rank change is counted only when a previous rank is stored and differs: stored "Rank
		// E" and fetched "Rank D" log one event and store "Rank D".
		if (PlayerPrefs.HasKey("UserRank")) 
		{
			if (data.user_rank != PlayerPrefs.GetString("UserRank")) 
			{
				SingletonMonoBehaviour<AnalyticsManager>.Instance.CountEventAnalyticsLog(ConstantManager.UserRankUpCount); // ユーザーランクアップ回数集計
				PlayerPrefs.SetString("UserRank", data.user_rank);
			}
		}
		else 
		{
			// The first call seeds "Rank E" without counting, whatever rank was fetched, so a
			// different rank is counted on the next call.
			PlayerPrefs.SetString("UserRank", "Rank E");
		}

		_recUserCountoryText.text = data.user_country_No.ToString();
	}



	/// <summary>
	/// 名前にNGワードが入っていないかNGワードのリクエストを送る
	/// </summary>
	public void GetNgWordResponse(string createMobilityName) {
		// The name is stored in both fields because OnGetNgWordSuccess reads editUserName on My
		// Page and createNewMobName for a new mobility; registration reads userName instead.
		createNewMobName = createMobilityName;
		editUserName = createMobilityName;
		HTTPRequest req = new HTTPRequest(
			new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_NGWORD_DATA))),
			HTTPMethods.Get, OnNgWordRequestFinished);

		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(req);
	}
	/// <summary>
	/// NGワード取得のリクエスト後の処理
	/// </summary>
	private void OnNgWordRequestFinished(HTTPRequest request, HTTPResponse response) {
		// Here connection and request timeouts show the network dialog, unlike the other handlers
		// in this class.
		switch (request.State) {
		// リクエストが正常に終わったときの処理
		case HTTPRequestStates.Finished:
			// サーバーから200番(正常)が帰ってきたときの処理
			if (response.StatusCode < 400)
			{
				Debug.LogError("成功"+response.DataAsText);

				OnGetNgWordSuccess(response.DataAsText);

			} else {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
				// An error status drops the entered name; the next OK press reads it again from
				// the input field.
				userName = string.Empty;

				Debug.Log("通信に失敗しました、再接続してください");
			}
			break;

		//通信エラー
		case HTTPRequestStates.Error:

			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
			//Wifiリクエストがアボートされたときの処理 Wifiを切る
		case HTTPRequestStates.Aborted:
			SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			break;

		case HTTPRequestStates.ConnectionTimedOut:
			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;

		case HTTPRequestStates.TimedOut:
			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
		}
	}

	/// <summary>
	///　NGワード取得のリクエスト成功後の処理
	/// </summary>
	public void OnGetNgWordSuccess(string respose)
	{
		Dictionary<string, object> d = Json.Deserialize(respose) as Dictionary<string, object>;
		GetResultModel result = new GetResultModel ();
		result.DeSerialize(d);
		// The word list is read from the items key; each entry is compared through its ToString
		// text.
		List<object> NgWordData = d[DefsJsonKey.ItemData.ITEMS_INFO] as List<object>;


		//ユーザー入力の文字がNGワードに含まれているか
		//ユーザー作成時ユーザーネーム入力時
		if (SceneManager.Instance.m_SceneType == eSCENETYPE.REGIS) {
			// A hit is any word occurring as a substring of the name, with case-sensitive ordinal
			// comparison.
			foreach(object str in NgWordData) {
				if(userName.Contains(str.ToString())) {
					isNgword = true;
				}
			}
			if(isNgword) {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
				// The flag is reset before the dialog, so the next check starts from false.
				isNgword = false;
				SingletonMonoBehaviour<UIManager>.Instance.ShowDialog (Localization.LocalizeKey.D000_Ngword_Caption_Used, Localization.LocalizeKey.D000_Ngword_Info_Used, () => 
					{
						return;
					}, DIALOG_BACKGROUND_COLOR.WHITE,true,false);	
									
			} else  {
				// Only sends when no account exists yet and the name is non-empty, passing the
				// literal country number 1.
				if(loginedUserId == 0 && userName != string.Empty  ) {
					SendUserNewRequest(userName,1,SingletonMonoBehaviour<LocalizeManager>.Instance.LanguageNo);

				}
			}
		}
		//編集時
		if (SceneManager.Instance.m_SceneType == eSCENETYPE.MYPAGE) {
			// The My Page branch checks the edited name and, if clean, sends the profile update
			// that keeps the stored start pose.
			foreach(object str in NgWordData) {

				if (editUserName.Contains (str.ToString ())) {
					isNgword = true;
				}
			}
			if(isNgword) {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
				isNgword = false;
				SingletonMonoBehaviour<UIManager>.Instance.ShowDialog (Localization.LocalizeKey.D000_Ngword_Caption_Used, Localization.LocalizeKey.D000_Ngword_Info_Used, () => 
					{
						return;
					}, DIALOG_BACKGROUND_COLOR.WHITE,true,false);	
			}else  {

				// The duplicate-name check then happens in OnEditUserNameRequestFinished.
				SendUserUpdateRequestInEditUserNamePanel();

			} 
		}			
		//新規作成ネーム時
		if (SceneManager.Instance.m_SceneType == eSCENETYPE.NAME_NEW) {
			// The new-mobility branch checks the mobility name taken by GetNgWordResponse.
			foreach(object str in NgWordData) {
				if(createNewMobName.Contains(str.ToString())) {
					isNgword = true;
				}
			}
			if (isNgword) {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
				isNgword = false;
				SingletonMonoBehaviour<UIManager>.Instance.ShowDialog (Localization.LocalizeKey.D000_Ngword_Caption_Used, Localization.LocalizeKey.D000_Ngword_Info_Used, () => 
					{
						return;
					}, DIALOG_BACKGROUND_COLOR.WHITE,true,false);	
				// After a hit the create button is enabled again so another name can be tried.
				if(SceneManager.Instance.m_SceneType == eSCENETYPE.NAME_NEW){
					NameNewPanel.CreateButton.interactable = true;

				} else if(SceneManager.Instance.m_SceneType == eSCENETYPE.NAMEEDIT) {
					NameEditPanel.CreateButton.interactable = true;
				}

			} else {
				//入力値をaipmanagerに保持 final値として使用
				SingletonMonoBehaviour<ApiMobilityManager>.Instance.mobilityName = createNewMobName;
				// The name is handed to ApiMobilityManager and cleared here.
				createNewMobName = string.Empty;
				// During the tutorial the flow waits on the talk panel instead of creating the
				// mobility right away.
				if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial) {
					SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
					SingletonMonoBehaviour<TutorialManager>.Instance.TalkPanelHide (false,false);
				} else {
					SingletonMonoBehaviour<ApiMobilityManager>.Instance.clickCreatMobilityButton();
				}
			}
		}


	}


	/// <summary>
	/// ユーザー情報取得のリクエストを送る
	/// </summary>
	public void GetUserResponseOnReturnMypage(string id){
		// Same profile fetch as GetUserResponse, but its success handler only refreshes state and
		// never changes scene.
		HTTPRequest req = new HTTPRequest(
			new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_USER_DATA) + string.Format("{0}",id)),
			HTTPMethods.Get, OnGetUserRequestFinishedOnReturnMypage);

		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(req);

	}
	/// <summary>
	///　ユーザー情報取得のリクエスト後の処理
	/// </summary>
	private void OnGetUserRequestFinishedOnReturnMypage(HTTPRequest request, HTTPResponse response) {
		switch (request.State) {
			// リクエストが正常に終わったときの処理
		case HTTPRequestStates.Finished:
			// サーバーから200番(正常)が帰ってきたときの処理
			if (response.StatusCode < 400)
			{
				Debug.LogError("成功"+response.DataAsText);

				Dictionary<string, object> d = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
				GetUserModel result = new GetUserModel ();
				result.DeSerialize(d);
				OnGetUserSuccessOnReturnMypage(response.DataAsText);
			} else {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			}

			break;

			//通信エラー
		case HTTPRequestStates.Error:

			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
			//Wifiリクエストがアボートされたときの処理 Wifiを切る
		case HTTPRequestStates.Aborted:
			break;
		case HTTPRequestStates.ConnectionTimedOut:
			break;
		case HTTPRequestStates.TimedOut:
			break;
		}
	}


	/// <summary>
	/// Same label, PlayerPrefs and field updates as OnGetUserSuccess, including the minus-10 X
	/// offset, without the tutorial or scene branching.
	/// </summary>
	void OnGetUserSuccessOnReturnMypage(string response)
	{
		Dictionary<string, object> d = Json.Deserialize(response) as Dictionary<string, object>;
		GetResultModel result = new GetResultModel ();
		result.DeSerialize(d);
		GetUserModel data = new GetUserModel ();
		data.DeSerialize(d);

		PlayerPrefs.SetString("userName",data.user_name);
		PlayerPrefs.SetInt("userId",data.user_Id);	
		userName = data.user_name;
		_userNameText.text = data.user_name;
		_userRankText.text = data.user_rank;
		_userPointText.text = data.user_point.ToString ();
		//評価ポイント0報じではない
		int nextRankPoint = data.user_rankup_point;
		_userRankupPointText.text = nextRankPoint.ToString ();
		_RankGageImage.fillAmount = (float)data.user_point/(float)nextRankPoint;

		//Resources.Load内の画像ファイルパス
		string imagePassName = "Emblem/";
		imagePassName += data.user_rank;

		_EmblemImage.sprite = Resources.Load<Sprite>(imagePassName);

		loginedUserId = data.user_Id;
		userName = data.user_name;
		countryNo = data.user_country_No;
		languageNo = SingletonMonoBehaviour<LocalizeManager>.Instance.LanguageNo;
		userRank = data.user_rank;
		userPoint = data.user_point;
		userRankupPoint = data.user_rankup_point;
		mobilityCount = data.user_mobility_count;
		userCopiedCount = data.user_copied_count;
		mainMobilityId = data.user_main_mobId;

		startPositionX =  data.user_startPosition_X-10;
		startPositionY =  data.user_startPosition_Y;
		startPositionZ =  data.user_startPosition_Z;
		startRotationX =  data.user_startRotation_X;
		startRotationY =  data.user_startRotation_Y;
		startRotationZ =  data.user_startRotation_Z;
	}

	/// <summary>
	/// 国情報取得のリクエストを送る
	/// </summary>
	public void GetCountiesResponse(){
		// The result is used only on My Page, the radar scene or the news scene.
		HTTPRequest req = new HTTPRequest(
			new Uri(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_COUNTRIES_DATA)),
			HTTPMethods.Get, OnGetCountiesRequestFinished);

		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(req);
	}

	/// <summary>
	///　国情報取得のリクエスト成功後の処理
	/// </summary>
	private void OnGetCountiesRequestFinished(HTTPRequest request, HTTPResponse response) {
		switch (request.State) {
			// リクエストが正常に終わったときの処理
		case HTTPRequestStates.Finished:
			// サーバーから200番(正常)が帰ってきたときの処理
			if (response.StatusCode < 400)
			{
				// In any other scene the response is dropped and the loading state is left as it
				// is.
				if (SceneManager.Instance.m_SceneType == eSCENETYPE.MYPAGE ||
					SceneManager.Instance.m_SceneType == eSCENETYPE.BILMO_RADER ||
					SceneManager.Instance.m_SceneType == eSCENETYPE.NEWS ) {
					{
						Debug.LogError("成功"+response.DataAsText);

						Dictionary<string, object> d = Json.Deserialize(response.DataAsText) as Dictionary<string, object>;
						GetCountriesDataModel result = new GetCountriesDataModel ();
						result.DeSerialize(d);

						// The dropdown is emptied first so options are not stacked across fetches;
						// the country list field is not cleared here.
						SingletonMonoBehaviour<MyPageManager>.Instance.userSettingPanel.GetComponent<UserSetting>().dropDown.ClearOptions();

						List<Dropdown.OptionData> countoryData = new List<Dropdown.OptionData>();
						// Each country becomes a dropdown option and an entry in m_countyDataList
						// with the same name, in response order.
						foreach (var country in result._countries_list)
						{
							Dropdown.OptionData d1 = new Dropdown.OptionData(country._country_name, null);
							countoryData.Add(d1);
							CountryData data = new CountryData ();
							data.countryNo = country._country_No;
							data.countryName = country._country_name;
							m_countyDataList.Add (data);
						}

						//Start関数実行時を考慮して、SceneChangeを後ろに持ってくる
						//シーン変更が入ってしまうので
						switch(SceneManager.Instance.m_SceneType ) {
						case eSCENETYPE.MYPAGE:
							// Each case changes to the scene already active, before the panel is
							// shown and filled.
							SingletonMonoBehaviour<SceneManager> .Instance.SceneChange(eSCENETYPE.MYPAGE);
							break;
						case eSCENETYPE.BILMO_RADER:
							SingletonMonoBehaviour<SceneManager> .Instance.SceneChange(eSCENETYPE.BILMO_RADER);
							break;
						case eSCENETYPE.NEWS:
							SingletonMonoBehaviour<SceneManager> .Instance.SceneChange(eSCENETYPE.NEWS);
							break;
						} 

						//データを受け取った後で初期化
						SingletonMonoBehaviour<MyPageManager>.Instance.userSettingPanel.SetActive (true);
						SingletonMonoBehaviour<MyPageManager>.Instance.userSettingPanel.GetComponent<UserSetting>().dropDown.AddOptions(countoryData);
						// The saved selection index is restored; GetInt returns 0 when no value
						// was saved.
						SingletonMonoBehaviour<MyPageManager>.Instance.userSettingPanel.GetComponent<UserSetting>().dropDown.value = PlayerPrefs.GetInt("DropValue");
					}
				} else {
					return;
				}

			} else {
				SingletonMonoBehaviour<UIManager>.Instance.SetLoading (false);
			}

			break;

		//通信エラー
		case HTTPRequestStates.Error:

			SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
			break;
		//Wifiリクエストがアボートされたときの処理 Wifiを切る
		case HTTPRequestStates.Aborted:
			break;

		case HTTPRequestStates.ConnectionTimedOut:
			break;

		case HTTPRequestStates.TimedOut:
			break;
		}
	}
}
