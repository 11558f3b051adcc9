/*
 * Fits a dirt overlay to the parent camera: Initialize places the object one unit ahead, turns it
 * to face back toward the camera, and scales it to fill the view. The remaining methods toggle the
 * object and feed the threshold, intensity and dirt texture into the shared material. Initialize
 * must run first.
 */
using UnityEngine;

namespace Syretec
{
	[RequireComponent(typeof(Camera))]
	public class FSLensDirt : MonoBehaviour
	{
		private int SHADER_PROPERTY_PARAM;

		private int SHADER_PROPERTY_MAINTEX;

		private Camera cam;

		private GameObject go_;

		private Transform trans_;

		private Material material;

		public void Initialize()
		{
			this.SHADER_PROPERTY_PARAM = Shader.PropertyToID("_Parameter");
			this.SHADER_PROPERTY_MAINTEX = Shader.PropertyToID("_MainTex");
			this.cam = base.GetComponentInParent<Camera>();
			// The overlay sits at distance 1, so a near clip plane at or beyond 1 would hide it.
			if (this.cam.nearClipPlane >= 1f)
			{
				Debug.LogWarning("FSLensDirt : Camera nearClipPlane should be lower than 1.0");
			}
			this.go_ = base.gameObject;
			this.trans_ = base.transform;
			this.trans_.localPosition = Vector3.forward;
			this.trans_.localEulerAngles = new Vector3(0f, 180f, 0f);
			this.material = base.GetComponent<Renderer>().sharedMaterial;
			this.UpdateScale();
		}

		public void SetActive(bool active)
		{
			this.go_.SetActive(active);
		}

		public void SetParameter(float threshold, float intensity)
		{
			this.material.SetVector(this.SHADER_PROPERTY_PARAM, new Vector4(threshold, intensity));
		}

		public void SetTexture(Texture2D dirtTex)
		{
			this.material.SetTexture(this.SHADER_PROPERTY_MAINTEX, dirtTex);
		}

		public void UpdateScale()
		{
			// This is the frustum height at distance 1. For a 60° field of view it is 2·tan 30° ≈
			// 1.155. In landscape the size is widened by the aspect ratio, so at 16:9 it becomes
			// about 2.05.
			float viewHeight = 2f * Mathf.Tan(this.cam.fieldOfView / 2f * Mathf.Deg2Rad);
			if (this.cam.pixelHeight >= this.cam.pixelWidth)
			{
				this.trans_.localScale = viewHeight * Vector3.one;
			}
			else
			{
				this.trans_.localScale = viewHeight * this.cam.aspect * Vector3.one;
			}
		}
	}
}
