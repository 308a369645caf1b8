/*
 * Turns an equipment slot into a trash slot. Placing an item opens a confirmation popup.
 * Confirming asks the owner to throw the item away and plays feedback. Cancelling, which the back
 * action also does, moves the item to where it came from, or to the first empty inventory slot
 * when that is not possible. OnEnable reopens the prompt for any item still sitting in the slot.
 */
using SystemNumerics = System.Numerics;

using UnityEngine;
using UnityEngine.UI;
using GameDB;

using BelnoLin;

public class UIEquipTrashSlot : UIEquipSlot
{
    private App.Localize Lang;

    public override void Initialize(UIEquip master, int slotID)
    {
        base.Initialize(master, slotID);
        Lang = App.Instance.Lang;
    }

    public override void SetPlaceEquip(EquipData item)
    {
        // Copied into a local so the cancel action uses the place read at drop time, not whatever
        // item.Place holds when the button is pressed.
        int beforePlace = item.Place;

        base.SetPlaceEquip(item);

        int level = item.Level;
        string itemName = EquipMaster.GetItemFullNameSet(item.ID, level);
        // The localized format string receives the item's full name for its level.
        string content = string.Format(Lang.Word(1901401), itemName);

        var title = Lang.Word(1901400);

        var trashWindow = new UIWindowInfo()
        {
            Title = title,
            Content = content
        };

        trashWindow.MBActive = false;

        trashWindow.LBActive = true;
        trashWindow.LBttnText = Lang.Word(1901402);
        trashWindow.LBttnAction = () => {
            EquipMaster.RequestThrowAwayItem(SlotID);
            App.Instance.UI.ShowSplash(Lang.Word(1901403));
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_EquipTrash");
        };

        trashWindow.RBActive = true;
        trashWindow.RBttnText = Lang.Word(12);
        trashWindow.RBttnAction = () =>
        {
            // The item cannot go back if it came from this trash slot itself or if its old place
            // is now occupied. In those cases it goes to the first empty inventory slot instead.
            if (beforePlace == SlotID || EquipMaster.GetItemInSlot(beforePlace) != null)
            {
                int inven = EquipMaster.GetFirstEmptyInvenSlotID();
                // When that ID equals 999, any item already there is thrown away before the swap.
                if (inven == 999)
                {
                    EquipData item2 = EquipMaster.GetItemInSlot(inven);
                    if (item2 != null)
                    {
                        EquipMaster.RequestThrowAwayItem(inven);
                    }
                }
                EquipMaster.SwapItem(SlotID, inven);
            }
            else
            {
                EquipMaster.SwapItem(SlotID, beforePlace);
            }
        };

        // Back behaves exactly like cancel, so dismissing the popup never discards the item.
        trashWindow.BackAction = () =>
        {
            trashWindow.RBttnAction();
        };

        trashWindow.WidthSize = 150;
        trashWindow.HeightSize = 90;

        App.Instance.UI.ShowPopupWindow(trashWindow);
    }

    void OnEnable()
    {
        // Re-enabling the slot while it still holds an item prompts the player again.
        var equip = EquipMaster.GetItemInSlot(SlotID);
        if (equip != null)
        {
            SetPlaceEquip(equip);
        }
    }
}
