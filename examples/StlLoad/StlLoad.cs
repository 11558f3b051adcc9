using System;
using UnityEngine;

// Example of the STL components: a scene with RuntimeStlLoader on an object, the player loop, and
// each STL file named on the command line loaded with loadStlToScene; prints each mesh's counts.
public static class StlLoad
{
	public static int Main(string[] args)
	{
		Player.RegisterScene("StlLoad", BuildStlLoad);
		UnityEngine.SceneManagement.SceneManager.LoadScene("StlLoad");
		Player.Frame();
		GameObject piece = GameObject.Find("StlPiece");
		foreach (string file in args)
		{
			GameObject parent = RuntimeStlLoader.getInstance().loadStlToScene(file, piece, null);
			Player.Frame();
			for (int i = 0; parent != null && i < parent.transform.childCount; i++)
			{
				Mesh mesh = parent.transform.GetChild(i).GetComponent<MeshFilter>().sharedMesh;
				Console.WriteLine(file + ": " + mesh.vertexCount + " vertices, " + mesh.triangles.Length / 3 + " triangles");
			}
		}
		return 0;
	}

	// The loader on its own object, and the piece that each loaded mesh is placed on a copy of.
	static void BuildStlLoad()
	{
		new GameObject("StlLoader").AddComponent<RuntimeStlLoader>();
		new GameObject("StlPiece", typeof(MeshFilter), typeof(MeshRenderer));
	}
}
