/*
 * Posts a contact message built from an email, nickname and body as UTF-8 JSON, and hands the
 * request to APIManager, which adds the API key header and sends it. The BestHTTP callback then
 * reports the outcome. A finished response below status 400 shows a localized success toast and
 * runs its return coroutine. A finished response at 400 or above shows a localized failure toast
 * and hides it. A transport error opens the shared network error dialog, while aborted and
 * timed-out requests end silently.
 */
using UnityEngine;
using BestHTTP;
using UnityEngine.UI;
using MiniJSON;
using System.Text;
using UI;
using Localization;

public class ApiContactManager : SingletonMonoBehaviour<ApiContactManager>
{
    /// <summary>
    /// Holds the most recently serialized request body and is overwritten on each send.
    /// </summary>
    private string contactJson;
    public Toast SendToToast;
    public bool isSended = false;

    [SerializeField]
    public ContactPanel m_contactPanel;

    public void ClickContactSendButton()
    {
    }

    //お問い合わせを送信する。
    public void SendContactRequest(string email, string nickName, string text)    
    {
        //POSTするJsonを作成
        contactJson = JsonUtility.ToJson(new GetContactJson(email, nickName, text));

        //Request生成
        HTTPRequest request = new HTTPRequest(new System.Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_CONTACT_DATA))), HTTPMethods.Post, OnContactRequestFinished);

        //json記述
        request.RawData = Encoding.UTF8.GetBytes(contactJson);

        //送信
        // ヘッダーにapiKeyを記述して送信する
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    //送信処理の折り返し処理
    private void OnContactRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        //通信が成功したか判別
        switch (request.State)
        {
            //通信が完了したか判別
            case HTTPRequestStates.Finished:
                // Any status under 400, including 3xx, counts as success here, while 4xx and 5xx
                // go to the failure toast.
                if (response.StatusCode < 400)
                {
                    // Request Finished Successfully!
                    Debug.LogError("<mail-send-success> " + response.DataAsText);
                    // Mail Send Success 
                    string succesMessage = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.O050_Toast_Success).Content;
                    SendToToast.ShowSuccess(succesMessage);
                    StartCoroutine(SendToToast.waitReturnOther());
                    isSended = false;
                }
                else
                {
                    Debug.LogError("///" + response.DataAsText);
                    // Mail Send fail
                    string falieMessage = SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.O050_Toast_Failed).Content;
                    SendToToast.ShowFaile(falieMessage);
                    StartCoroutine(SendToToast.waitHideMessage());
                    isSended = false;
                }
                break;
            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;
            case HTTPRequestStates.Aborted:
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                break;
            case HTTPRequestStates.TimedOut:
                break;
        }

    }


    /// <summary>
    /// JsonUtility.ToJson serializes this class, so the public field names email, nickName and text
    /// become the JSON keys the server receives.
    /// </summary>
    public class GetContactJson
    {
        public string email;
        public string nickName;
        public string text;

        public GetContactJson(string _email, string _nickname, string _text)
        {
            email = _email;
            nickName = _nickname;
            text = _text;
        }
    }

}
