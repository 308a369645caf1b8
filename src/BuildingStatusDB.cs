/// <summary>
/// Holds two seed values and a kill rate for one building entry.
/// </summary>
public class BuildingStatusDB
{
    public float    HPSeed;
    public double   GoldSeed;
    public float    LibKillRate;
}
