/*
 * The heal box plays its open effect and sound, then heals every beast through HealToWholeBeast.
 * It passes the heal value and a callback that picks the heal effect based on that value.
 */
using System;
using UnityEngine;

public class SupplyBoxItem_Heal : ISupplyBoxItem
{
    private Action<eSFX_Priority, string, FXDestroySelf, Vector3> playOpenFXAndSFX;
    private Transform supplyBoxTrans;
    private string strSoundName;
    private FXDestroySelf openFX;

    private float healPercent;

    public void Initialize(SupplyBoxItemInfo _itemInfo)
    {
        // The heal value comes from TouchedDemicalAmount, not TouchedItemGetAmount.
        healPercent = _itemInfo.TouchedDemicalAmount;
        supplyBoxTrans = _itemInfo.SupplyBoxTrans;
        strSoundName = _itemInfo.StrSoundName;
        openFX = _itemInfo.OpenFX;
        playOpenFXAndSFX = _itemInfo.PlayOpenFXAndSFX;
    }

    public void ExecuteItem()
    {
        playOpenFXAndSFX(eSFX_Priority.Normal, strSoundName, openFX, supplyBoxTrans.position);



        Action<Vector3, Transform> applyHealFX = (pos, parent) =>
        {
            // Values up to 0.3 use the normal heal effect and larger ones use the super heal
            // effect. For example, 0.25 gives the normal effect and 0.5 gives the super one.
            FXDestroySelf createdFX = healPercent <= 0.3f ? 
            App.Instance.FXElements.SupplyBox_HealFX : 
            App.Instance.FXElements.SupplyBox_SuperHealFX;

            GameHost.PlayFX(createdFX.gameObject, pos, parent);
        };

        // HealToWholeBeast supplies the position and parent each time it calls applyHealFX.
        GameHost.HealToWholeBeast(healPercent, applyHealFX);
    }
}
