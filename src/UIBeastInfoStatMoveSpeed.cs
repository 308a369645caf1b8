/*
 * Shows the move-speed row: raw and final speed with one decimal, and the equipment bonus as a
 * percentage. Research and invention stay unset at −1 and are skipped by SetText.
 */
using UnityEngine;

/// <summary>
/// 이동속도
/// </summary>
public class UIBeastInfoStatMoveSpeed : UIBeastInfoStatGroup
{
    public override void FindStats(int beastID)
    {
        base.FindStats(beastID);

        Digit[0].TxtForm = "{0:0.#}";
        Digit[1].TxtForm = "+{0:0.#}%";
        Digit[4].TxtForm = "{0:0.#}";

        valBasis = DB.GetBeastRawMoveSpeed(beastID);
        valEquip = DB.GetBeastEquipValue(beastID, eStat.MoveSpeed) * 100.0f;
        valSum = DB.GetBeastMoveSpeed(beastID);
    }

    public override void ClearStat()
    {
        base.ClearStat();

        valBasis = 0.0f;
        valEquip = 0.0f;
        valSum = 0.0f;

        Basis.text = "0";
        Equip.text = "0%";
        Sum.text = "0";
    }

    void OnDisable()
    {
        ClearStat();
    }
}
