/*
 * Times how long it takes to load `number` frame prefabs from Resources/WaterOBJ500, unloading
 * unused assets and forcing a garbage collection before each load. It prints the total wall-clock
 * seconds after the last load.
 */
using UnityEngine;
using System;
public class TEST : MonoBehaviour {
	public int number = 100;
	private GameObject obj;
	private float Nts;
	private float Ntmm;
	private float Ets;
	private float Etmm;
	private int Ntm;
	private int Etm;
	private int NtM;
	private int EtM;
	private int ner;
	private float time;
	private float times= 0f;
	private float timee;
	private float timeStart;
	private float timeStartt;
	private float timeEnd;
	/// <summary>
	/// Frames are stored at indices 1 to number, so number must stay below 999.
	/// </summary>
	private GameObject[] loadedFrames=new GameObject[999];

	// Use this for initialization
	void Start () {
		for (int i=1;i<number+1;i++) {
			if (i == 1) {
				Ntm = System.DateTime.Now.Minute;
				timeStartt = System.DateTime.Now.Second + System.DateTime.Now.Millisecond / 1000.0f;
				timeStart = time;
			}
			Debug.Log(i);
			string preFilePath = "isofile00";

			if (i / 10 < 1) {
				preFilePath = preFilePath + "00" + i;
			} else if (i / 100 < 1) {
				preFilePath = preFilePath + "0" + i;
			} else {
				preFilePath += "" + i;
			}
			Resources.UnloadUnusedAssets ();
			GC.Collect();
			loadedFrames [i] = Resources.Load ("WaterOBJ500/" + preFilePath) as GameObject;


			if (i < number+1) {
				Etm = System.DateTime.Now.Minute;
				// Seconds since the first load, from the seconds and milliseconds fields, adding
				// 60 per minute change: 58.5 s in minute 10 to 2.25 s in minute 11 gives 2.25 -
				// 58.5 + 60 = 3.75.
				timeEnd = System.DateTime.Now.Second + System.DateTime.Now.Millisecond / 1000.0f - timeStartt;
				if((Etm-Ntm)>0){
					timeEnd =timeEnd+ 60*(Etm-Ntm);
				}
			}
			if (i == number) {
				print (timeEnd);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
