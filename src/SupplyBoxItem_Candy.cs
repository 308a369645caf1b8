/*
 * The candy box plays its open effect and sound at the box position, then requests iconCount candy
 * drops there, each with touchedItemAmount cast to int.
 */
using System;
using UnityEngine;

public class SupplyBoxItem_Candy : ISupplyBoxItem
{
    private Action<eSFX_Priority, string, FXDestroySelf, Vector3> playOpenFXAndSFX;
    private Transform supplyBoxTrans;
    private string strSoundName;
    private FXDestroySelf openFX;
    private long touchedItemAmount;
    private int iconCount;

    public void Initialize(SupplyBoxItemInfo _itemInfo)
    {
        touchedItemAmount = _itemInfo.TouchedItemGetAmount;
        iconCount = _itemInfo.ItemIconCount;
        supplyBoxTrans = _itemInfo.SupplyBoxTrans;
        strSoundName = _itemInfo.StrSoundName;
        openFX = _itemInfo.OpenFX;
        playOpenFXAndSFX = _itemInfo.PlayOpenFXAndSFX;
    }

    
    public void ExecuteItem() 
    {
        //소리 재생
        playOpenFXAndSFX(eSFX_Priority.Normal, strSoundName, openFX, supplyBoxTrans.position);

        // The full amount is passed to each drop, not divided among them. For example, 3 icons
        // with amount 10 makes three requests of 10 each, and iconCount 0 makes no requests.
        for (int i = 0; i < iconCount; i++)
        {
            GameHost.RequestCandyDrop(supplyBoxTrans.position, (int)touchedItemAmount);
        }
    }
}
