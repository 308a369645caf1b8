/*
 * Shows the critical-damage row. Basis is power times 1.1 and the total is power times the beast's
 * critical ratio, both shown as unit strings. Equipment, research and invention are "+x%" bonuses
 * from fractions times 100.
 */
using UnityEngine;

public class UIBeastInfoStatCriRatio : UIBeastInfoStatGroup
{
    public override void FindStats(int beastID)
    {
        base.FindStats(beastID);

        Digit[0].IsUnit = true;
        Digit[1].TxtForm = "+{0:0.#}%";
        Digit[2].TxtForm = "+{0:0.#}%";
        Digit[3].TxtForm = "+{0:0.#}%";
        Digit[4].IsUnit = true;

        valBasis = DB.GetBeastPower(beastID) * 1.1f;
        valEquip = DB.GetBeastEquipValue(beastID, eStat.CriRatio) * 100.0f;
        valResearch = GetBattleResearchValue() * 100.0f;
        valInvent = DB.GetInventionValue(eInvent.AddCriRatio) * 100.0f;
        // Example: power 200 with a critical ratio of 1.5 gives a total of 300 against a basis of
        // 220.
        valSum = DB.GetBeastPower(beastID) * DB.GetBeastCriRatio(beastID);
    }

    public override void ClearStat()
    {
        base.ClearStat();

        valBasis = 0.0f;
        valEquip = 0.0f;
        valResearch = 0.0f;
        valInvent = 0.0f;
        valSum = 0.0f;

        Basis.text = "0%";
        Equip.text = "0%";
        Research.text = "0%";
        Invent.text = "0%";
        Sum.text = "0%";
    }

    private float GetBattleResearchValue()
    {
        int goldLevel = UserProperty.BattleFuncLevel[eBattleItem.GoldCriRatio].Value;
        int candyLevel = UserProperty.BattleFuncLevel[eBattleItem.CandyCriRatio].Value;
        // Research adds the AddCriticalRatio entries for the gold and candy levels.
        float valGold = DB.BattleFactorDic[goldLevel].AddCriticalRatio;
        float valGem = DB.BattleFactorGemDic[candyLevel].AddCriticalRatio;

        return valGold + valGem;
    }

    void OnDisable()
    {
        ClearStat();
    }
}
