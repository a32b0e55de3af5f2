// Stand-in for Fungus's WriterAudio (outside code): holds the audio source that plays text-typing sounds.
using UnityEngine;

namespace Fungus
{
    public class WriterAudio : MonoBehaviour
    {
        public AudioSource targetAudioSource;
    }
}
