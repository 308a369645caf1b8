// Stand-in for UnityEngine.AsyncOperation: a scene load or unload that the engine completes on the next frame.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Action m_Work;
        internal int m_StartFrame;
        private bool m_IsDone;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            get { return m_IsDone ? 1f : 0f; }
        }

        internal void Complete()
        {
            try
            {
                if (m_Work != null)
                {
                    m_Work();
                }
            }
            finally
            {
                m_IsDone = true;
            }
        }
    }
}
