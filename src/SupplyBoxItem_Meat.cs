/*
 * The meat box plays its open effect and sound at the box position, then requests iconCount meat
 * drops there, each with touchedItemAmount cast to int.
 */
using System;
using UnityEngine;

public class SupplyBoxItem_Meat : ISupplyBoxItem
{
    private Transform supplyBoxTrans;
    private long touchedItemAmount;
    private string strSoundName;
    private int iconCount;
    private FXDestroySelf openFX;
    private Action<eSFX_Priority, string, FXDestroySelf, Vector3> playOpenFXAndSFX;
    
    public void Initialize(SupplyBoxItemInfo _itemInfo)
    {
        supplyBoxTrans = _itemInfo.SupplyBoxTrans;
        touchedItemAmount = _itemInfo.TouchedItemGetAmount;
        strSoundName = _itemInfo.StrSoundName;
        iconCount = _itemInfo.ItemIconCount;
        openFX = _itemInfo.OpenFX;
        playOpenFXAndSFX = _itemInfo.PlayOpenFXAndSFX;
    }

    public void ExecuteItem()
    {
        playOpenFXAndSFX(eSFX_Priority.Normal, strSoundName, openFX, supplyBoxTrans.position);

        // Each request gets the full amount. For example, 4 icons with amount 5 makes four
        // requests of 5 each, and iconCount 0 makes none.
        for (int i = 0; i < iconCount; i++)
        {
            GameHost.RequestMeatDrop(supplyBoxTrans.position, (int)touchedItemAmount);
        }
    }
}
