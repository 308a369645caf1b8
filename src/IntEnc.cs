/*
 * Holds an int stored as its value plus a key from a fixed table, moving to the next key on every
 * write.
 */
using System;
using UnityEngine;

public class IntEnc
{

    private int fakeValue;
    private int keySlot;
    private int[] keyList = new int[] { 11, 22, 33, 44, 55, 66, 77, 88, 99, 110 };

    public int Value
    {
        get
        {
            return fakeValue - key;
        }
        set
        {
            keySlot++;
            keySlot = keySlot == keyList.Length ? 0 : keySlot;
            fakeValue = value + key;
        }
    }

    private int key
    {
        get
        {
            return keyList[keySlot];
        }
    }

    public IntEnc()
    {
        // The start slot is random from 0 to 9, and the Value write then advances it once, so a
        // start slot of 9 wraps to 0 and stores 0 + 11.
        keySlot = UnityEngine.Random.Range(0, keyList.Length);
        Value = 0;
    }
}
