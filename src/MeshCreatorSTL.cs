/*
 * Puts one mesh, built from caller-supplied vertex and triangle arrays, on this object with the
 * chosen material; UpdateMesh later swaps the data of that same mesh.
 */
using UnityEngine;

public class MeshCreatorSTL : MonoBehaviour {
	public Material material;

	void Start (){
		
	}

	public void CreateMesh(Vector3[] vertices,int[] triangles){
		Mesh mesh = new Mesh();
		transform.GetComponent<MeshFilter>();
		if(!transform.GetComponent<MeshFilter>() || !transform.GetComponent<MeshRenderer>()) 
		{
			transform.gameObject.AddComponent<MeshFilter>();
			transform.gameObject.AddComponent<MeshRenderer>();
		}

		transform.GetComponent<MeshFilter>().mesh = mesh;

		mesh.name = "STLMesh";

		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		transform.gameObject.GetComponent<Renderer>().material = material;
	}
	/// <summary>
	/// Needs a MeshFilter that already holds a mesh, as CreateMesh leaves it; triangles are cleared
	/// first so a smaller vertex array can be assigned.
	/// </summary>
	public void UpdateMesh(Vector3[] vertices,int[] triangles){
		Mesh mesh = transform.GetComponent<MeshFilter>().mesh;
		mesh.triangles = new int[0];
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}
}
