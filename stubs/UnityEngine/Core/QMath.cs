// Stand-in helper (not Unity API): quaternion and scale math for Transform, from the x/y/z/w components only.
using System;

namespace UnityEngine.StandIn
{
    internal static class QMath
    {
        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f)
            {
                return new Quaternion(0f, 0f, 0f, 1f);
            }
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        // A zero quaternion (the game writes one) rotates nothing.
        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n < 1e-6f)
            {
                return v;
            }
            float x = q.x / n, y = q.y / n, z = q.z / n, w = q.w / n;
            float tx = 2f * (y * v.z - z * v.y);
            float ty = 2f * (z * v.x - x * v.z);
            float tz = 2f * (x * v.y - y * v.x);
            return new Vector3(
                v.x + w * tx + (y * tz - z * ty),
                v.y + w * ty + (z * tx - x * tz),
                v.z + w * tz + (x * ty - y * tx));
        }

        // Unity's Euler order: z first, then x, then y.
        internal static Quaternion Euler(float x, float y, float z)
        {
            return Mul(Mul(Axis(0f, 1f, 0f, y), Axis(1f, 0f, 0f, x)), Axis(0f, 0f, 1f, z));
        }

        private static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        internal static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        internal static Vector3 Unscale(Vector3 s, Vector3 v)
        {
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        private static float Div(float a, float b)
        {
            return Math.Abs(b) < 1e-12f ? 0f : a / b;
        }
    }
}
