/*
 * A value type for a horizontal spawn span at a fixed height; Width and Center come from the two X
 * bounds, so 2 to 6 gives width 4 and center 4.
 */
using UnityEngine;

public struct SpawnArea
{
    public float MinPosX;
    public float MaxPosX;
    public float PosY;

    public SpawnArea( float min, float max, float y )
    {
        MinPosX = min;
        MaxPosX = max;
        PosY = y;
    }

    public float Width
    {
        get { return MaxPosX - MinPosX; }
    }

    public float Center
    {
        get { return (MinPosX + MaxPosX) * 0.5f; }
    }
}
