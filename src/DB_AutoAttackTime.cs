/// <summary>
/// Data row pairing a reduction ratio with its gem cost.
/// </summary>
public class AutoAttackTimeDB
{
	public float ReduceRatio;
	public int GemCost;
}
