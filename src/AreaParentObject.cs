/*
 * Serializable pairing of an area type with a GameObject, editable in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class AreaParentObject {
	public eAREATYPE areaType;
	public GameObject ParentObject;
}
