/// <summary>
/// Shows the gold-loot-chance row as percentages from fractions times 100: base chance, equipment
/// and invention bonuses, and total chance. Research stays at the base's −1, so it is never written
/// and keeps its dash.
/// </summary>
public class UIBeastInfoStatLootChance : UIBeastInfoStatGroup
{
    public override void FindStats(int beastID)
    {
        base.FindStats(beastID);

        Digit[0].TxtForm = "{0:0.#}%";
        Digit[1].TxtForm = "+{0:0.#}%";
        Digit[3].TxtForm = "+{0:0.#}%";
        Digit[4].TxtForm = "{0:0.#}%";

        valBasis = DB.GetBeastRawGoldLootChance(beastID) * 100.0f;
        valEquip = DB.GetBeastEquipValue(beastID, eStat.LootChance) * 100.0f;
        valInvent = DB.GetInventionValue(eInvent.WreckHitGoldChance) * 100.0f;
        valSum = DB.GetBeastGoldLootChance(beastID) * 100.0f;
    }

    public override void ClearStat()
    {
        base.ClearStat();

        valBasis = 0.0f;
        valEquip = 0.0f;
        valInvent = 0.0f;
        valSum = 0.0f;

        Basis.text = "0";
        Equip.text = "0%";
        Invent.text = "0%";
        Sum.text = "0";
    }

    void OnDisable()
    {
        ClearStat();
    }
}
