/// <summary>
/// Holds an added critical chance and the cost of that addition.
/// </summary>
public class CriChanceDB
{
    public float    AddChance;
    public double   Cost;
}
