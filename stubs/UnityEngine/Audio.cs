// Stand-in for Unity's AudioSource and AudioClip (outside code): no sound, but playing lasts the clip's length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; }
        AudioClip(string name, float length) { this.name = name; this.length = length; }
        /// <summary>A silent clip of lengthSamples / frequency seconds (host-made).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip(name, (float)lengthSamples / frequency);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        float playUntil = -1f, oneShotUntil = -1f;

        public bool isPlaying => isActiveAndEnabled && (Time.time < playUntil || Time.time < oneShotUntil);
        public void Play()
        {
            if (clip != null) playUntil = Time.time + clip.length;
        }
        public void Stop() { playUntil = oneShotUntil = -1f; }
        public void PlayOneShot(AudioClip c)
        {
            if (c != null) oneShotUntil = System.Math.Max(oneShotUntil, Time.time + c.length);
        }
    }
}
