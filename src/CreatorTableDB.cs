/// <summary>
/// Holds two upgradeable values, a stack count and a time reduction, each with its own cost.
/// </summary>
public class CreatorTableDB
{
    public int      StackCount;
    public int      StackCountCost;
    public float    ReduceTime;
    public int      ReduceTimeCost;
}
