/*
 * Orders vertices by x, then y, then z, returning 0 only when all three compare equal.
 */
using System.Collections.Generic;
using UnityEngine;

public class VertexComparer : IComparer<Vertex>
{
	public int Compare(Vertex a, Vertex b)
	{   
		if (a.x > b.x)
			return 1;

		if (a.x < b.x)
			return -1;

		if (a.y > b.y)
			return 1;

		if (a.y < b.y)
			return -1;

		if (a.z > b.z)
			return 1;

		if (a.z < b.z)
			return -1;

		return 0;
	}
}
