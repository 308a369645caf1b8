/// <summary>
/// Shows the attack row of a beast's info panel. FindStats lets the base mark every value unset. It
/// then fills basis and total with raw and final power, shown as unit strings. Equipment, research
/// and invention are shown as "+x%" from fractions times 100, and research adds the gold-level and
/// candy-level power bonuses. ClearStat zeroes the values and writes "0" and "0%" placeholders, and
/// it runs whenever the component is disabled.
/// </summary>
public class UIBeastInfoStatAttack : UIBeastInfoStatGroup
{
    public override void FindStats(int beastID)
    {
        base.FindStats(beastID);

        Digit[0].IsUnit = true;
        Digit[1].TxtForm = "+{0:0.#}%";
        Digit[2].TxtForm = "+{0:0.#}%";
        Digit[3].TxtForm = "+{0:0.#}%";
        Digit[4].IsUnit = true;

        valBasis = DB.GetBeastRawPower(beastID);
        valEquip = DB.GetBeastEquipValue(beastID, eStat.Power) * 100.0f;
        valResearch = GetBattleResearchValue() * 100.0f;
        valInvent = DB.GetInventionValue(eInvent.AddAtk) * 100.0f;
        valSum = DB.GetBeastPower(beastID);
    }

    public override void ClearStat()
    {
        base.ClearStat();

        valBasis = 0.0f;
        valEquip = 0.0f;
        valResearch = 0.0f;
        valInvent = 0.0f;
        valSum = 0.0f;

        Basis.text = "0";
        Equip.text = "0%";
        Research.text = "0%";
        Invent.text = "0%";
        Sum.text = "0";
    }

    private float GetBattleResearchValue()
    {
        int goldLevel = UserProperty.BattleFuncLevel[eBattleItem.GoldPower].Value;
        int candyLevel = UserProperty.BattleFuncLevel[eBattleItem.CandyPower].Value;
        float valGold = DB.BattleFactorDic[goldLevel].AddPower;
        float valGem = DB.BattleFactorGemDic[candyLevel].AddPower;

        return valGold + valGem;
    }

    void OnDisable()
    {
        ClearStat();
    }
}
