/*
 * Returns a copy of a Vector2 with only y replaced, since the struct arrives by value.
 */
using UnityEngine;

namespace Standard
{
    public static class Vector2Extensions
    {
        public static Vector2 FromY(this Vector2 vector, float y)
        {
            vector.y = y;
            return vector;
        }
    }
}
