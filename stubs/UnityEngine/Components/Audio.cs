// Stand-in for UnityEngine.AudioSource and AudioClip: the settings are kept; no sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip() { }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public float time { get; set; }

        public void Play() { time = 0f; }
        public void Stop() { time = 0f; }
    }
}
