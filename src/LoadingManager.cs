/*
 * While this component is enabled, shows a spinning Navit object, switches on the LOADING light
 * and enables the mobility camera. It hides Navit and turns the light off again when disabled.
 */
using UnityEngine;

public class LoadingManager : SingletonMonoBehaviour<LoadingManager> {
	public Transform Navit;
	public float NavitSpeed;
	private Vector3 m_vRotNavit;

	void OnEnable () 
	{
        Navit.transform.localEulerAngles = new Vector3(-15, 0, 0);
        // The rotation is applied per frame, not scaled by time. For example, a NavitSpeed of 2
        // turns Navit by -20 degrees about y every frame.
        m_vRotNavit = new Vector3(0f, -NavitSpeed * 10f, 0f);

        SingletonMonoBehaviour<LightManager>.Instance.SimpleLight(eLIGHTTYPE.LOADING, true);

        Navit.gameObject.SetActive(true);

        SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = true;

    }

	void OnDisable () 
	{
        SingletonMonoBehaviour<LightManager>.Instance.SimpleLight(eLIGHTTYPE.LOADING, false);

        Navit.gameObject.SetActive(false);
    }
	
	void Update ()
    {
        Navit.Rotate (m_vRotNavit);
	}
}
