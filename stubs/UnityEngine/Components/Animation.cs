// Stand-in for UnityEngine.Animation (legacy) and AnimationState: keeps the clip and per-clip state (time, speed).
using System.Collections.Generic;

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

        public AnimationClip clip
        {
            get { return m_Animation; }
            set { m_Animation = value; }
        }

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
            return true;
        }
    }
}
