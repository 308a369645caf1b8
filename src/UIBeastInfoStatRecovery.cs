/*
 * Fills the recovery panel of the beast info window. FindStats first runs the base lookup, then
 * sets a display format for each of the five Digit slots. It then reads the base, equipment,
 * research and invention recovery rates and scales them by 100 into percentages. The total is read
 * from DB as it is. ClearStat zeroes every value and resets the texts, and it runs automatically
 * whenever the object is disabled.
 */
using UnityEngine;

/// <summary>
/// 비스트 회복량 내부 데이터 창
/// </summary>
public class UIBeastInfoStatRecovery : UIBeastInfoStatGroup
{
    public override void FindStats(int beastID)
    {
        base.FindStats(beastID);

        // With "0.#", a rate of 0.125 shows as "12.5%" and 0.1 shows as "10%". Slots 1 to 3 are
        // bonuses and get a leading plus sign. Slot 4 is the total, shown as a whole number.
        Digit[0].TxtForm = "{0:0.#}%";
        Digit[1].TxtForm = "+{0:0.#}%";
        Digit[2].TxtForm = "+{0:0.#}%";
        Digit[3].TxtForm = "+{0:0.#}%";
        Digit[4].TxtForm = "{0:0}";

        // The rates are stored as fractions, so multiplying by 100 turns 0.125 into 12.5 to fit
        // the percent formats. valSum is not scaled.
        valBasis = DB.BeastDic[beastID].BaseRecover * 100f;
        valEquip = DB.GetBeastEquipValue(beastID, eStat.Recovery) * 100f;
        valResearch = GetBattleResearchValue() * 100f;
        valInvent = DB.GetInventionValue(eInvent.AddStageRecovery) * 100f;
        valSum = DB.GetBeastBattleRecovery(beastID);
    }

    public override void ClearStat()
    {
        base.ClearStat();

        valBasis = 0f;
        valEquip = 0f;
        valResearch = 0f;
        valInvent = 0f;
        valSum = 0f;

        Basis.text = "0%";
        Equip.text = "0%";
        Research.text = "0%";
        Invent.text = "0%";

        Sum.text = "0";
    }

    private float GetBattleResearchValue()
    {
        // The research bonus comes from the player's level of the candy recovery battle item,
        // which is used as the key into the battle gem factor table.
        int itemLevel = UserProperty.BattleFuncLevel[eBattleItem.CandyRecoveryBattle].Value;
        float tmEffect = DB.BattleFactorGemDic[itemLevel].AddBattleRecovery;

        return tmEffect;
    }

    private void OnDisable()
    {
        ClearStat();
    }
}
