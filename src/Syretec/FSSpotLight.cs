/*
 * Dims a spotlight's lens flare with distance to the camera, falling back to the main camera when
 * none is assigned. Within maxFarDistance the flare shows at full light intensity. Beyond it,
 * brightness scales by maxFarDistance/distance. For example, an intensity of 2 with a max of 10 at
 * distance 20 gives 1. Initialize must run before Update.
 */
using UnityEngine;

namespace Syretec
{
	[RequireComponent(typeof(Light))]
	[RequireComponent(typeof(LensFlare))]
	public class FSSpotLight : MonoBehaviour
	{
		public Transform cameraTrans;

		private Transform trans_;

		private Light spotLight;

		private LensFlare lensFlare;

		public float maxFarDistance = 10f;

		public float intencity
		{
			get
			{
				return this.spotLight.intensity;
			}
			set
			{
				this.spotLight.intensity = value;
			}
		}

		public void Initialize()
		{
			if (this.cameraTrans == null)
			{
				this.cameraTrans = Camera.main.transform;
			}
			this.trans_ = base.transform;
			this.spotLight = base.GetComponent<Light>();
			this.lensFlare = base.GetComponent<LensFlare>();
		}

		private void Update()
		{
			Vector3 position = this.trans_.position;
			Vector3 vector = this.cameraTrans.position - position;
			float magnitude = vector.magnitude;
			this.lensFlare.brightness = this.spotLight.intensity * Mathf.Clamp01(this.maxFarDistance / magnitude);
		}
	}
}
