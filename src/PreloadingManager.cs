/*
 * Shows a loading screen while the "Main" scene loads in the background with its activation held
 * back. Start caps the frame rate at 30 and runs Preloading, which downloads the listed asset
 * bundles one at a time only when the stored userId is 0. It then fills the gauge to 100%, waits
 * one second and lets the scene switch. Meanwhile, Update spins Navit each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PreloadingManager : MonoBehaviour {

	public Transform Navit;
	public UnityEngine.UI.Image Guage;
	public UnityEngine.UI.Text Raito;
	public RectTransform PercentRectTrans;
	public float NavitSpeed;
    public GameObject CompletePanel;
	private Vector3 m_vRotNavit;
    private AsyncOperation m_Async;
	
	private DownLoadAssetbundle m_DownLoadAssetbundle;
	
	string urlPath = "https://assets.example/assets/android/";

	public IEnumerator Preloading(){

		m_Async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Main");
        // Holding activation back keeps the scene from switching until the downloads and the final
        // one-second display are done.
        m_Async.allowSceneActivation = false;
        Raito.text = "0";
        PercentRectTrans.anchoredPosition = new Vector2(35f, 37.5f);

        // PlayerPrefs.GetInt returns 0 for a missing key too; each download is awaited before the
        // next begins.
        if(PlayerPrefs.GetInt("userId")==0)
        foreach (string name in SingletonMonoBehaviour<DownLoadAssetbundle>.Instance.downLoadAssetName)
		{
			yield return StartCoroutine(SingletonMonoBehaviour<DownLoadAssetbundle>.Instance.DownFile(urlPath, name));

		}
        Guage.fillAmount = 1;
        Raito.text = "100";
        PercentRectTrans.anchoredPosition = new Vector2(70f, 37.5f);
        yield return new WaitForSeconds(1f);
        m_Async.allowSceneActivation = true;
	}
	public void Animation()
	{
		Navit.Rotate (m_vRotNavit);
	}
	void OnEnable(){
		m_DownLoadAssetbundle = gameObject.transform.GetComponent<DownLoadAssetbundle>();
		
		Navit.transform.position = Vector3.zero;
		Navit.transform.eulerAngles = new Vector3 (-15, 0, 0);
        // Applied once per frame without deltaTime, e.g. a NavitSpeed of 2 turns Navit -20 degrees
        // around Y per frame.
        m_vRotNavit = new Vector3(0, -NavitSpeed * 10, 0);
        Navit.gameObject.SetActive(true);
	}
	void Start () {
        Application.targetFrameRate = 30;

        StartCoroutine(Preloading());
	}
	
	void Update () {
		Animation ();
	}
}
