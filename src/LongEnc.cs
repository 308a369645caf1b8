/*
 * Holds a long stored as its value plus one of eleven rotating table keys, with writes above
 * maxLongVal capped.
 */
using System;
using UnityEngine;

public class LongEnc
{
    private static long maxLongVal = 9223300000000000000L;

    private long fakeValue;
    private int keySlot;
    private int[] keyList = new int[] { 11, 22, 33, 44, 55, 66, 77, 88, 99, 110, 121 };

    public long Value
    {
        get
        {
            return fakeValue - key;
        }
        set
        {
            keySlot++;
            keySlot = keySlot == keyList.Length ? 0 : keySlot;
            // A value above maxLongVal is stored as maxLongVal itself with no key added, so
            // reading it back gives maxLongVal minus the current key.
            fakeValue = value <= maxLongVal ? value + key : maxLongVal;
        }
    }

    private int key
    {
        get { return keyList[keySlot]; }
    }

    public LongEnc()
    {
        keySlot = UnityEngine.Random.Range(0, keyList.Length);
        Value = 0;
    }
}
