/*
 * Fills the stamina panel. Only the base slot and the total slot are used, and the total is the
 * raw maximum stamina itself because no bonuses are added. Disabling the object clears both values
 * and both texts.
 */
using UnityEngine;

/// <summary>
/// 비스트 스테미나 내부 데이터 창
/// </summary>
public class UIBeastInfoStatStamina : UIBeastInfoStatGroup
{
    public override void FindStats(int beastID)
    {
        base.FindStats(beastID);

        // The "#" format prints an empty string for zero, which is why ClearStat writes "0" into
        // the texts directly.
        Digit[0].TxtForm = "{0:#}";
        Digit[4].TxtForm = "{0:#}";

        valBasis = DB.GetBeastRawMaxStamina(beastID);
        valSum = valBasis;
    }

    public override void ClearStat()
    {
        base.ClearStat();

        valBasis = 0f;
        valSum = 0f;

        Basis.text = "0";
        Sum.text = "0";
    }

    private void OnDisable()
    {
        ClearStat();
    }
}
