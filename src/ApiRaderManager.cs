/*
 * Asks the server for vehicles of a rader type and hands the reply to MobilmoManager to rebuild
 * them. GetRaderResponse sends a GET query with the type id and a count of 20 through APIManager.
 * OnGetRaderRequestFinished starts reCreateMyMobilmo with the body and true on success, and clears
 * loading on a status of 400 or more, an abort or a timeout. The private coroutine
 * WaitCreateRaderMobilmo separately places one instance of raderMobilmoObj per slot in
 * raderAreaPos, half a second apart.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MiniJSON; // 20170923 追加
using BestHTTP;

public class ApiRaderManager : SingletonMonoBehaviour<ApiRaderManager>
{
	// 20170919 実査に取得したAreaを固定値として持つ
    [SerializeField] public Transform[] raderAreaPos;

	// RaderMobilityを生成するGameObject
    [SerializeField] public GameObject raderMobilmoObj;

	// RaderMobilityを生成する場所の座標
    [SerializeField] public Transform raderArea;

	// Raderに表示するMobilityのカウンタ
    [SerializeField] public int raderMobCnt;

    [HideInInspector]
    public List<GameObject> raderObjList = new List<GameObject>();

    [SerializeField]
    public int selectedModId;

    // Createing RaderMobilmo
    private IEnumerator WaitCreateRaderMobilmo()
    {
        while (raderMobCnt < raderAreaPos.Length)
        {
            GameObject obj = Instantiate(raderMobilmoObj);
            // Parent is set before the local position, rotation and scale, so those values are
            // taken in raderArea's space.
            obj.transform.parent = raderArea;
            obj.transform.localPosition = raderAreaPos[raderMobCnt].localPosition;
            obj.transform.localRotation = Quaternion.Euler(8.0f, 0.0f, 50.0f);
            obj.transform.localScale = new Vector3(50.0f, 50.0f, 50.0f);

            // The counter moves on after the wait, e.g. with four slots and a counter of 0 the
            // fourth instance appears 1.5 seconds after the first.
            yield return new WaitForSeconds(0.5f);

            raderMobCnt++;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {

        }
    }

    public void GetRaderResponse(int raderTypeId)
	{
        // The query becomes raderTypeId=<id>&num=20, e.g. type 3 gives raderTypeId=3&num=20.
        int num = 20;
		string parameter =	"raderTypeId="+raderTypeId+
                            "&num="+ num;
		HTTPRequest request = new HTTPRequest(new System.Uri(string.Format(WWWConst.getWWWApi(WWWConst.WWWLIST.API_GET_RADER_DATA) + "{0}", parameter)), HTTPMethods.Get, OnGetRaderRequestFinished);
		SingletonMonoBehaviour<APIManager>.Instance.SendHeaerApiToServer(request);
	}

	void OnGetRaderRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		switch (request.State)
		{
			case HTTPRequestStates.Finished:
				if (response.StatusCode < 400)
				{
					Debug.LogError("成功" + response.DataAsText);
                    StartCoroutine(SingletonMonoBehaviour<MobilmoManager>.Instance.reCreateMyMobilmo(response.DataAsText, true));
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
}
