/*
 * Drives scene lighting and camera post-processing from one inspector. OnEnable saves global
 * quality, render and camera settings, then overrides them, and OnDisable writes them back. Start
 * finds an FSPlanet and prepares its directional light, and it also sets the global shader
 * keywords. Update pushes fog, ambient and light values every frame, and in edit mode as well.
 * OnRenderImage builds optional soft-focus and bloom textures at reduced size and composites them
 * through colorGradingMaterial.
 */
using System;
using UnityEngine;

namespace Syretec
{
	[RequireComponent(typeof(Camera))]
	[RequireComponent(typeof(FlareLayer))]
	[ExecuteInEditMode]
	public class FSEffect : MonoBehaviour
	{
		/// <summary>
		/// LIGHT is set only when Start finds an FSPlanet whose dirLight is assigned. Every use of
		/// dirLightCtrl is gated on this flag.
		/// </summary>
		[Flags]
		private enum ENABLE
		{
			NONE = 0,
			LIGHT = 1
		}

		/// <summary>
		/// Holds the values captured in OnEnable so that OnDisable can restore exactly what was
		/// there before this component overrode them.
		/// </summary>
		private struct ParamBackup
		{
			public float shadowDistance;

			public ShadowProjection shadowProjection;

			public FogMode fogMode;

			public Material skyboxMaterial;

			public CameraClearFlags clearFlags;
		}

		[SerializeField]
		[Tooltip("ソフトフォーカス")]
		public Material skybox;

		[Range(0f, 0.999f)]
		public float skyGradientStart;

		public Texture colorGradingStartLUT;

		public Texture colorGradingEndLUT;

		[SerializeField]
		[Tooltip("カラーグレーディング")]
		private Material colorGradingMaterial;

		[SerializeField]
		[Tooltip("ソフトフォーカス")]
		private Material gaussianBlurMaterial;

		private FSEffect.ENABLE enableFlags;

		private int SHADER_PROPERTY_STARTLUT;

		private int SHADER_PROPERTY_ENDLUT;

		private const string LIGHTMAP_CANCEL = "LIGHTMAP_CANCEL";

		private const string METAL_ON = "METAL_ON";

		private Camera camera_;

		private FSDirLight dirLightCtrl;

		private FSSpotLight spotLightCtrl;

		private FSPlanet planetCtrl;

		private Transform dirLightTrans;

		/// <summary>
		/// The light's rest rotation, taken in Start. The world-scene aiming in Update multiplies
		/// onto this rather than replacing it.
		/// </summary>
		private Quaternion dirLightRot = Quaternion.identity;

		private FSEffect.ParamBackup backup = default(FSEffect.ParamBackup);

		public bool atmosphere = true;

		public Color ambientGrdColor = Color.white;

		public Color ambientColor = Color.white;

		public Color atmosNearColor = Color.green;

		public Color atmosFarColor = Color.white;

		[Range(0f, 1f)]
		public float atmosIntensity = 1f;

		public float atmosStartDist = 1f;

		public float atmosEndDist = 15f;

		public bool lightMap = true;

		public bool metallic = true;

		public bool dirLight = true;

		public Color lightColor = Color.white;

		[Range(0f, 1f)]
		public float lightIntensity = 1f;

		[Range(0f, 1f)]
		public float shadowStrength = 1f;

		public float shadowDistance = 10f;

		public float lightFlareBrightness = 2f;

		public Color skyUpColor = Color.white;

		public Color skyDwColor = Color.white;

		[Range(0.001f, 8f)]
		public float skyGradientRange = 0.7f;

		public float skyGradientBloom = 0.1f;

		public bool softFocus = true;

		[Range(0.01f, 1f)]
		public float bufferDownPercent = 0.25f;

		[Range(0f, 9f)]
		public float softBlurSize = 2f;

		public bool bloom = true;

		[Range(0f, 20f)]
		public float bloomBlurSize = 1f;

		[Range(0f, 1f)]
		public float bloomThreshold = 0.25f;

		[Range(0f, 9f)]
		public float bloomIntensity = 0.75f;

		public bool colorGrading = true;

		[Range(0f, 1f)]
		public float colorGradingLerpAmount = 1f;

		public bool antiAlias = true;

		private void OnEnable()
		{
			// On the first enable, OnEnable runs before Start, so enableFlags is still NONE and
			// the light is not touched here.
			if ((this.enableFlags & FSEffect.ENABLE.LIGHT) > FSEffect.ENABLE.NONE)
			{
				this.dirLightCtrl.SetActive(this.dirLight);
			}
			this.camera_ = base.GetComponent<Camera>();
			// The current values must be captured before the overrides below. Swapping the order
			// would back up this component's own settings, and OnDisable could no longer restore
			// the originals.
			this.backup.shadowDistance = QualitySettings.shadowDistance;
			this.backup.shadowProjection = QualitySettings.shadowProjection;
			this.backup.fogMode = RenderSettings.fogMode;
			this.backup.skyboxMaterial = RenderSettings.skybox;
			this.backup.clearFlags = this.camera_.clearFlags;
			QualitySettings.shadowDistance = this.shadowDistance;
			QualitySettings.shadowProjection = ShadowProjection.CloseFit;
			RenderSettings.fogMode = FogMode.Linear;
			RenderSettings.skybox = this.skybox;
			this.camera_.clearFlags = CameraClearFlags.Skybox;
		}

		private void OnDisable()
		{
			// The null check covers the case where the light controller is gone by the time this
			// component is disabled.
			if ((this.enableFlags & FSEffect.ENABLE.LIGHT) > FSEffect.ENABLE.NONE && this.dirLightCtrl != null)
			{
				this.dirLightCtrl.SetActive(false);
			}
			QualitySettings.shadowDistance = this.backup.shadowDistance;
			QualitySettings.shadowProjection = this.backup.shadowProjection;
			RenderSettings.fogMode = this.backup.fogMode;
			RenderSettings.skybox = this.backup.skyboxMaterial;
			this.camera_.clearFlags = this.backup.clearFlags;
		}

		private void Start()
		{
			this.enableFlags = FSEffect.ENABLE.NONE;
			this.planetCtrl = UnityEngine.Object.FindObjectOfType<FSPlanet>();
			if (this.planetCtrl != null)
			{
				this.dirLightCtrl = this.planetCtrl.dirLight;
				if (this.dirLightCtrl != null)
				{
					this.dirLightCtrl.Initialize();
					this.dirLightCtrl.SetActive(this.dirLight);
					this.dirLightTrans = this.dirLightCtrl.transform;
					this.dirLightRot = this.dirLightTrans.localRotation;
					this.enableFlags |= FSEffect.ENABLE.LIGHT;
				}
			}
			// Update uses these IDs. Start runs before the first Update, so they are ready when
			// the LUT textures are assigned.
			this.SHADER_PROPERTY_STARTLUT = Shader.PropertyToID("_StartLUT");
			this.SHADER_PROPERTY_ENDLUT = Shader.PropertyToID("_EndLUT");
			// These keywords are set globally and only here. Changing lightMap or metallic
			// afterwards has no effect on them.
			if (!this.lightMap)
			{
				Shader.EnableKeyword("LIGHTMAP_CANCEL");
			}
			else
			{
				Shader.DisableKeyword("LIGHTMAP_CANCEL");
			}
			if (this.metallic)
			{
				Shader.EnableKeyword("METAL_ON");
			}
			else
			{
				Shader.DisableKeyword("METAL_ON");
			}
		}

		private void Update()
		{
			float deltaTime = (!Application.isPlaying) ? 0f : Time.deltaTime;
			RenderSettings.fog = this.atmosphere;
			Color color = this.atmosNearColor;
			// The fog alpha is the inverse of the intensity. For example, an atmosIntensity of
			// 0.75 gives a fogColor alpha of 0.25.
			color.a = 1f - this.atmosIntensity;
			RenderSettings.fogColor = color;
			RenderSettings.ambientSkyColor = this.ambientColor;
			// atmosFarColor feeds the ambient equator color, not the fog. The fog uses only
			// atmosNearColor.
			RenderSettings.ambientEquatorColor = this.atmosFarColor;
			RenderSettings.ambientGroundColor = this.ambientGrdColor;
			RenderSettings.fogStartDistance = this.atmosStartDist;
			RenderSettings.fogEndDistance = this.atmosEndDist;
			if ((this.enableFlags & FSEffect.ENABLE.LIGHT) > FSEffect.ENABLE.NONE)
			{
				this.dirLightCtrl.SetActive(this.dirLight);
				this.dirLightCtrl.SetLightParam(this.lightColor, this.lightIntensity, this.shadowStrength);
				this.dirLightCtrl.SetFlareParam(this.lightFlareBrightness);
				// Outside play mode, the shadow distance follows the inspector live. During play,
				// in the world scene the light is re-aimed every frame.
				if (!Application.isPlaying)
				{
					QualitySettings.shadowDistance = this.shadowDistance;
				}
				else if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
				{
					Transform transform = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo.transform;
					// Rotates world up onto the direction from the origin to the player. A player
					// at (0, 10, 0) gives identity, which leaves the rest rotation unchanged.
					Quaternion quaternion = Quaternion.FromToRotation(Vector3.up, transform.position);
					this.dirLightTrans.localRotation = quaternion * this.dirLightRot;
				}
			}
			// The LUTs are reassigned every frame, so swapping them in the inspector takes effect
			// at once.
			this.colorGradingMaterial.SetTexture(this.SHADER_PROPERTY_STARTLUT, this.colorGradingStartLUT);
			this.colorGradingMaterial.SetTexture(this.SHADER_PROPERTY_ENDLUT, this.colorGradingEndLUT);
		}

		[ImageEffectOpaque]
		private void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			// Every intermediate buffer uses this reduced size. For example, 1920x1080 at 0.25
			// gives 480x270.
			int bufferWidth = Mathf.FloorToInt((float)source.width * this.bufferDownPercent);
			int bufferHeight = Mathf.FloorToInt((float)source.height * this.bufferDownPercent);
			RenderTexture blurTarget = null;
			RenderTexture softTex = null;
			RenderTexture bloomTex = null;
			if (this.softFocus)
			{
				// Pass 0 with DOWNSAMPLE shrinks the source, then passes 1 and 2 blur it. Each
				// blur writes to a fresh temporary, and the previous one is released.
				this.gaussianBlurMaterial.EnableKeyword("DOWNSAMPLE");
				this.gaussianBlurMaterial.DisableKeyword("BLOOM");
				source.filterMode = FilterMode.Bilinear;
				softTex = RenderTexture.GetTemporary(bufferWidth, bufferHeight, 0, source.format);
				Graphics.Blit(source, softTex, this.gaussianBlurMaterial, 0);
				// x is the blur spread scaled to the buffer size, for example 0.25 × 2 = 0.5. z
				// and w carry the bloom threshold and bloom intensity.
				this.gaussianBlurMaterial.SetVector("_Parameter", new Vector4(this.bufferDownPercent * this.softBlurSize, 0f, this.bloomThreshold, this.bloomIntensity));
				blurTarget = RenderTexture.GetTemporary(bufferWidth, bufferHeight, 0, source.format);
				blurTarget.filterMode = FilterMode.Bilinear;
				Graphics.Blit(softTex, blurTarget, this.gaussianBlurMaterial, 1);
				RenderTexture.ReleaseTemporary(softTex);
				// softTex ends up holding the soft result. It stays alive past the bloom and
				// the final blit because _SoftTex still points at it.
				softTex = blurTarget;
				blurTarget = RenderTexture.GetTemporary(bufferWidth, bufferHeight, 0, source.format);
				blurTarget.filterMode = FilterMode.Bilinear;
				Graphics.Blit(softTex, blurTarget, this.gaussianBlurMaterial, 2);
				RenderTexture.ReleaseTemporary(softTex);
				softTex = blurTarget;
				this.colorGradingMaterial.EnableKeyword("SOFT");
				this.colorGradingMaterial.SetTexture("_SoftTex", softTex);
			}
			else
			{
				this.colorGradingMaterial.DisableKeyword("SOFT");
				this.colorGradingMaterial.SetTexture("_SoftTex", null);
			}
			if (this.bloom)
			{
				// Bloom reads the soft-focus result when one exists, or the full-size source
				// otherwise. DOWNSAMPLE is switched off on both paths.
				RenderTexture tex = source;
				if (this.softFocus)
				{
					this.gaussianBlurMaterial.DisableKeyword("DOWNSAMPLE");
					tex = softTex;
				}
				else
				{
					this.gaussianBlurMaterial.DisableKeyword("DOWNSAMPLE");
				}
				this.gaussianBlurMaterial.EnableKeyword("BLOOM");
				this.gaussianBlurMaterial.SetVector("_Parameter", new Vector4(this.bufferDownPercent * this.bloomBlurSize, 0f, this.bloomThreshold, this.bloomIntensity));
				bloomTex = RenderTexture.GetTemporary(bufferWidth, bufferHeight, 0, source.format);
				Graphics.Blit(tex, bloomTex, this.gaussianBlurMaterial, 0);
				blurTarget = RenderTexture.GetTemporary(bufferWidth, bufferHeight, 0, source.format);
				blurTarget.filterMode = FilterMode.Bilinear;
				Graphics.Blit(bloomTex, blurTarget, this.gaussianBlurMaterial, 1);
				RenderTexture.ReleaseTemporary(bloomTex);
				bloomTex = blurTarget;
				blurTarget = RenderTexture.GetTemporary(bufferWidth, bufferHeight, 0, source.format);
				blurTarget.filterMode = FilterMode.Bilinear;
				Graphics.Blit(bloomTex, blurTarget, this.gaussianBlurMaterial, 2);
				RenderTexture.ReleaseTemporary(bloomTex);
				bloomTex = blurTarget;
				this.colorGradingMaterial.EnableKeyword("BLOOM");
				this.colorGradingMaterial.SetTexture("_BloomTex", bloomTex);
			}
			else
			{
				this.colorGradingMaterial.DisableKeyword("BLOOM");
				this.colorGradingMaterial.SetTexture("_BloomTex", null);
			}
			// _LerpAmount is set whether or not GRADE is enabled.
			this.colorGradingMaterial.SetFloat("_LerpAmount", this.colorGradingLerpAmount);
			if (this.colorGrading)
			{
				this.colorGradingMaterial.EnableKeyword("GRADE");
			}
			else
			{
				this.colorGradingMaterial.DisableKeyword("GRADE");
			}
			if (this.antiAlias)
			{
				this.colorGradingMaterial.EnableKeyword("SSAA");
			}
			else
			{
				this.colorGradingMaterial.DisableKeyword("SSAA");
			}
			// This final pass reads the source together with _SoftTex and _BloomTex. The two
			// temporaries are therefore released only after it finishes.
			Graphics.Blit(source, destination, this.colorGradingMaterial, 0);
			RenderTexture.ReleaseTemporary(softTex);
			RenderTexture.ReleaseTemporary(bloomTex);
		}
	}
}
