/*
 * Posts two kinds of JSON records to the server: a prize award for a vehicle and an event-history
 * entry. Each send method turns a small data class into JSON with JsonUtility, keeps the text in a
 * public field, puts its UTF-8 bytes in the body of a POST, and sends it through APIManager. The
 * callbacks only log or clear the loading indicator; neither reply body is parsed.
 */
using UnityEngine;
using MiniJSON;
using BestHTTP;
using System;

public class ApiPrizedManager : SingletonMonoBehaviour<ApiPrizedManager>
{
    /// <summary>
    /// Last JSON text sent by the matching method; each call replaces it.
    /// </summary>
    public string prizedJson;
    public string eventhistoryJson;

    //Get PrizedNewJson
    public void SendPrizedRequest(int _prizedMasterId, int _mobilityId)
    {

        // JsonUtility writes the public fields by name, e.g. ids 5 and 12 become
        // {"prizedMasterId":5,"mobilityId":12}.
        prizedJson = JsonUtility.ToJson(new GetPrizedJson(_prizedMasterId, _mobilityId));

        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_PRIZED_DATA))), HTTPMethods.Post, OnPrizedRequestFinished);
        // The body is the raw UTF-8 bytes of the JSON string; no parameters go in the URL.
        request.RawData = System.Text.Encoding.UTF8.GetBytes(prizedJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }
    //Get PrizedNew Response
    void OnPrizedRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                // A status below 400 is only logged; loading is turned off only on a status of 400
                // or more.
                if (response.StatusCode < 400)
                {
                    Debug.LogError("成功" + response.DataAsText);
                }
                else
                {
                    SingletonMonoBehaviour<UIManager>.Instance.SetLoading(false);
                    Debug.LogError("失敗" + response.DataAsText);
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

    //Get EventhistoryNewJson
    public void SendEventhistoryRequest()
    {
        // The record always carries mobilityId 1, point 2 and eventId 3; the method takes no
        // arguments.
        eventhistoryJson = JsonUtility.ToJson(new GetEventhistoryJson(1, 2, 3));

        HTTPRequest request = new HTTPRequest(new Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_POST_EVENTHISTORY_DATA))), HTTPMethods.Post, OnEventHistoryFinished);
        request.RawData = System.Text.Encoding.UTF8.GetBytes(eventhistoryJson);
        SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
    }
    //Get Eventhistory Response
    void OnEventHistoryFinished(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                // A status below 400 does nothing further.
                if (response.StatusCode < 400)
                {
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

    /// <summary>
    /// Field names are the JSON keys sent, so renaming them changes the request body.
    /// </summary>
    public class GetPrizedJson
    {
        public int prizedMasterId;
        public int mobilityId;

        public GetPrizedJson(int _prizedMasterId, int _mobilityId)
        {
            prizedMasterId = _prizedMasterId;
            mobilityId = _mobilityId;
        }
    }

    /// <summary>
    /// Constructor arguments come in the order mobility id, point, event id, matching the fields
    /// and their JSON keys.
    /// </summary>
    public class GetEventhistoryJson
    {
        public int mobilityId;
        public int point;
        public int eventId;

        public GetEventhistoryJson(int _mobilityId, int _point, int _eventId)
        {
            mobilityId = _mobilityId;
            point = _point;
            eventId = _eventId;
        }
    }

}
