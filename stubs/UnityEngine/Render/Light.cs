// Stand-in for the game engine (UnityEngine): Light, LensFlare and FlareLayer (values held, no lighting).
namespace UnityEngine
{
    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
        public float bounceIntensity = 1f;
        public float range = 10f;
        public LightShadows shadows = LightShadows.None;
        public float shadowStrength = 1f;
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
    }

    public class FlareLayer : Behaviour
    {
    }
}
