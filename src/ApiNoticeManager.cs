/*
 * Fetches notices from the server and shows them: a notice list, the detail of one notice, and the
 * single important notice. Each public request method builds a GET URL from a WWWConst endpoint
 * and sends it through APIManager with its own callback. The callback passes a successful body to
 * the matching handler. The list and detail handlers post eEventID events with the parsed models
 * for other listeners. The detail and important handlers also write into the shared Title, Notice
 * and CreatedAt text fields, so whichever reply arrives last decides what they show.
 */
using UnityEngine;
using MiniJSON;
using BestHTTP;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using EventManager;

public class ApiNoticeManager : SingletonMonoBehaviour<ApiNoticeManager>{
    /// <summary>
    /// Notice, Title and CreatedAt are overwritten by both the detail reply and the
    /// important-notice reply.
    /// </summary>
    public Text Id;
    public Text Notice;
    public Text CreatedAt;
    public Text Title;
    public Text Url;

    /// <summary>
    /// Emptied together with NoticeDetail at the start of a list reply when it holds any entries.
    /// </summary>
    List<NoticeListModel> _noticeListData = new List<NoticeListModel>();

    [HideInInspector]
    public List<GetNoticeDetail> NoticeDetail = new List<GetNoticeDetail>();

    //NOTICELIST
    public void GetNoticeListResponse() {

        System.DateTime dtNow = System.DateTime.Now;
        Debug.LogError(dtNow);
        string sDate = "" + dtNow.ToShortDateString();
        string sTime = "" + dtNow.ToLongTimeString();

        string[] stSplit = sDate.Split('/');
        string[] stSplit2 = sTime.Split(':');

        string year = dtNow.Year.ToString();
        string month = dtNow.Month.ToString();
        string day = dtNow.Day.ToString();
        string timeStamp = year + month + day;
        // The language number becomes the second comma-separated item of the list query.
        string languageCode = "" + SingletonMonoBehaviour<LocalizeManager>.Instance.LanguageNo;

        // A fixed leading literal and the language code, joined by a comma; with LanguageNo 1 the
        // query ends in ",1".
        string parameter = "20170101000000," + languageCode;
        // The parameter is appended straight after the endpoint text, with no separator added
        // here.
        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_NOTICE_DATA) + "{0}", parameter)),HTTPMethods.Get,OnNoticeCriteriaDateFinished);
		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
        // Loading turns on after sending; a success, a status of 400 or more, an abort or a timeout
        // turns it off again.
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);

    }

    void OnNoticeCriteriaDateFinished(HTTPRequest request, HTTPResponse response)
    {
        // An Error state shows APIManager's network error dialog and does not change loading here.
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功NEWs" + response.DataAsText);
                    OnGetNoticeListSuccess(response.DataAsText);
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                }
                break;

            case HTTPRequestStates.Error:
                SingletonMonoBehaviour<APIManager>.Instance.NetWorkErrorDialog();
                break;

            case HTTPRequestStates.Aborted:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;

            case HTTPRequestStates.ConnectionTimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;

            case HTTPRequestStates.TimedOut:
                SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                break;
        }
    }

    public void OnGetNoticeListSuccess(string response)
    {

        //Clear list if it has any data
        if(_noticeListData.Count>0)
        {
            _noticeListData.Clear();
            NoticeDetail.Clear();
        }


        // The reply is parsed once, and the same dictionary feeds both the result model and the
        // list model.
        var dic = Json.Deserialize(response) as Dictionary<string, object>;

        GetResultModel result = new GetResultModel();
        result.DeSerialize(dic);
        // Result code and message are only logged; the list is posted whatever the code is.
        Debug.Log("Result Code====" + result.result_code);
        Debug.Log("Result Message====" + result.result_message);

        GetNoticeListModel getNoticeListModel = new GetNoticeListModel();
        getNoticeListModel.DeSerialize(dic);

        // Listeners receive the parsed notice list itself through the GetNoticeList event; loading
        // is turned off after posting.
        this.PostEvent(eEventID.GetNoticeList, getNoticeListModel._notice_list);
        
        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
    }

    //Notice Detail
    public void GetNoticeDetailResponse(int noticeId)
    {
        // The notice id is appended after the endpoint text, e.g. id 42 adds "42". No loading
        // indicator is set here, and abort or timeout replies do nothing in the callback.
        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_NOTICE_DETAIL_DATA) + "{0}", noticeId)), HTTPMethods.Get, OnNoticeDetailFinished);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }

    void OnNoticeDetailFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);
                    OnGetNoticeDetailSuccess(response.DataAsText);

                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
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
    public void OnGetNoticeDetailSuccess(string response)
    {
        var dic = Json.Deserialize(response) as Dictionary<string, object>;

        GetResultModel result = new GetResultModel();
        result.DeSerialize(dic);
        Debug.Log("Result Code====" + result.result_code);
        Debug.Log("Result Message====" + result.result_message);

        GetNoticeDetailModel getNoticeDetailModel = new GetNoticeDetailModel();
        getNoticeDetailModel.DeSerialize(dic);

        // The event is posted before the text fields are filled.
        this.PostEvent(eEventID.GetNoticeDetail, getNoticeDetailModel);

        Notice.text = getNoticeDetailModel._notice_Detail_Notice;
        Title.text = getNoticeDetailModel._notice_Detail_Title;
        // Only the part before the first space is shown: a value "A B" shows "A", and a value with
        // no space is shown whole.
        string[] stSplit = getNoticeDetailModel._notice_Detail_CreateAt.Split(' ');
        CreatedAt.text = stSplit[0];
    }

	
	public void ShowResponse(WWW www, string jsonName) {
		
        // Logs the given name followed by the WWW body text.
        Debug.Log(jsonName + www.text);
    }

	public void GetImportantNoticeResponse()
	{
		// Takes no parameters; the endpoint text is used as the whole URL.
		HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_IMPORTANT_DATA))), HTTPMethods.Get, OnNoticeImportantFinished);
		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
	}
	void OnNoticeImportantFinished(HTTPRequest request, HTTPResponse response)
	{
		switch (request.State)
		{
			case HTTPRequestStates.Finished:
				if (response.StatusCode < 400)
				{
					OnGetImportantNoticeSuccess(response.DataAsText);

				}
				else
				{
					SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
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

    //Get Notice Important Response
    public void OnGetImportantNoticeSuccess(string response)
	{
        var dic = Json.Deserialize(response) as Dictionary<string, object>;

        GetResultModel result = new GetResultModel();
        result.DeSerialize(dic);
        Debug.Log("Result Code====" + result.result_code);
        Debug.Log("Result Message====" + result.result_message);

        // Unlike the detail reply, no event is posted here and CreatedAt is shown whole.
        GetImportantlModel getNoticeDetailModel = new GetImportantlModel();
        getNoticeDetailModel.DeSerialize(dic);

        Title.text = getNoticeDetailModel._important_Title;
        CreatedAt.text = getNoticeDetailModel._important_CreateAt;
        Notice.text = getNoticeDetailModel._important_Notice;
    }



    /// <summary>
    /// Serializable data holder mirroring the notice Text fields; NoticeDetail is the list of it,
    /// and the shown handlers only clear that list.
    /// </summary>
    [Serializable]
    public class GetNoticeDetail
    {
        public int Id;
        public string Notice;
        public string CreatedAt;
        public string Title;
        public string Url;
    }
}
