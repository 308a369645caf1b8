// Stand-in for UnityEngine.ParticleSystem: no particles; a played system is playing for main.duration plus the particles'
// startLifetime (game time, times simulationSpeed) unless it loops, and for startLifetime after Stop until Clear.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Only one constant is kept; Unity's MinMaxCurve also holds a minimum constant, curves and
        /// a mode.
        /// </summary>
        [Serializable]
        public struct MinMaxCurve
        {
            [SerializeField]
            private float m_ConstantMax;

            public MinMaxCurve(float constant)
            {
                m_ConstantMax = constant;
            }

            public float constantMax
            {
                get { return m_ConstantMax; }
                set { m_ConstantMax = value; }
            }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            [SerializeField]
            private Color m_ColorMin;
            [SerializeField]
            private Color m_ColorMax;

            public MinMaxGradient(Color min, Color max)
            {
                m_ColorMin = min;
                m_ColorMax = max;
            }

            public Color colorMin
            {
                get { return m_ColorMin; }
                set { m_ColorMin = value; }
            }

            public Color colorMax
            {
                get { return m_ColorMax; }
                set { m_ColorMax = value; }
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color, color);
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            /// <summary>
            /// Read-only here; Unity's MainModule.duration also has a setter.
            /// </summary>
            public float duration
            {
                get { return system.m_Duration; }
            }

            public MinMaxCurve startLifetime
            {
                get { return system.m_StartLifetime; }
                set { system.m_StartLifetime = value; }
            }

            public MinMaxGradient startColor
            {
                get { return system.m_StartColor; }
                set { system.m_StartColor = value; }
            }

            public float simulationSpeed
            {
                get { return system.m_SimulationSpeed; }
                set { system.m_SimulationSpeed = value; }
            }
        }

        [SerializeField]
        private float m_Duration = 1f;
        [SerializeField]
        private bool m_Looping;
        [SerializeField]
        private MinMaxCurve m_StartLifetime = new MinMaxCurve(1f);
        [SerializeField]
        private MinMaxGradient m_StartColor = Color.white;
        [SerializeField]
        private float m_SimulationSpeed = 1f;
        private bool started;
        private float startTime;
        private float stopTime = -1f;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        private float Speed
        {
            get { return m_SimulationSpeed > 0f ? m_SimulationSpeed : 1e-6f; }
        }

        private bool Emitting
        {
            get { return started && stopTime < 0f && (m_Looping || Time.time < startTime + m_Duration / Speed); }
        }

        public bool isPlaying
        {
            get
            {
                if (!started)
                {
                    return false;
                }
                float end = stopTime >= 0f ? stopTime : m_Looping ? float.MaxValue : startTime + m_Duration / Speed;
                return Time.time < end + m_StartLifetime.constantMax / Speed;
            }
        }

        public void Play()
        {
            if (Emitting)
            {
                return;
            }
            started = true;
            startTime = Time.time;
            stopTime = -1f;
        }

        public void Stop()
        {
            if (Emitting)
            {
                stopTime = Time.time;
            }
        }

        public void Clear()
        {
            if (!Emitting)
            {
                started = false;
            }
        }
    }
}
