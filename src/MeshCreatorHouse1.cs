/*
 * Plays back a sequence of pre-read mesh frames as child objects under parent. Each frame is a
 * list of MeshData. UpdateMesh reuses existing children and refills their meshes, destroys surplus
 * children, and creates new ones from the prefab through CreateMesh. Update waits for a delay set
 * on the scrollbar. It then shows frame n from the static MeshReadHouse1.meshsp once the reader
 * has published that frame through readNum and 0.1·n seconds of playback have passed. Start, end
 * and timing error are shown on UI texts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MeshCreatorHouse1 : MonoBehaviour {
	public Material material;
	public GameObject prefab;
	public Transform parent;
	public Camera camera;
	public GameObject scrollbar;
	public GameObject SCT;
	public GameObject ST;
	public GameObject ET;
	public GameObject ERT;
	public static int nowNum=0;
	public static float timeR=0.0f;
	public static int readNum=0;
	private float time=0;
	private float times = 0f;
	private float timee;
	private float timeStart;
	private float timeEnd;
	private bool isStarted=false;
	private int p = 1;
	private int n=1;
	// Use this for initialization
	void Start () {
		// Scrollbar values run from 0 to 1 and are scaled by 3 in Update, so this sets an initial
		// delay of 1.5 seconds.
		scrollbar.GetComponent<Scrollbar>().value=0.5f;
	}
	/// <summary>
	/// One submesh of a frame: vertex positions and the triangle index list that refers into them.
	/// </summary>
	public class MeshData{
		public Vector3[] vertices;
		public int[] triangles;
		public MeshData (Vector3[] v,int[] t){
			vertices=v;
			triangles=t;
		}
	}
	public void CreateMesh(List<MeshData> meshs){
		for (int i = 0; i < meshs.Count; i++) {
			GameObject child=Instantiate(prefab);
			child.transform.parent=parent;
			child.transform.localPosition=new Vector3(0,0,0);
			child.transform.localScale=new Vector3(1,1,1);
			Mesh mesh = new Mesh();
			child.transform.GetComponent<MeshFilter>(); 
			if(!child.transform.GetComponent<MeshFilter>() || !child.transform.GetComponent<MeshRenderer>()) 
			{ 
				child.transform.gameObject.AddComponent<MeshFilter>(); 
				child.transform.gameObject.AddComponent<MeshRenderer>(); 
			} 
			child.transform.GetComponent<MeshFilter>().mesh = mesh; 
			mesh.name = "STLMesh";
			mesh.vertices = meshs[i].vertices;
			mesh.triangles = meshs[i].triangles;
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
			child.transform.gameObject.GetComponent<Renderer>().material = material;
			// The prefab must carry a WaterRipplesHouse component; otherwise GetComponent returns
			// null and this call throws.
			child.GetComponent<WaterRipplesHouse>().OnMeshCreated();
		}
	}
	public void UpdateMesh(List<MeshData> meshs){
		if (parent.childCount == 0) {
			CreateMesh (meshs);
		} else {
			// Children and meshes are paired by index up to the smaller of the two counts.
			int temp = parent.childCount <= meshs.Count ? parent.childCount : meshs.Count;
			for (int i = 0; i < temp; i++) {
				Mesh mesh = parent.GetChild (i).GetComponent<MeshFilter> ().mesh;
				// Emptying triangles first lets a shorter vertex array be assigned without the old
				// indices pointing past its end.
				mesh.triangles = new int[0];
				mesh.vertices = meshs [i].vertices;
				mesh.triangles = meshs [i].triangles;
				mesh.RecalculateNormals ();
				mesh.RecalculateBounds ();
			}
			if (temp < parent.childCount) {
				// Destroy is delayed until after the current Update loop, so childCount stays the
				// same while this loop runs.
				for (int i = temp; i < parent.childCount; i++) {
					Destroy (parent.GetChild (i).gameObject);
				}
			}
			if (temp < meshs.Count) {
				List<MeshData> temps = new List<MeshData> ();
				for (int i = temp; i < meshs.Count; i++) {
					temps.Add (meshs [i]);
				}
				CreateMesh (temps);
			}
		}
	}
	void Update(){
		timeR += Time.deltaTime;
		time+=Time.deltaTime;
		SCT.GetComponent<Text> ().text = "" + scrollbar.GetComponent<Scrollbar>().value*3.0f;
		ST.GetComponent<Text> ().text = "Start:" + timeStart;
		ET.GetComponent<Text> ().text = "End:" + timeEnd;
		// Error is how far the span from showing frame 1 to the latest frame exceeds 50 seconds,
		// the nominal length of 500 frames at 0.1 s each.
		ERT.GetComponent<Text> ().text = "Error:" + (timeEnd - timeStart-50.0f);
		if(time>scrollbar.GetComponent<Scrollbar>().value*3.0f){
			times += Time.deltaTime;
			timee += Time.deltaTime;
			// Frame n is shown only after MeshReadHouse1 has loaded it and 0.1*n seconds have
			// passed since the delay ended; for example, frame 10 waits until times reaches 1.0.
			if (readNum >= n&&times >= 0.1f*n&& n <501) {
				if (n == 1) {
					timeStart = time;
				}
				UpdateMesh (MeshReadHouse1.meshsp[n]);
				print (time+"_"+n);
				n++;
				timeEnd = time;
				// After frame 500 the result is printed once, and n moves past 501 so this block
				// does not run again until Reset or Reload.
				if (n == 501) {
					print("error"+(timeEnd-timeStart-50.0f));
					if (timeEnd-timeStart-50.0f<0.1f) {
						print ("OK!");
					} else {
						print ("BAD!");
					}
					n++;
				}
			}
		}
	}
	public void Reset(){
		time=0.0f;
		times=0.0f;
		isStarted=false;
		n = 1;
	}
	/// <summary>
	/// Works like Reset but also sets MeshReadHouse1.k back to 1, so the reader loads every file
	/// again; readNum is left unchanged.
	/// </summary>
	public void Reload(){
		MeshReadHouse1.k=1;
		time=0.0f;
		times=0.0f;
		isStarted=false;
		n = 1;
	}
	private void removeChild(Transform targetParent){
		List<GameObject> childList=new List<GameObject>();
		for (int i = 0; i < targetParent.childCount; i++) {
			childList.Add(targetParent.GetChild(i).gameObject);
		}
		foreach(GameObject a in childList){
			Destroy(a);
		}
	}
}
