// Stand-in for Unity Standard Assets' ImageEffects: the base class of the effects in src (Vortex),
// the Blur effect's settings, and the distortion helper. Nothing is drawn here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        Material m_Material;

        protected Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material(shader);
                return m_Material;
            }
        }
    }

    public class Blur : MonoBehaviour
    {
        public int iterations = 3;
        public float blurSpread = 0.6f;
    }

    public static class ImageEffects
    {
        // Hands the twist (angle in degrees about center, within radius, in screen fractions) to the
        // material and copies source to destination through it.
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
        {
            material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
            material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
            Graphics.Blit(source, destination, material);
        }
    }
}
