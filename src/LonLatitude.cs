/*
 * Serializable record giving an area type a Vector2 min and max pair.
 */
using System;
using UnityEngine;

[Serializable]
public class LonLatitude
{
	public eAREATYPE areaType;
	public Vector2 min;
	public Vector2 max;
}
