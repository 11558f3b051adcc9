/*
 * Groups seven scene GameObjects in one serializable holder so a single MonoBehaviour field
 * exposes them together in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class AreaObjs
{
	public GameObject PartsArea;
	public GameObject StartObjArea;
	public GameObject StartArea;
	public GameObject MobilityArea;
	public GameObject CreateArea;
	public GameObject MiniMapArea;
	public GameObject MyPageArea;
}

public class CameraAreaMonitor : MonoBehaviour {
	public AreaObjs AreaObjs;
}
