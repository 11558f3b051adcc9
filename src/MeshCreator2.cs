/*
 * Builds a double-layered square grid mesh on this object. It uses two n×n vertex grids spanning x
 * and z from -0.5, joined along their four edges by side strips. Start makes a fixed 20×20 version
 * with every vertex at height 0, while CreateMesh builds the same topology with per-vertex heights
 * from a caller's array. Both paths make sure a filter and a renderer exist, fill vertices before
 * triangles, recalculate normals and bounds, then apply the material.
 */
using UnityEngine;
public class MeshCreator2 : MonoBehaviour {
	public Material material;

	void Start () {
		// Grid resolution per side; vertex spacing is 1/steps, so with 20 the coordinates run from
		// -0.5 to 0.45.
		int steps=20;
		Mesh mesh = new Mesh();
		transform.GetComponent<MeshFilter>();
		// Adds both mesh components when either is absent, so the GetComponent calls below have a
		// filter and a renderer to find.
		if(!transform.GetComponent<MeshFilter>() || !transform.GetComponent<MeshRenderer>()) 
		{
			transform.gameObject.AddComponent<MeshFilter>();
			transform.gameObject.AddComponent<MeshRenderer>();
		}

		transform.GetComponent<MeshFilter>().mesh = mesh;

		mesh.name = "MyOwnObject";
											
		// The first steps*steps entries are the upper layer and the next steps*steps the lower
		// layer at the same x,z positions; index row*steps+col addresses a grid point, and adding
		// steps*steps gives its twin.
		Vector3[] vertices = new Vector3[2*steps*steps];
		// Sized for 12 indices per grid cell (two triangles in each layer) plus 24 per edge step
		// (two triangles on each of four sides): 12*(steps-1)² + 24*(steps-1) = 12*(steps²-1), so
		// for steps=20 that is 4332 + 456 = 4788.
		int[] triangles = new int[12*(steps*steps-1)];
		int index = 0;
		for (int row = 0; row < steps; row++) {
			for (int col = 0; col < steps; col++) {
				vertices [row*steps+col].x = (1.0f / steps) * col-0.5f;
				vertices [row*steps+col].y = 0;
				vertices [row*steps+col].z = (1.0f / steps) * row-0.5f;
				vertices [row*steps+col+steps*steps].x = (1.0f / steps) * col-0.5f;
				vertices [row*steps+col+steps*steps].y = 0;
				vertices [row*steps+col+steps*steps].z = (1.0f / steps) * row-0.5f;

				// Only points that have both a right and a forward neighbour start a cell, giving
				// (steps-1)² cells.
				if (col < steps - 1 && row < steps - 1) {
					triangles [index] = steps*row+col;
					triangles [index + 1] = steps*row+col+1;
					triangles [index + 2] = steps*(row+1)+col;
					triangles [index + 3] = steps*(row+1)+col+1;
					triangles [index + 4] = steps*row+col+1;
					triangles [index + 5] = steps*(row+1)+col;

					// The same two triangles with every index offset by steps*steps, built on the
					// lower layer in the same winding order.
					triangles [index + 6] = steps*row+col+steps*steps;
					triangles [index + 7] = steps*row+col+1+steps*steps;
					triangles [index + 8] = steps*(row+1)+col+steps*steps;
					triangles [index + 9] = steps*(row+1)+col+1+steps*steps;
					triangles [index + 10] = steps*row+col+1+steps*steps;
					triangles [index + 11] = steps*(row+1)+col+steps*steps;
					index += 12;
				}
			}
		}
		// Closes the four edges: each step i joins a segment of the upper layer to the matching
		// segment of the lower layer with two triangles.
		for (int i = 0; i < steps-1; i++) {
			triangles [index++] = i;
			triangles [index++] = i+1;
			triangles [index++] = steps*steps+i;
			triangles [index++] = steps*steps+i+1;
			triangles [index++] = i+1;
			triangles [index++] = steps*steps+i;

			// Far edge: row steps-1 of each layer, where 2*steps*steps-steps is the start of that
			// row in the lower layer.
			triangles [index++] = (steps - 1) * steps + i;
			triangles [index++] = (steps - 1) * steps + i+1;
			triangles [index++] = 2*steps*steps-steps + i;
			triangles [index++] = 2*steps*steps-steps + i+1;
			triangles [index++] = (steps - 1) * steps + i+1;
			triangles [index++] = 2*steps*steps-steps + i;

			// Column 0: (i+steps)*steps equals i*steps + steps*steps, the same point in the lower
			// layer.
			triangles [index++] = i*steps;
			triangles [index++] = (i+1)*steps;
			triangles [index++] = (i+steps)*steps;
			triangles [index++] = (i+steps+1)*steps;
			triangles [index++] = (i+1)*steps;
			triangles [index++] = (i+steps)*steps;

			// Column steps-1: for steps=20 and i=0 this links upper vertices 19 and 39 to lower
			// vertices 419 and 439.
			triangles [index++] = i*steps + steps - 1;
			triangles [index++] = (i+2)*steps - 1;
			triangles [index++] = (i+steps+1)*steps - 1;
			triangles [index++] = (i+steps+2)*steps - 1;
			triangles [index++] = (i+2)*steps - 1;
			triangles [index++] = (i+steps+1)*steps - 1;
		}

		mesh.vertices = vertices;
		mesh.triangles = triangles;
		// Normals are derived from the triangles, so they are computed only after both arrays are
		// assigned.
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		transform.gameObject.GetComponent<Renderer>().material = material;
	}
	/// <summary>
	/// Rebuilds the mesh with n points per side. waterHeight needs at least 2*n*n entries: the
	/// first n*n give upper-layer heights and the rest give lower-layer heights, both in row-major
	/// order.
	/// </summary>
	public void CreateMesh(int n,float[] waterHeight){
		Mesh mesh = new Mesh();
		transform.GetComponent<MeshFilter>();
		if(!transform.GetComponent<MeshFilter>() || !transform.GetComponent<MeshRenderer>()) 
		{
			transform.gameObject.AddComponent<MeshFilter>();
			transform.gameObject.AddComponent<MeshRenderer>();
		}

		transform.GetComponent<MeshFilter>().mesh = mesh;

		mesh.name = "MyOwnObject";

		Vector3[] vertices = new Vector3[2*n*n];
		int[] triangles = new int[12*(n*n-1)];
		int index = 0;
		for (int row = 0; row < n; row++) {
			for (int col = 0; col < n; col++) {
				vertices [row*n+col].x = (1.0f / n) * col-0.5f;
				vertices [row*n+col].y = waterHeight[row*n+col];
				vertices [row*n+col].z = (1.0f / n) * row-0.5f;
				vertices [row*n+col+n*n].x = (1.0f / n) * col-0.5f;
				// Reads index row*n+col+n*n, so for n=20 the lower layer takes heights 400 through
				// 799.
				vertices [row*n+col+n*n].y = waterHeight[row*n+col+n*n];
				vertices [row*n+col+n*n].z = (1.0f / n) * row-0.5f;

				if (col < n - 1 && row < n - 1) {
					triangles [index] = n*row+col;
					triangles [index + 1] = n*row+col+1;
					triangles [index + 2] = n*(row+1)+col;
					triangles [index + 3] = n*(row+1)+col+1;
					triangles [index + 4] = n*row+col+1;
					triangles [index + 5] = n*(row+1)+col;

					triangles [index + 6] = n*row+col+n*n;
					triangles [index + 7] = n*row+col+1+n*n;
					triangles [index + 8] = n*(row+1)+col+n*n;
					triangles [index + 9] = n*(row+1)+col+1+n*n;
					triangles [index + 10] = n*row+col+1+n*n;
					triangles [index + 11] = n*(row+1)+col+n*n;
					index += 12;
				}
			}
		}
		for (int i = 0; i < n-1; i++) {
			triangles [index++] = i;
			triangles [index++] = i+1;
			triangles [index++] = n*n+i;
			triangles [index++] = n*n+i+1;
			triangles [index++] = i+1;
			triangles [index++] = n*n+i;

			triangles [index++] = (n - 1) * n + i;
			triangles [index++] = (n - 1) * n + i+1;
			triangles [index++] = 2*n*n-n + i;
			triangles [index++] = 2*n*n-n + i+1;
			triangles [index++] = (n - 1) * n + i+1;
			triangles [index++] = 2*n*n-n + i;

			triangles [index++] = i*n;
			triangles [index++] = (i+1)*n;
			triangles [index++] = (i+n)*n;
			triangles [index++] = (i+n+1)*n;
			triangles [index++] = (i+1)*n;
			triangles [index++] = (i+n)*n;

			triangles [index++] = i*n + n - 1;
			triangles [index++] = (i+2)*n - 1;
			triangles [index++] = (i+n+1)*n - 1;
			triangles [index++] = (i+n+2)*n - 1;
			triangles [index++] = (i+2)*n - 1;
			triangles [index++] = (i+n+1)*n - 1;
		}

		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		transform.gameObject.GetComponent<Renderer>().material = material;
	}
}
