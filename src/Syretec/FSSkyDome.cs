/*
 * Animates a sky dome made of nested shells, one for each MeshRenderer found under the object.
 * Initialize sizes the per-shell arrays and must run first. The Set methods then configure each
 * shell by index. Proc, called each frame, moves the dome to the camera and advances each shell's
 * spin. It also pushes the rotate and scale matrices along with any textures stored by SetTexture.
 * SetGradient writes to the shared material instead, so it affects every renderer that shares that
 * material.
 */
using UnityEngine;

namespace Syretec
{
	public class FSSkyDome : MonoBehaviour
	{
		private int SHADER_PROPERTY_STARTTEX;

		private int SHADER_PROPERTY_ENDTEX;

		private int SHADER_PROPERTY_LERPAMOUNT;

		private int SHADER_PROPERTY_ROTATEMATRIX;

		private int SHADER_PROPERTY_SCALEMATRIX;

		private int SHADER_PROPERTY_MAINCOLOR;

		private int SHADER_PROPERTY_GRADCOLOR;

		private int SHADER_PROPERTY_GRADIENT;

		private GameObject go_;

		private Transform trans_;

		private int shellLength;

		private Renderer[] shell;

		private Vector3[] shellAxis;

		private float[] shellOmega;

		private float[] shellAngle;

		private MaterialPropertyBlock[] shellMpb;

		private Vector3 perspectiveScale = Vector3.one;

		/// <summary>
		/// Valid indices for the Set methods run from 0 to shellCount − 1.
		/// </summary>
		public int shellCount
		{
			get
			{
				return this.shellLength;
			}
		}

		public void Initialize()
		{
			this.SHADER_PROPERTY_STARTTEX = Shader.PropertyToID("_StartTex");
			this.SHADER_PROPERTY_ENDTEX = Shader.PropertyToID("_EndTex");
			this.SHADER_PROPERTY_LERPAMOUNT = Shader.PropertyToID("_LerpAmount");
			this.SHADER_PROPERTY_ROTATEMATRIX = Shader.PropertyToID("_RotateMatrix");
			this.SHADER_PROPERTY_SCALEMATRIX = Shader.PropertyToID("_ScaleMatrix");
			this.SHADER_PROPERTY_MAINCOLOR = Shader.PropertyToID("_MainColor");
			this.SHADER_PROPERTY_GRADCOLOR = Shader.PropertyToID("_GradientColor");
			this.SHADER_PROPERTY_GRADIENT = Shader.PropertyToID("_GradientParam");
			this.go_ = base.gameObject;
			this.trans_ = base.transform;
			// Inactive children are included, so hidden shells still take part in indexing.
			this.shell = base.GetComponentsInChildren<MeshRenderer>(true);
			this.shellLength = this.shell.Length;
			this.shellAxis = new Vector3[this.shellLength];
			this.shellOmega = new float[this.shellLength];
			this.shellAngle = new float[this.shellLength];
			this.shellMpb = new MaterialPropertyBlock[this.shellLength];
			for (int i = 0; i < this.shellLength; i++)
			{
				// Each shell starts spinning about up with zero speed, so it stays still until
				// SetRotation is called.
				this.shellAxis[i] = Vector3.up;
				this.shellMpb[i] = new MaterialPropertyBlock();
			}
		}

		public void Proc(float elapsedTime, Transform camTrans)
		{
			this.trans_.position = camTrans.position;
			Vector3 localEulerAngles = camTrans.localEulerAngles;
			Vector3 euler = localEulerAngles;
			// Pitch is dropped, so the dome follows the camera's yaw and roll but does not tilt
			// when the camera looks up or down.
			euler.x = 0f;
			Quaternion quaternion = (!(camTrans.parent != null)) ? Quaternion.identity : camTrans.parent.rotation;
			Quaternion q = quaternion * Quaternion.Euler(euler);
			Quaternion q2 = Quaternion.Inverse(q);
			Matrix4x4 value = Matrix4x4.TRS(Vector3.zero, q, this.perspectiveScale);
			for (int i = 0; i < this.shellLength; i++)
			{
				// The angle is in degrees and accumulates without wrapping. For example, an omega
				// of 10 with elapsedTime 0.5 adds 5°.
				this.shellAngle[i] += this.shellOmega[i] * elapsedTime;
				// The spin axis is carried into the parent's frame. The inverse camera rotation is
				// then applied in front of the spin.
				Matrix4x4 value2 = Matrix4x4.TRS(Vector3.zero, q2 * Quaternion.AngleAxis(this.shellAngle[i], quaternion * this.shellAxis[i]), Vector3.one);
				this.shellMpb[i].SetMatrix(this.SHADER_PROPERTY_ROTATEMATRIX, value2);
				this.shellMpb[i].SetMatrix(this.SHADER_PROPERTY_SCALEMATRIX, value);
				this.shell[i].SetPropertyBlock(this.shellMpb[i]);
			}
		}

		public void SetActive(bool active)
		{
			this.go_.SetActive(active);
		}

		public void SetPerspectiveScale(Vector3 scale)
		{
			this.perspectiveScale = scale;
		}

		public void SetRotation(int index, Vector3 axis, float omega)
		{
			// The axis must be nonzero, because it is divided by its own length.
			this.shellAxis[index] = axis / axis.magnitude;
			this.shellOmega[index] = omega;
		}

		public void SetGradient(int index, Color mainColor, Color gradientColor, float startY, float range, float bloomPower)
		{
			this.shell[index].sharedMaterial.SetColor(this.SHADER_PROPERTY_MAINCOLOR, mainColor);
			this.shell[index].sharedMaterial.SetColor(this.SHADER_PROPERTY_GRADCOLOR, gradientColor);
			this.shell[index].sharedMaterial.SetVector(this.SHADER_PROPERTY_GRADIENT, new Vector4(startY, range, bloomPower));
		}

		/// <summary>
		/// These values are stored in the shell's property block only. They reach the renderer on
		/// the next Proc call.
		/// </summary>
		public void SetTexture(int index, Texture2D startTex, Texture2D endTex, float lerpAmount)
		{
			this.shellMpb[index].SetTexture(this.SHADER_PROPERTY_STARTTEX, startTex);
			this.shellMpb[index].SetTexture(this.SHADER_PROPERTY_ENDTEX, endTex);
			this.shellMpb[index].SetFloat(this.SHADER_PROPERTY_LERPAMOUNT, lerpAmount);
		}
	}
}
