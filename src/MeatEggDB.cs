/// <summary>
/// Holds a meat amount and its integer cost.
/// </summary>
public class MeatEggDB
{
    public long     MeatAmount;
    public int      Cost;        
}
