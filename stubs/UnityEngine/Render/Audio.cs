// Stand-in for the game engine (UnityEngine): audio sources and clips. They hold their state; no sound is made.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // One made with new has no sound behind it, and the engine compares it equal to null;
        // loaded clips (Resources, AssetBundle) are real.
        public AudioClip() { m_Destroyed = true; }
    }

    public class AudioSource : Behaviour
    {
        float m_Volume = 1f;

        public AudioClip clip;
        public bool loop;
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool isPlaying { get; private set; }
        // Not engine members: the clip last started by Play or PlayOneShot, and the last one-shot, for checks.
        public AudioClip lastPlayed { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play() { isPlaying = clip != null; if (clip != null) lastPlayed = clip; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) lastPlayed = lastOneShot = clip; }
    }
}
