/*
 * Extension methods that overwrite one coordinate of a Transform's world or local position, or its
 * whole local position, keeping the other coordinates.
 */
using UnityEngine;

// Setters for single coordinates of a Transform.
public static class TransformExtensions
{
	public static void SetPosX(this Transform self, float x)
	{
		Vector3 p = self.position;
		p.x = x;
		// The property returns a copy of the vector, so the edited copy must be assigned back.
		self.position = p;
	}

	public static void SetLocalPosZ(this Transform self, float z)
	{
		Vector3 p = self.localPosition;
		p.z = z;
		self.localPosition = p;
	}

	public static void SetLocalPos(this Transform self, float x, float y, float z)
	{
		self.localPosition = new Vector3(x, y, z);
	}
}
