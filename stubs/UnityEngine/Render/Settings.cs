// Stand-in for the game engine (UnityEngine): RenderSettings, QualitySettings and Graphics.Blit (copies pixels; no shaders run).
namespace UnityEngine
{
    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
    public enum ShadowProjection { CloseFit, StableFit }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;
        public static Color ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
        public static Color ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f, 1f);
        public static Color ambientGroundColor = new Color(0.047f, 0.043f, 0.035f, 1f);
        public static Material skybox;
    }

    public static class QualitySettings
    {
        public static float shadowDistance = 150f;
        public static ShadowProjection shadowProjection = ShadowProjection.StableFit;
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null, -1); }

        // The material gets the source as _MainTex, as the engine sets it; the pixels are copied (scaled to the target)
        // since no shader runs. A null target is the screen, which keeps nothing.
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1)
        {
            if (mat != null) mat.SetTexture("_MainTex", source);
            if (dest == null || source == null || dest.width == 0 || dest.height == 0) return;
            if (!source.HasPixels) { dest.Pixels = null; return; }
            Color[] from = source.Pixels, to = new Color[dest.width * dest.height];
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                    to[y * dest.width + x] = from[y * source.height / dest.height * source.width + x * source.width / dest.width];
            dest.Pixels = to;
        }
    }
}
