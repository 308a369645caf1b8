/// <summary>
/// Pairs automatic union and create times with a single cost.
/// </summary>
public class CreatorAutoDB
{
    public float    AutoUnionTime;
    public float    AutoCreateTime;
    public int      Cost;
}
