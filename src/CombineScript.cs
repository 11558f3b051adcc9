using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CombineScript : MonoBehaviour {

	public Material targetMaterial;

	//Attach this script as a parent to some game objects. The script will then combine the meshes at startup.
	void Start () {

		// Every MeshFilter below this object is gathered, including this object's own filter, so
		// its current mesh is folded into the result.
		MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
		CombineInstance[] combine = new CombineInstance[filters.Length];
		
		for (int i=0;i<filters.Length;i++) {
			
			combine[i].mesh = filters[i].sharedMesh;
			// World-space matrices are baked into the vertices, so this object should sit at the
			// origin with no rotation or scale, or the combined mesh is offset twice.
			combine[i].transform = filters[i].transform.localToWorldMatrix;
			// Source children are hidden so each mesh is not drawn twice; if this object's own
			// filter is in the list, it is hidden too until the activation below.
			filters[i].gameObject.SetActive(false);
		}
		
		print(combine.Length);
		// A fresh Mesh is assigned first so CombineMeshes writes into a new instance rather than a
		// shared asset.
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		
		transform.gameObject.SetActive(true);

		transform.gameObject.GetComponent<Renderer>().material = targetMaterial;
	}
	
}
