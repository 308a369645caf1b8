// Stand-in for UnityEngine.Gradient and its keys: colour and alpha keys blended linearly (white when empty).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            float t;
            if (colorKeys != null && colorKeys.Length > 0)
            {
                int i = Locate(colorKeys.Length, k => colorKeys[k].time, time, out t);
                c = Color.Lerp(colorKeys[Math.Max(i - 1, 0)].color, colorKeys[i].color, t);
            }
            c.a = 1f;
            if (alphaKeys != null && alphaKeys.Length > 0)
            {
                int i = Locate(alphaKeys.Length, k => alphaKeys[k].time, time, out t);
                c.a = Mathf.Lerp(alphaKeys[Math.Max(i - 1, 0)].alpha, alphaKeys[i].alpha, t);
            }
            return c;
        }

        // The first key at or after time (the last one past the end) and the blend towards it from the key before.
        static int Locate(int count, Func<int, float> timeAt, float time, out float blend)
        {
            int i = 0;
            while (i < count && timeAt(i) < time)
            {
                i++;
            }
            if (i == 0 || i == count)
            {
                blend = 1f;
                return i == 0 ? 0 : count - 1;
            }
            blend = (time - timeAt(i - 1)) / (timeAt(i) - timeAt(i - 1));
            return i;
        }
    }
}
