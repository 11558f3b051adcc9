/*
 * Loads eleven preprocessed mesh frames from disk, about one every 0.05 seconds, and shows each as
 * it arrives. It then replays the stored frames once at half-second intervals. Frames appear as
 * child objects of parent created from the prefab. UpdateMesh reuses existing children, destroys
 * extra ones and passes any additional MeshData to CreateMesh. Loaded frames are kept in meshsp,
 * driven by the counters k (file number) and p (slot).
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MeshCreatorHouse2 : MonoBehaviour {
	public Material material;
	public GameObject prefab;
	public Transform parent;
	/// <summary>
	/// Slots 0 to 10 receive the eleven frames, since p starts at 0 while k starts at 1.
	/// </summary>
	private List<MeshData>[] meshsp=new List<MeshData>[12];
	private float time=0.05f;
	private int k=1;
	private int p;
	private float timew;
	private int iw;
	private bool isStarted=false;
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
			// Children are filled from the end of the list, so the first child created gets the
			// last MeshData.
			mesh.vertices = meshs[meshs.Count-i-1].vertices;
			mesh.triangles = meshs[meshs.Count-i-1].triangles;
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
			child.transform.gameObject.GetComponent<Renderer>().material = material;
			child.GetComponent<WaterRipplesHouse>().OnMeshCreated();
		}
	}
	public void UpdateMesh(List<MeshData> meshs){
		if (parent.childCount == 0) {
			CreateMesh (meshs);
		} else {
			int temp = parent.childCount <= meshs.Count ? parent.childCount : meshs.Count;
			for (int i = 0; i < temp; i++) {
				Mesh mesh = parent.GetChild (i).GetComponent<MeshFilter> ().mesh;
				mesh.triangles = new int[0];
				mesh.vertices = meshs [i].vertices;
				mesh.triangles = meshs [i].triangles;
				mesh.RecalculateNormals ();
				mesh.RecalculateBounds ();
			}
			if (temp < parent.childCount) {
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
		timew += Time.deltaTime;
		// Countdown gate: time drops by deltaTime each frame and is reset to 0.05 after a load,
		// while k<12 limits loading to files 1 to 11.
		if(time<0.0f&k<12){
			string preFilePath = "isofile00";

			// Pads k to three digits: k=5 gives isofile00005 and k=11 gives isofile00011.
			if (k / 10 < 1) {
				preFilePath = preFilePath + "00" + k;
			} else if (k / 100 < 1) {
				preFilePath = preFilePath + "0" + k;
			} else {
				preFilePath += "" + k;
			}
			BinaryReader reader = new BinaryReader(
				File.Open("Assets/Resources/House2_preprocessed/"+preFilePath+".dat", FileMode.Open));
			List<MeshData> meshs=new List<MeshData>();
			// Each block is an int vertex count, then that many records of an int index and three
			// floats, then an int index count and that many ints; a zero count is skipped and the
			// next int is read.
			while(reader.BaseStream.Position!=reader.BaseStream.Length){
				int vertexCount=reader.ReadInt32();
				if (vertexCount != 0) {
					print (p);
					Vector3[] vertices=new Vector3[vertexCount];
					for(int i=0;i<vertexCount;i++){
						int index=reader.ReadInt32();
						float x=reader.ReadSingle();
						float y=reader.ReadSingle();
						float z=reader.ReadSingle();
						// The three stored floats are placed in reverse order, so the first
						// becomes z and the third becomes x.
						vertices[index]=new Vector3(z,y,x);
					}
					int triangleCount=reader.ReadInt32();
					int[] triangles=new int[triangleCount];
					for(int i=0;i<triangleCount;i++){
						triangles[i]=reader.ReadInt32();
					}
					meshs.Add(new MeshData(vertices,triangles));

				}
			}
			meshsp [p] = meshs;
			UpdateMesh(meshs);
			reader.Close ();
			time=0.05f;
			k++;
			p++;
		}
		// Replay starts once all eleven loads are done: every 0.5 s the next stored frame is
		// shown, and after slot 10 p is set to 0, which stops this branch.
		if (k == 12&&p>0&&timew>0.5) {
			if (iw < 11) {
				UpdateMesh (meshsp [iw]);
				iw++;
			} else {
				p = 0;
			}
			timew = 0f;
		}
		time-=Time.deltaTime;
	}
}
