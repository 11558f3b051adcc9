/*
 * Holds the directional light that FSEffect finds at start and then drives.
 */
using UnityEngine;

namespace Syretec
{
	public class FSPlanet : MonoBehaviour
	{
		public FSDirLight dirLight;
	}
}
