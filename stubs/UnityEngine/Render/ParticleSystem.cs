// Stand-in for the game engine (UnityEngine): ParticleSystem with the modules the game sets, and the legacy ellipsoid emitter (state and values, no particles drawn).
namespace UnityEngine
{
    public enum ParticleSystemShapeType { Cone = 4, ConeVolume = 8 }

    public sealed class ParticleSystem : Component
    {
        bool? playing;
        bool paused;
        int count;
        float size = 1f, lifetime = 5f, speed = 5f;
        Color tint = Color.white;
        bool playsOnAwake = true;
        ParticleSystemShapeType shapeKind = ParticleSystemShapeType.Cone;
        float coneAngle = 25f, shapeRadius = 1f, coneLength = 5f, rate = 10f;
        bool emits = true;

        /// <summary>
        /// Holds only a constant. Unity's MinMaxCurve also has curve and random-between modes,
        /// which this stub cannot hold.
        /// </summary>
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        // The modules are views: a copy writes to its system, as in the engine.
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve startSize { get { return ps.size; } set { ps.size = value.constant; } }
            public MinMaxCurve startLifetime { get { return ps.lifetime; } set { ps.lifetime = value.constant; } }
            public MinMaxCurve startSpeed { get { return ps.speed; } set { ps.speed = value.constant; } }
            public MinMaxGradient startColor { get { return ps.tint; } set { ps.tint = value.color; } }
            public bool playOnAwake { get { return ps.playsOnAwake; } set { ps.playsOnAwake = value; } }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            public ParticleSystemShapeType shapeType { get { return ps.shapeKind; } set { ps.shapeKind = value; } }
            public float angle { get { return ps.coneAngle; } set { ps.coneAngle = value; } }
            public float radius { get { return ps.shapeRadius; } set { ps.shapeRadius = value; } }
            public float length { get { return ps.coneLength; } set { ps.coneLength = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.emits; } set { ps.emits = value; } }
            public MinMaxCurve rateOverTime { get { return ps.rate; } set { ps.rate = value.constant; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        // Until played or stopped, a system plays while its object is active if it plays on awake.
        public bool isPlaying { get { return !paused && (playing ?? (playsOnAwake && gameObject.activeInHierarchy)); } }
        public int particleCount { get { return count; } }

        /// <summary>
        /// Acts only on this system. Unity's Play, Stop and Pause also act on child systems by
        /// default.
        /// </summary>
        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (isPlaying) paused = true; }
        public void Clear() { count = 0; }
        /// <summary>
        /// Only adds to the count. In Unity, emitted particles die when their lifetime ends, so
        /// particleCount falls again. Here it falls only on Clear.
        /// </summary>
        public void Emit(int count) { this.count += count; }
    }

    // The legacy particle emitter: values held.
    public class EllipsoidParticleEmitter : Component
    {
        public Vector3 worldVelocity;
    }
}
