/*
 * Shows the critical-chance row as percentages from fractions times 100. It covers the base
 * chance, the equipment bonus, the research bonus from the gold and candy critical-chance tables,
 * and the total chance.
 */
using UnityEngine;

public class UIBeastInfoStatCriChance : UIBeastInfoStatGroup
{
    public override void FindStats(int beastID)
    {
        base.FindStats(beastID);

        Digit[0].TxtForm = "{0:0.#}%";
        Digit[1].TxtForm = "+{0:0.#}%";
        Digit[2].TxtForm = "+{0:0.#}%";
        // Invent stays at the base's −1, so SetText skips it and that field keeps the dash written
        // by the base ClearStat.
        Digit[4].TxtForm = "{0:0.#}%";

        valBasis = DB.BeastDic[beastID].CriChance * 100.0f;
        valEquip = DB.GetBeastEquipValue(beastID, eStat.CriChance) * 100.0f;
        valResearch = GetBattleResearchValue() * 100.0f;
        valSum = DB.GetBeastCriChance(beastID) * 100.0f;
    }

    public override void ClearStat()
    {
        base.ClearStat();

        valBasis = 0.0f;
        valEquip = 0.0f;
        valResearch = 0.0f;
        valSum = 0.0f;

        Basis.text = "0%";
        Equip.text = "0%";
        Research.text = "0%";
        Sum.text = "0%";
    }

    private float GetBattleResearchValue()
    {
        int goldLevel = UserProperty.BattleFuncLevel[eBattleItem.GoldCriChance].Value;
        int candyLevel = UserProperty.BattleFuncLevel[eBattleItem.CandyCriChance].Value;
        float valGold = DB.CriChanceGoldDic[goldLevel].AddChance;
        float valGem = DB.CriChanceGemDic[candyLevel].AddChance;

        return valGold + valGem;
    }

    void OnDisable()
    {
        ClearStat();
    }
}
