/*
 * Wraps a BeastData and reads most combat and loot stats from the game database by the beast's ID,
 * while stamina reads and writes pass through to the BeastData. Move speed and after-attack get a
 * random assist bonus: move speed's is rolled once at construction, while after-attack's is rolled
 * again on every read of AfterAttack.
 */
using System;
using UnityEngine;

public class BeastStatus
{
	#region Assist Condition 
	private float assistMoveSpeedRate;						// 이동 속도 보너스
	private const float assistMoveSpeedMaxRate = 0.1f;		// 최대 증가치 %
	private float assistAfterAttackRate;					// 공격속도 보너스
	private const float assistAfterAttackMaxRate = 0.35f;   // 최대 증가치 %
	#endregion

	private BeastData beastData;

	public BeastStatus(BeastData _beastData)
	{
		beastData = _beastData;
		// Assigning goes through the BeastData setter, so a beast in a battle slot triggers a
		// stamina reload here.
		Stamina = beastData.Stamina;

		SetMoveSpeedCondition();
	}

	public int ID { get { return beastData.ID; } }
	public float Power { get { return GameHost.GameDB.GetBeastPower(ID); } }
	public float AniSpeed { get { return 1; } }
    public float Stamina {
        get {
            return beastData.Stamina;
        }
        set {
            beastData.Stamina = value;
        }
    }    // 피로도(체력)
	/// <summary>
	/// Divides by the database maximum; e.g. 30 of 120 gives 0.25.
	/// </summary>
	public float StaminaRate { get { return Stamina / MaxStamina; } }
	public float MaxStamina { get { return GameHost.GameDB.GetBeastMaxStamina(ID); } }
	public float Defense { get { return GameHost.GameDB.GetBeastDefense(ID); } }
	/// <summary>
	/// Each read rolls the bonus again, so two reads in a row can differ, anywhere from -35% to
	/// +35%.
	/// </summary>
	public float AfterAttack { get { SetAfterAttackCondition();  return GameHost.GameDB.GetBeastAfterAttack(ID) * (1 + assistAfterAttackRate); } }
	public float CriChance { get { return GameHost.GameDB.GetBeastCriChance(ID); } }
	public float CriRate { get { return GameHost.GameDB.GetBeastCriRatio(ID); } }
	public float GoldLootChance { get { return GameHost.GameDB.GetBeastGoldLootChance(ID); } }
	public float GoldLootRate { get { return GameHost.GameDB.GetBeastGoldLootRatio(ID); } }
	public float MoveSpeed { get { return GameHost.GameDB.GetBeastMoveSpeed(ID) * (1 + assistMoveSpeedRate); } }
	public float MeatLootChance { get { return GameHost.GameDB.GetBeastMeatLootChance(ID); } }
	public float CandyLootChance { get { return GameHost.GameDB.GetBeastCandyLootChance(ID); } }
	public eBeastRole Role { get { BeastStatusDB db = GameHost.GameDB.BeastDic[ID]; return db.Role; } }

	int beastID { get { return beastData.ID; } }

	public void SetMoveSpeedCondition()
	{
		// Random.value lies in [0,1], so the rate spans -0.1 to +0.1; e.g. 0.75 gives 0.25 * 2 *
		// 0.1 = +0.05, a 5% speed boost.
		assistMoveSpeedRate = (UnityEngine.Random.value - 0.5f) * 2.0f * assistMoveSpeedMaxRate;
	}

	public void SetAfterAttackCondition()
	{
		assistAfterAttackRate = (UnityEngine.Random.value - 0.5f) * 2.0f * assistAfterAttackMaxRate;
	}
}
