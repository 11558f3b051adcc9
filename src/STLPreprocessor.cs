/*
 * Converts binary STL files 1 to 500 into the compact .dat layout that the mesh readers load. Each
 * triangle's corners are looked up in a sorted vertex table keyed by exact coordinates, so
 * repeated corners share one index. The output holds the unique vertices followed by the triangle
 * index list.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class STLPreprocessor : MonoBehaviour {
	public Text text;
	// Use this for initialization
	void Start () {
		for (int a = 1; a < 501; a++) {
			string preFilePath = "isofile00";

			if (a / 10 < 1) {
				preFilePath = preFilePath + "00" + a;
			} else if (a / 100 < 1) {
				preFilePath = preFilePath + "0" + a;
			} else {
				preFilePath += "" + a;
			}
			Debug.Log (preFilePath);
			SortedList<Vertex, int> vertices = new SortedList<Vertex, int>(new VertexComparer());
			List<int> triangles = new List<int>();
			BinaryReader reader = new BinaryReader(
				File.Open("Assets/Resources/stlfiles2_500steps/" + preFilePath + ".stl", FileMode.Open));


			// Binary STL layout: an 80-byte header, a uint32 triangle count, then for each
			// triangle a normal, three corners and a 2-byte attribute field.
			reader.ReadBytes(80);
			uint Header_UINT32_TriangleCount = reader.ReadUInt32();

			int vertexCount = 0;
			Vertex vertex;

			BinaryWriter writer = new BinaryWriter(
				File.Open ("Assets/Resources/stlfiles2_500steps_preprocessed/" + preFilePath + ".dat", FileMode.Create));

			for (uint count = 0; count < Header_UINT32_TriangleCount; count++) {
				// Reads the facet normal and discards it.
				readVertex (reader);
				for (int c = 0; c < 3; c++) {
					vertex = readVertex (reader);
					if (!vertices.ContainsKey (vertex)) {
						vertices.Add (vertex, vertexCount);
						triangles.Add (vertexCount);
						vertexCount++;
					} else {
						triangles.Add (vertices [vertex]);
					}
				}
				reader.ReadBytes(2);
			}

			// A source with no triangles leaves the created output file empty.
			if(vertices.Count > 0)
			{
				writer.Write (vertices.Count);
				// Entries come out in coordinate order, not index order, so each one is written
				// with its index; components are written as x, z, y.
				foreach (KeyValuePair<Vertex, int> vertex2 in vertices) {
					writer.Write (vertex2.Value);
					writer.Write (vertex2.Key.x);
					writer.Write (vertex2.Key.z);
					writer.Write (vertex2.Key.y);
				}
				writer.Write (triangles.Count);
				foreach (int t in triangles) {
					writer.Write (t);
				}
			}
			reader.Close ();
			writer.Close ();
		}
	}
	private Vertex readVertex(BinaryReader reader){
		Vertex vertex = new Vertex ();
		vertex.x = reader.ReadSingle ();
		vertex.y = reader.ReadSingle ();
		vertex.z = reader.ReadSingle ();
		return vertex;
	}
}
