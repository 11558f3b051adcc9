using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// Example of the mesh components: scenes that hold them as the engine's would, the player loop, and
// what they computed printed. In the scene StlLoad, RuntimeStlLoader loads each STL file named on the
// command line (each mesh's counts), MeshCreatorSTL takes each loaded mesh and PointToGps gives its
// centre's longitude and latitude; MeshCreator2 builds its grid and CombineScript combines its
// children. With -C FOLDER the frame components then run in FOLDER, a scene each, as their code reads
// and writes Assets/Resources/... from the working folder: STLPreprocessor, MeshReadHouse1 with
// MeshCreatorHouse1, MeshCreatorHouse2.
public static class StlLoad
{
	static readonly ErrorWatch errors = new ErrorWatch();

	public static int Main(string[] args)
	{
		Console.SetError(errors);
		string folder = args.Length > 1 && args[0] == "-C" ? args[1] : null;
		Player.RegisterScene("StlLoad", BuildStlLoad);
		Player.RegisterScene("STLPreprocessor", () => new GameObject("STLPreprocessor").AddComponent<STLPreprocessor>());
		Player.RegisterScene("House1", BuildHouse1);
		Player.RegisterScene("House2", BuildHouse2);
		UnityEngine.SceneManagement.SceneManager.LoadScene("StlLoad");
		Player.Frame();
		Print("MeshCreator2", GameObject.Find("Grid").GetComponent<MeshFilter>().sharedMesh);
		Transform combine = GameObject.Find("Combine").transform;
		int children = 0;
		for (int i = 0; i < combine.childCount; i++)
		{
			children += combine.GetChild(i).GetComponent<MeshFilter>().sharedMesh.vertexCount;
		}
		Print("CombineScript (children " + children + " vertices)", combine.GetComponent<MeshFilter>().sharedMesh);
		GameObject piece = GameObject.Find("StlPiece");
		MeshCreatorSTL creator = GameObject.FindObjectOfType<MeshCreatorSTL>();
		for (int f = folder != null ? 2 : 0; f < args.Length; f++)
		{
			string file = args[f];
			GameObject parent = RuntimeStlLoader.getInstance().loadStlToScene(file, piece, null);
			Player.Frame();
			for (int i = 0; parent != null && i < parent.transform.childCount; i++)
			{
				Mesh mesh = parent.transform.GetChild(i).GetComponent<MeshFilter>().sharedMesh;
				Print(file, mesh);
				creator.CreateMesh(mesh.vertices, mesh.triangles);
				Print(file + ": MeshCreatorSTL", creator.GetComponent<MeshFilter>().sharedMesh);
				Vector2 lonLat = PointToGps.Instance.GetLatitudeLongitude(mesh.bounds.center);
				Console.WriteLine(file + ": centre " + mesh.bounds.center + " at longitude " + lonLat.x + ", latitude " + lonLat.y);
			}
		}
		if (folder == null)
		{
			return 0;
		}

		Directory.SetCurrentDirectory(folder);
		Run("STLPreprocessor", 0f, null);
		string written = "Assets/Resources/stlfiles2_500steps_preprocessed";
		string[] files = Directory.Exists(written) ? Directory.GetFiles(written, "*.dat") : new string[0];
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string file in files)
		{
			Console.WriteLine(file + ": " + new FileInfo(file).Length + " bytes");
		}
		// The scrollbar's 1.5 s delay, then 500 frames at 0.1 s.
		Run("House1", 55f, "HouseFrames");
		foreach (Text text in GameObject.Find("Canvas").GetComponentsInChildren<Text>())
		{
			Console.WriteLine("MeshCreatorHouse1 " + text.name + ": " + text.text);
		}
		// 11 frames loaded at 0.05 s, then shown at 0.5 s.
		Run("House2", 7f, "House2Frames");
		return 0;
	}

	static void Print(string what, Mesh mesh)
	{
		Console.WriteLine(what + ": " + mesh.vertexCount + " vertices, " + mesh.triangles.Length / 3 + " triangles");
	}

	// Loads the scene and runs its frames for that much game time, or until a frame logs an error (an
	// Update that fails fails again every frame); prints each change of the meshes under parent.
	static void Run(string scene, float seconds, string parent)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
		errors.Seen = false;
		string shown = "";
		do
		{
			Player.Frame();
			Transform frames = parent != null ? GameObject.Find(parent).transform : null;
			var counts = new StringBuilder();
			for (int i = 0; frames != null && i < frames.childCount; i++)
			{
				Mesh mesh = frames.GetChild(i).GetComponent<MeshFilter>().sharedMesh;
				counts.Append(" " + frames.GetChild(i).name + " " + mesh.vertexCount + " vertices, " + mesh.triangles.Length / 3 + " triangles;");
			}
			if (counts.ToString() != shown)
			{
				Console.WriteLine(parent + " at " + Time.timeSinceLevelLoad.ToString("0.00") + " s:" + (shown = counts.ToString()));
			}
		}
		while (Time.timeSinceLevelLoad < seconds && !errors.Seen);
	}

	// The loader and the piece that each loaded mesh is placed on a copy of; the holder of one mesh
	// and the point converter; the grid; the combiner, with two shapes under it.
	static void BuildStlLoad()
	{
		new GameObject("StlLoader").AddComponent<RuntimeStlLoader>();
		new GameObject("StlPiece", typeof(MeshFilter), typeof(MeshRenderer));
		new GameObject("MeshCreatorSTL").AddComponent<MeshCreatorSTL>().material = new Material();
		new GameObject("PointToGps").AddComponent<PointToGps>();
		new GameObject("Grid", typeof(MeshFilter), typeof(MeshRenderer)).AddComponent<MeshCreator2>().material = new Material();
		var combine = new GameObject("Combine").AddComponent<CombineScript>();
		combine.targetMaterial = new Material();
		GameObject.CreatePrimitive(PrimitiveType.Cube).transform.SetParent(combine.transform, false);
		GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		sphere.transform.SetParent(combine.transform, false);
		sphere.transform.localPosition = new Vector3(2, 0, 0);
	}

	// The reader and the player of the 500 frames: the prefab (off, under Prefabs) whose copies show
	// them under HouseFrames, the camera, and the delay scrollbar and four texts on the canvas.
	static void BuildHouse1()
	{
		new GameObject("MeshReadHouse1").AddComponent<MeshReadHouse1>();
		var house = new GameObject("MeshCreatorHouse1").AddComponent<MeshCreatorHouse1>();
		house.material = new Material();
		house.prefab = Prefab();
		house.parent = new GameObject("HouseFrames").transform;
		house.camera = new GameObject("Main Camera").AddComponent<Camera>();
		var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
		house.scrollbar = new GameObject("Scrollbar", typeof(RectTransform), typeof(Scrollbar));
		house.scrollbar.transform.SetParent(canvas.transform, false);
		house.SCT = GameStart.UIText(canvas, "SCT").gameObject;
		house.ST = GameStart.UIText(canvas, "ST").gameObject;
		house.ET = GameStart.UIText(canvas, "ET").gameObject;
		house.ERT = GameStart.UIText(canvas, "ERT").gameObject;
	}

	// The player of the 11 frames, with its prefab and the parent of the copies.
	static void BuildHouse2()
	{
		var house = new GameObject("MeshCreatorHouse2").AddComponent<MeshCreatorHouse2>();
		house.material = new Material();
		house.prefab = Prefab();
		house.parent = new GameObject("House2Frames").transform;
	}

	// The frames' prefab: a mesh, its renderer and the ripples.
	static GameObject Prefab()
	{
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		var prefab = new GameObject("Water", typeof(MeshFilter), typeof(MeshRenderer), typeof(WaterRipplesHouse));
		prefab.transform.SetParent(prefabs.transform, false);
		return prefab;
	}

	// Standard error, noting that something was written to it (an error or exception).
	sealed class ErrorWatch : TextWriter
	{
		readonly TextWriter err = Console.Error;
		public bool Seen;

		public override Encoding Encoding { get { return err.Encoding; } }

		public override void Write(char value)
		{
			Seen = true;
			err.Write(value);
		}

		public override void Write(string value)
		{
			Seen = true;
			err.Write(value);
		}
	}
}
