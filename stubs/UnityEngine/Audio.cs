// Stand-in for Unity's audio: clips with a length, sources that play for that long; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private readonly float m_Length;

        /// <summary>
        /// Unity's AudioClip has no public constructor; clips come from assets or AudioClip.Create.
        /// </summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }

        public float length
        {
            get { return m_Length; }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float maxDistance = 500f;
        [System.NonSerialized] private bool m_Playing;
        [System.NonSerialized] private double m_PlayEnd;
        [System.NonSerialized] private double m_OneShotEnd;

        // Playing until Stop, or until the clip's length has passed unless it loops.
        public bool isPlaying
        {
            get
            {
                bool main = m_Playing && clip != null && (loop || Engine.s_Time < m_PlayEnd);
                return main || Engine.s_Time < m_OneShotEnd;
            }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            m_Playing = true;
            m_PlayEnd = Engine.s_Time + clip.length;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && Engine.s_Time + clip.length > m_OneShotEnd)
            {
                m_OneShotEnd = Engine.s_Time + clip.length;
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            PlayClipAtPoint(clip, position, 1f);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            // Only writes a line to the host output; Unity creates a temporary object whose
            // AudioSource plays the clip at that position.
            EngineHost.Output("PlayClipAtPoint " + (clip == null ? "null" : clip.name));
        }

        internal override void OnEngineEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        internal override void OnEngineDisable()
        {
            m_Playing = false;
            m_OneShotEnd = 0;
        }
    }
}
