/*
 * Requests recorded vehicles near the player's own vehicle and hands the server's reply to
 * MobilmoManager to rebuild them. GetNearmobResponse marks MyPageManager as changing, reads the
 * vehicle's local position, and sends it with a record count as a GET query through APIManager.
 * OnGetNearmobRequestFinished sorts the outcome, and only a success reaches OnGetNearmobSuccess,
 * which runs recordingRecreateMobility as a coroutine on this object.
 */
using UnityEngine;
using System;
using MiniJSON;
using BestHTTP;

public class ApiNearmobManager : SingletonMonoBehaviour<ApiNearmobManager>
{
    /// <summary>
    /// Count of records asked for; it is overwritten with "3" on every call before the query is
    /// built.
    /// </summary>
    public string RecMobNum;
	public int createdUserId;

	public void GetNearmobResponse()
	{
		// Set before any request is sent; nothing in this class sets it back.
		SingletonMonoBehaviour<MyPageManager>.Instance.isChangingMypage=true; //isChangingをtrue
		float sx;float sy;float sz;
		// マイモビリティの座標を取り出す
		if(SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj != null)
		{
		    sx = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.localPosition.x;
		    sy = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.localPosition.y;
		    sz = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.localPosition.z;
		}
		else 
		{
            // Without a vehicle object the query uses (1, 1, 1) as the start point.
            sx = 1.0f;
            sy = 1.0f;
            sz = 1.0f;
        }

		float startPointX = sx;
		float startPointY = sy;
		float startPointZ = sz;

        RecMobNum = "3";

		// Floats are joined with their default ToString, so the text follows the current culture;
		// e.g. a position of (2.5, 0, -1) gives startPointX=2.5&startPointY=0&startPointZ=-1&num=3
		// where the decimal separator is a point.
		string parameter = 	"startPointX="+startPointX+
							"&startPointY="+startPointY+
							"&startPointZ="+startPointZ+
							"&num="+RecMobNum;
		// The parameter text is appended straight after the endpoint text returned by getWWWApi.
		HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_NEARMOB_DATA) + "{0}", parameter)), HTTPMethods.Get, OnGetNearmobRequestFinished);
		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
	}

	/// <summary>
	/// Only a status under 400 goes on to rebuild vehicles; aborted and timed-out requests fall
	/// through after clearing the loading state.
	/// </summary>
	void OnGetNearmobRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		switch (request.State)
		{
			case HTTPRequestStates.Finished:
				if (response.StatusCode < 400)
				{
					Debug.LogError("成功" + response.DataAsText);
					OnGetNearmobSuccess(response.DataAsText);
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

	private void OnGetNearmobSuccess(string response)
	{
        // The coroutine is started on this object, so it stops if this object is disabled or
        // destroyed.
        StartCoroutine(SingletonMonoBehaviour<MobilmoManager>.Instance.recordingRecreateMobility(response));
    }

}
