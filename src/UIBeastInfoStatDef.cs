/*
 * Shows the defence row. Basis is fixed at 50, the total is the beast's defence times 50, and only
 * equipment adds a percentage. Research and invention stay unset and are skipped.
 */
using UnityEngine;

public class UIBeastInfoStatDef : UIBeastInfoStatGroup
{
    public override void FindStats(int beastID)
    {
        base.FindStats(beastID);

        Digit[0].TxtForm = "{0:#.0}";
        Digit[1].TxtForm = "+{0:0.#}%";
        Digit[4].TxtForm = "{0:#.0}";

        valBasis = 50;
        valEquip = DB.GetBeastEquipValue(beastID, eStat.Def) * 100.0f;
        valSum = DB.GetBeastDefense(beastID) * valBasis;
    }

    public override void ClearStat()
    {
        base.ClearStat();

        valBasis = 0.0f;
        valEquip = 0.0f;
        valSum = 0.0f;

        Basis.text = "0.0";
        Equip.text = "0%";
        Sum.text = "0.0";
    }

    void OnDisable()
    {
        ClearStat();
    }
}
