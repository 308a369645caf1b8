/*
 * Holds a double stored as its value plus a table key that changes on every write, and rounds the
 * value to a whole number on both write and read.
 */
using UnityEngine;
using System;

public class DoubleEnc
{
    private double fakeValue;
    private int keySlot;
    private double[] keyList = new double[] { 11, 22, 33, 44, 55, 66, 77, 88, 99, 110 };

    public double Value
    {
        get { return Math.Round(fakeValue - key); }
        set
        {
            keySlot++;
            keySlot = keySlot == keyList.Length ? 0 : keySlot;
            // Rounding here and on read drops fractions: with key 33, writing 2.6 stores 36 and
            // reads back 3.
            fakeValue = Math.Round(value + key);
        }
    }

    private double key
    {
        get { return keyList[keySlot]; }
    }

    public DoubleEnc()
    {
        keySlot = UnityEngine.Random.Range(0, keyList.Length);
        Value = 0;
    }
}
