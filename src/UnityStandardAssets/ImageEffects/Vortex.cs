/*
 * Twists the rendered image around center by angle within radius. Each frame it passes these
 * values and the base class's material to the shared distortion helper. The default center is
 * mid-screen.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/Displacement/Vortex")]
	public class Vortex : ImageEffectBase
	{
		public Vector2 radius = new Vector2(0.4f, 0.4f);

		public float angle = 50f;

		public Vector2 center = new Vector2(0.5f, 0.5f);

		private void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			ImageEffects.RenderDistortion(this.material, source, destination, this.angle, this.center, this.radius);
		}
	}
}
