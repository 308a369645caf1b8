/// <summary>
/// An x interval from StartX to EndX, fixed once constructed.
/// </summary>
public class RangeXInfo
{
    public RangeXInfo(float startX, float endX)
    {
        StartX = startX;
        EndX = endX;
    }

    public float StartX { get; private set; }

    public float EndX { get; private set; }
}
