/// <summary>
/// Holds a single gem cost value.
/// </summary>
public class TraitGemCostDB
{
    public int      GemCost;
}
