/*
 * Holds a ulong stored as its value plus one of thirteen rotating table keys, with the key
 * changing on every write.
 */
using System;
using UnityEngine;

public class ULongEnc
{
    private ulong fakeValue;
    private int keySlot;
    private uint[] keyList = new uint[] { 11, 22, 33, 44, 55, 66, 77, 88, 99, 110, 121, 132, 143 };

    public ulong Value
    {
        get
        {
            return fakeValue - key;
        }
        set {
            keySlot++;
            keySlot = keySlot == keyList.Length ? 0 : keySlot;
            // Under unchecked arithmetic a sum past ulong.MaxValue wraps, and the subtraction on
            // read wraps back to the written value.
            fakeValue = value + key;
        }
    }

    private uint key
    {
        get{return keyList[keySlot];}
    }

    public ULongEnc()
    {
        keySlot = UnityEngine.Random.Range(0, keyList.Length);
        Value = 0;
    }
}
