// Stand-in for UnityEngine's AudioClip and AudioSource (Unity 4): silent placeholders that keep the
// clip and settings and whether the source is playing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool m_playing;

        /// <summary>Set by Play (with a clip, enabled, active); no clip ever ends by itself.</summary>
        public bool isPlaying { get { return m_playing; } }

        public void Play() { m_playing = clip != null && m_enabled && gameObject.activeInHierarchy; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
