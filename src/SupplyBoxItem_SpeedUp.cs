/*
 * The speed-up box plays its open effect and sound at the box position, then calls
 * GameHost.SpeedUpBeastBySupplyBox. It reads no amount from the item info.
 */
using System;
using UnityEngine;

public class SupplyBoxItem_SpeedUp : ISupplyBoxItem
{
    private Action<eSFX_Priority, string, FXDestroySelf, Vector3> playOpenFXAndSFX;

    private Transform supplyBoxTrans;
    private string strSoundName;
    private FXDestroySelf openFX;

    public void Initialize(SupplyBoxItemInfo _itemInfo)
    {
        supplyBoxTrans = _itemInfo.SupplyBoxTrans;
        strSoundName = _itemInfo.StrSoundName;
        openFX = _itemInfo.OpenFX;
        playOpenFXAndSFX = _itemInfo.PlayOpenFXAndSFX;
    }

    public void ExecuteItem()
    {
        //소리 재생
        playOpenFXAndSFX(eSFX_Priority.Normal, strSoundName, openFX, supplyBoxTrans.position);

        GameHost.SpeedUpBeastBySupplyBox();
    }
}
