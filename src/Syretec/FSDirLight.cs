/*
 * Caches the Light and LensFlare on its object so another component can toggle the object and push
 * color, shadow and flare values each frame. Initialize must run before any other method, since
 * every one of them uses the references it stores.
 */
using UnityEngine;

namespace Syretec
{
	[RequireComponent(typeof(Light))]
	[RequireComponent(typeof(LensFlare))]
	public class FSDirLight : MonoBehaviour
	{
		private GameObject go_;

		private Light dirLight;

		private LensFlare flare;

		public void Initialize()
		{
			this.go_ = base.gameObject;
			this.dirLight = base.GetComponent<Light>();
			this.flare = base.GetComponent<LensFlare>();
		}

		public void SetActive(bool active)
		{
			this.go_.SetActive(active);
		}

		public void SetLightParam(Color color, float intensity, float shadowStrength)
		{
			// The intensity travels only as the color's alpha. This method never sets
			// Light.intensity, so that property keeps whatever value it already had.
			color.a = intensity;
			this.dirLight.color = color;
			this.dirLight.shadowStrength = shadowStrength;
		}

		public void SetFlareParam(float brightness)
		{
			this.flare.brightness = brightness;
		}
	}
}
