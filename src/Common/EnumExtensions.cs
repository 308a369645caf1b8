/*
 * Returns T of a random value from min inclusive to max exclusive.
 */
using System;

public static class EnumExtensions
{
    public static T RandomEnum<T>(int min, int max) where T : struct, IConvertible
    {
        int index = UnityEngine.Random.Range(min, max);
        return (T)Enum.ToObject(typeof(T), index);
    }
}
