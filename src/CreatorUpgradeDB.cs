/// <summary>
/// Links a beast ID to an upgrade chance and a cost.
/// </summary>
public class CreatorUpgradeDB
{
    public int      BeastID;
    public float    Chance;
    public int      Cost;
}
