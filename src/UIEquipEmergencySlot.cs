/*
 * Emergency slot that is visible only while it holds an item: placing an item shows it, and
 * clearing hides both the slot and its alert mark. Pressing the slot also dismisses the alert
 * mark.
 */
using RecentSlotDictionary = System.Collections.Generic.Dictionary<UnityEngine.EventSystems.PointerEventData.FramePressState, UnityEngine.GameObject>;

using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UniRx;


public class UIEquipEmergencySlot : UIEquipSlot
{
    public GameObject AlertMark;

    public override void SetPlaceEquip(EquipData item)
    {
        gameObject.SetActive(true);
        base.SetPlaceEquip(item);
    }

    public override void SetClearEquip()
    {
        base.SetClearEquip();
        SetMarkDeactive();
        gameObject.SetActive(false);
    }

    public override void OnPointerDownDelegate(PointerEventData data)
    {
        base.OnPointerDownDelegate(data);
        SetMarkDeactive();
    }

    public void SetMarkActive()
    {
        AlertMark.SetActive(true);
    }

    public void SetMarkDeactive()
    {
        AlertMark.SetActive(false);
    }
}
