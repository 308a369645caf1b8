/// <summary>
/// Data row of additive bonuses to power, critical, gold loot, recovery and support powers, with a
/// cost.
/// </summary>
public class BattleFactorDB
{
	public float AddPower;
	public float AddCriticalRatio;
	public float AddGoldLootRatio;
	public float AddLobbyRecovery;
	public float AddBattleRecovery;
	public float AddSupportPowerA;
	public float AddSupportPowerB;
	public float AddSupportPowerC;
	public double Cost;
}
