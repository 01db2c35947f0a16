// Stand-in for UnityEngine.AudioSource (Unity engine): plays a clip silently; playing until the clip's length has passed unless it loops.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_Playing;
        float m_StartTime;

        public AudioClip clip { get; set; }
        /// <summary>
        /// Not clamped here, unlike Unity, which keeps it within 0..1.
        /// </summary>
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get { return m_Playing && clip != null && (loop || Time.unscaledTime - m_StartTime < clip.length); }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.unscaledTime;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
