/// <summary>
/// Shows the gold-loot-ratio row as percentages from fractions times 100, with the base rounded to
/// a whole percent. Research adds the gold and candy AddGoldLootRatio entries. When the ad gold
/// buff is active the total is divided by it, so a ratio of 3.0 with a buff of 2 shows 150% rather
/// than 300%. ClearStat writes "0%" to every field.
/// </summary>
public class UIBeastInfoStatLootRatio : UIBeastInfoStatGroup
{
    public override void FindStats(int beastID)
    {
        base.FindStats(beastID);

        Digit[0].TxtForm = "{0:0}%";
        Digit[1].TxtForm = "+{0:0.#}%";
        Digit[2].TxtForm = "+{0:0.#}%";
        Digit[3].TxtForm = "+{0:0.#}%";
        Digit[4].TxtForm = "{0:0.#}%";

        var adBuff = DB.IsActiveADGoldBuff ? DB.ADGoldBuff : 1f;

        valBasis = DB.GetBeastRawGoldLootRatio(beastID) * 100.0f;
        valEquip = DB.GetBeastEquipValue(beastID, eStat.LootRatio) * 100.0f;
        valResearch = GetBattleResearchValue() * 100.0f;
        valInvent = DB.GetInventionValue(eInvent.WreckHitGoldRatio) * 100.0f;
        valSum = DB.GetBeastGoldLootRatio(beastID) / adBuff * 100.0f;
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
        int goldLevel = UserProperty.BattleFuncLevel[eBattleItem.GoldLootRatio].Value;
        int candyLevel = UserProperty.BattleFuncLevel[eBattleItem.CandyLootRatio].Value;

        float valGold = DB.BattleFactorDic[goldLevel].AddGoldLootRatio;
        float valGem = DB.BattleFactorGemDic[candyLevel].AddGoldLootRatio;

        return valGold + valGem;
    }

    void OnDisable()
    {
        ClearStat();
    }
}
