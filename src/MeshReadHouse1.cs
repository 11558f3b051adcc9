/*
 * Reads up to 500 preprocessed frame files from WaterSTL500_preprocessed, one per Update call,
 * into the static array meshsp at index k. After each file it publishes k through
 * MeshCreatorHouse1.readNum, which lets playback show that frame, and prints the sub-second time
 * since the previous read. Setting k back to 1, as MeshCreatorHouse1.Reload does, starts the
 * reading over.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
public class MeshReadHouse1 : MonoBehaviour {
	private Vector3[] vertices=new Vector3[999999];
	private float time;
	private int a;
	private int a1;
	private int b;
	private int b1;
	private int c;
	private int c1;
	private int ds;
	private int es;
	private int numa;
	private int numOfVertex;
	private int[] triangles;
	private BinaryReader reader;
	private int numOfTriangles;
	private List<MeshCreatorHouse1.MeshData> meshs;
	public static List<MeshCreatorHouse1.MeshData>[] meshsp=new List<MeshCreatorHouse1.MeshData>[999];
	public static int k=1;
	private float r1;
	private float r2;
	private float re;
	private int v;
	private float x;
	private float y;
	private float z;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(k<501){
			string preFilePath = "isofile00";

			if (k / 10 < 1) {
				preFilePath = preFilePath + "00" + k;
			} else if (k / 100 < 1) {
				preFilePath = preFilePath + "0" + k;
			} else {
				preFilePath += "" + k;
			}
			BinaryReader reader = new BinaryReader(
				File.Open("Assets/Resources/WaterSTL500_preprocessed/"+preFilePath+".dat", FileMode.Open));
			List<MeshCreatorHouse1.MeshData> meshs=new List<MeshCreatorHouse1.MeshData>();
			while(reader.BaseStream.Position!=reader.BaseStream.Length){
				int vertexCount=reader.ReadInt32();
				if (vertexCount != 0) {
					Vector3[] vertices=new Vector3[vertexCount];
					// The three loops split the vertexCount records into consecutive ranges; for
					// vertexCount=10 they read 3, 3 and 4 records. Each record's own index decides
					// where it lands.
					for(int i=0;i<vertexCount/3;i++){
						int index=reader.ReadInt32();
						float x=reader.ReadSingle();
						float y=reader.ReadSingle();
						float z=reader.ReadSingle();
						vertices[index]=new Vector3(z,y,x);
					}
					for(int i=vertexCount/3;i<vertexCount*2/3;i++){
						int index=reader.ReadInt32();
						float x=reader.ReadSingle();
						float y=reader.ReadSingle();
						float z=reader.ReadSingle();
						vertices[index]=new Vector3(z,y,x);
					}
					for(int i=vertexCount*2/3;i<vertexCount;i++){
						int index=reader.ReadInt32();
						float x=reader.ReadSingle();
						float y=reader.ReadSingle();
						float z=reader.ReadSingle();
						vertices[index]=new Vector3(z,y,x);
					}
					int triangleCount=reader.ReadInt32();
					int[] triangles=new int[triangleCount];
					for(int i=0;i<triangleCount;i++){
						triangles[i]=reader.ReadInt32();
					}
					meshs.Add(new MeshCreatorHouse1.MeshData(vertices,triangles));
				
				}
			}
			meshsp [k] = meshs;
			reader.Close ();
			// Only the millisecond part of the clock is used: with r2=950 and r1=120, re is -830 +
			// 1000 = 170, printed as 0.17. A read that takes over a second shows only its
			// remainder.
			r1 = System.DateTime.Now.Millisecond;
			re=r1-r2;
			if (re < 0.0f) {
				re += 1000f;
			}
			r2 = r1;
			print (re/1.0f/1000f+"__"+k);
			MeshCreatorHouse1.readNum = k;
			k++;
		}
	}
}
