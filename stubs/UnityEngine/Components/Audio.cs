// Stand-in for UnityEngine.AudioSource and AudioListener: no sound; a source plays its clip for the clip's length
// (in unscaled time, as audio ignores timeScale) unless it loops.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;
        [SerializeField]
        private float m_Volume = 1f;
        [SerializeField]
        private bool m_Loop;
        private bool playing;
        private bool paused;
        private float delay;

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (value != m_Clip)
                {
                    Stop();
                }
                m_Clip = value;
            }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float time { get; set; }

        public bool isPlaying
        {
            get { return playing && !paused; }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            this.delay = delay;
            time = 0f;
            playing = m_Clip != null;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            time = 0f;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        private void OnDisable()
        {
            Stop();
        }

        private void Update()
        {
            if (!playing || paused)
            {
                return;
            }
            float step = Time.unscaledDeltaTime;
            if (delay > 0f)
            {
                delay -= step;
                return;
            }
            time += step;
            if (time < m_Clip.length)
            {
                return;
            }
            if (m_Loop && m_Clip.length > 0f)
            {
                time %= m_Clip.length;
            }
            else
            {
                Stop();
            }
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
