/*
 * Describes one equipment item's static data: the role it fits, when and how often it drops, a
 * base value and a per-level growth for each of eight stats, and sell amounts. SetRole fills in
 * the role from a one-letter code. GetStatNameID and GetStatValue check the stats in the same
 * fixed order and use the first one above zero, so each item is read as carrying a single stat.
 */
using UnityEngine;

public class EquipItemDB
{
    public eBeastRole   Role;
    public long         LootableStage;
    public float        DropChance;
    public float        Power;
    public float        PowerPerLv;
    public float        Def;
    public float        DefPerLv;
    public float        MoveSpeed;
    public float        MoveSpeedPerLv;
    public float        Recovery;
    public float        RecoveryPerLv;
    public float        LootChance;
    public float        LootChancePerLv;
    public float        LootRatio;
    public float        LootRatioPerLv;
    public float        CriChance;
    public float        CriChancePerLv;
    public float        CriRatio;
    public float        CriRatioPerLv;
    public int          SellMeatBasis;          //판매시에 획득하는 재화의 기본값 (레벨은 고려하지 않음)
    public int          SellMeatPerLv;          //판매시에 획득하는 재화의 레벨당 증가치

    /// <summary>
    /// The check ignores case because of ToUpper. A letter other than T, C, L or F leaves Role
    /// unchanged, and a null string throws.
    /// </summary>
    public void SetRole(string initial)
    {
        initial = initial.ToUpper();

        if (initial == "T")
            Role = eBeastRole.Tank;
        else if (initial == "C")
            Role = eBeastRole.Close;
        else if (initial == "L")
            Role = eBeastRole.Long;
        else if (initial == "F")
            Role = eBeastRole.Fly;
    }

    /// <summary>
    /// Only the first positive stat in this order counts, even if later stats are also above zero.
    /// It returns 0 when no stat is positive.
    /// </summary>
    public int GetStatNameID()
    {
        if(Power > 0)
            return 1900010;
        if(Def > 0)
            return 1900020;
        if(MoveSpeed > 0)
            return 1900030;
        if(Recovery > 0)
            return 1900040;
        if(LootChance > 0)
            return 1900050;
        if (LootRatio > 0)
            return 1900060;
        if(CriChance > 0)
            return 1900070;
        if (CriRatio > 0)
            return 1900080;
        return 0;
    }

    /// <summary>
    /// The check order matches GetStatNameID, so the name ID and the value refer to the same stat.
    /// Each result is the base value plus growth times level. For example, Power 10 with PowerPerLv
    /// 2 at level 3 gives 10 + 2 * 3 = 16.
    /// </summary>
    public float GetStatValue(int level, out eStat type)
    {
        if(Power > 0)
        {
            type = eStat.Power;
            return Power + (PowerPerLv * level);
        }
        if(Def > 0)
        {
            type = eStat.Def;
            return Def + (DefPerLv * level);
        }
        if(MoveSpeed > 0)
        {
            type = eStat.MoveSpeed;
            return MoveSpeed + (MoveSpeedPerLv * level);
        }
        if(Recovery > 0)
        {
            type = eStat.Recovery;
            return Recovery + (RecoveryPerLv * level);
        }
        if(LootChance > 0)
        {
            type = eStat.LootChance;
            return LootChance + (LootChancePerLv * level);
        }
        if (LootRatio > 0)
        {
            type = eStat.LootRatio;
            return LootRatio + (LootRatioPerLv * level);
        }
        if(CriChance > 0)
        {
            type = eStat.CriChance;
            return CriChance + (CriChancePerLv * level);
        }
        if (CriRatio > 0)
        {
            type = eStat.CriRatio;
            return CriRatio + (CriRatioPerLv * level);
        }
        // When no stat is positive, the method reports Nothing with a value of 0.
        type = eStat.Nothing;
        return 0;
    }
}
