/*
 * Holds one wreck's stats as settable properties. The drop values and the prefab are read from
 * GameHost.GameDB each time they are accessed, not stored here.
 */
using UnityEngine;

public class WreckStatus
{
	public WreckStatus()
	{
		
	}

	public int ID { get; set; }
	public float MaxHP { get; set; }
	public float HP { get; set; }
	/// <summary>
	/// This is float division, so a MaxHP of 0 gives infinity or NaN.
	/// </summary>
	public float HPRate { get { return HP / MaxHP; } }
	public float Def { get; set; }
	public long CrackTotalGold { get; set; }
	public long DropGold { get 
		{
			float dropRatio = GameHost.GameDB.BattleStatusDic[eBattleStatus.WreckDropGoldRatio];
			// For example, 1000 total gold at a ratio of 0.25 drops 250. Convert.ToInt64 rounds to
			// the nearest whole number, and exact halves round to even.
			return System.Convert.ToInt64(CrackTotalGold * dropRatio);
		} }
	public float DropChanceGold { get { return GameHost.GameDB.BattleStatusDic[eBattleStatus.WreckDropGoldChance]; } }
	public float DropChanceCandy { get { return GameHost.GameDB.BattleStatusDic[eBattleStatus.WreckDropCandyChance]; } }
	public float DropChanceMeat { get { return GameHost.GameDB.BattleStatusDic[eBattleStatus.WreckDropMeatChance]; } }
	public long RemainGold { get; set; }
	public double GoldPerDamage { get; set; }
	public GameObject Prefab { get { return GameHost.GameDB.FindWreckPrefabByID(ID); } }
	public float Power { get; set; }
	public float MoveSpeed { get; set; }
}
