/*
 * Declares a component that requires a mesh filter and renderer and runs in edit mode. It has no
 * members of its own.
 */
using UnityEngine;

namespace Syretec
{
	[RequireComponent(typeof(MeshFilter))]
	[ExecuteInEditMode]
	[RequireComponent(typeof(MeshRenderer))]
	public class FSSpotLightCone : MonoBehaviour
	{
	}
}
