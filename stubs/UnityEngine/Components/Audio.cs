// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener: settings and play state are kept; no sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip() { }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public float time { get; set; }

        public void Play()
        {
            time = 0f;
            m_Playing = clip != null;
        }
        public void Stop() { m_Playing = false; time = 0f; }
    }
}
