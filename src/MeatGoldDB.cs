/// <summary>
/// Holds a meat amount and its cost, stored as a double.
/// </summary>
public class MeatGoldDB
{
    public int      MeatAmount;         
    public double   Cost;         
}
