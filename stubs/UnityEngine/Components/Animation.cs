// Stand-in for UnityEngine.Animation (legacy) and AnimationState: keeps the clip and per-clip state (time, speed); a
// played clip runs with the frames and calls its events on this object's scripts.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AnimationState
    {
        public float time { get; set; }
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        [SerializeField]
        private AnimationClip m_Animation;
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private float m_Time = -1f;

        public AnimationClip clip
        {
            get { return m_Animation; }
            set { m_Animation = value; }
        }

        /// <summary>
        /// Unity returns null for a name with no clip; this stub creates and keeps a state for any
        /// name.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState();
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play()
        {
            if (m_Animation == null)
            {
                return false;
            }
            this[m_Animation.name].time = 0f;
            m_Time = 0f;
            return true;
        }

        private void Update()
        {
            if (m_Time < 0f || m_Animation == null)
            {
                return;
            }
            float from = m_Time;
            // Playback advances by deltaTime alone: the AnimationState speed is not applied,
            // whereas Unity scales playback by it.
            m_Time = Mathf.Min(m_Time + Time.deltaTime, m_Animation.length);
            this[m_Animation.name].time = m_Time;
            foreach (Animator.StateEvent ev in m_Animation.events)
            {
                if ((ev.Time > from || from == 0f && ev.Time == 0f) && ev.Time <= m_Time)
                {
                    Messages.SendTo(gameObject, ev.Function, null, false);
                }
            }
            if (m_Time >= m_Animation.length)
            {
                m_Time = -1f;
            }
        }
    }
}
