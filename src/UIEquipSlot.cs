/*
 * Handles one equipment slot in the lobby equip screen and reports touches, holds and drags to its
 * UIEquip owner by SlotID. Initialize must run first: it stores the owner and ID, computes the
 * world-space drag bounds into DragLimit and sets the inherited hold timings. A press starts the
 * hold check only when an icon is showing. If the hold completes first, IsButtonHold blocks the
 * drag. Otherwise begin-drag tells the owner and dims the icon, and each drag event sends a
 * clamped world position to the owner. The down, enter, exit, up and begin-drag handlers return
 * early while the slot is locked.
 */
using SystemNumerics = System.Numerics;

using UnityEngine;
using UnityEngine.UI;

using GameDB;
using BelnoLin;

public class UIEquipSlot : UIEventTrigger
{
    public Button Slot;
    public Image Icon;
    public Text Level;
    public GameObject LockMask;

    /// <summary>
    /// Locking is represented only by the disabled button.
    /// </summary>
    public bool IsLocked
    {
        get
        {
            return !Slot.enabled;
        }
    }

    public int SlotID { get; private set; } 
    public UIEquip EquipMaster { get; private set; }

    public Vector2 FirstTouchPos { get; private set; }
    public Vector2 DragStartPos { get; private set; }

    public virtual void Initialize(UIEquip master, int slotID)
    {
        SlotID = slotID;
        EquipMaster = master;
        InitializeDrag();
        SetClearEquip();

        Vector4 fence = GameHost.Bind.Lobby.LobbyFence;

        const float equipIconOffset = 1.1f;
  
        // The horizontal limits are symmetric. For example, a LobbyOffsetRight of 5 gives an x
        // range of −3.9 to 3.9.
        float dragLeft = GameHost.GameScreen.LobbyOffsetRight - equipIconOffset;
        float top = (GameHost.GameScreen.LobbyWorldOffsetFloorTop - equipIconOffset);

        float dragLimitL = -dragLeft;
        float dragLimitR = dragLeft;

        float dragXZ = fence.z;
        float dragY = top;

        // Packed as (min x, max x, min y, max y), matching the clamps in OnPointerDragDelegate.
        DragLimit = new Vector4(dragLimitL, dragLimitR, dragXZ, dragY);

        // Overrides the inherited hold timing fields for equipment slots.
        holdCheckStartTime = 0.1f;
        holdTime = 0.33f;
        IsOverSlot = false;
    }

    public virtual void SetLockSlot()
    {
        LockMask.SetActive(true);
        Slot.enabled = false;
    }

    public virtual void SetUnlockSlot()
    {
        LockMask.SetActive(false);
        Slot.enabled = true;
    }

    public virtual void SetPlaceEquip(EquipData item)
    {
        Icon.gameObject.SetActive(true);
        Icon.sprite = EquipMaster.GetItemIcon(item.ID);
        Icon.color = Color.white;

        Level.gameObject.SetActive(true);
        Level.text = string.Format("{0}", item.Level);

        { //code cleaning
            var color = Icon.color;
            color.a = 1f;
            Icon.color = color;
            // The level text colour comes from the owner according to the item's level.
            Level.color = EquipMaster.GetLevelColor(item.Level);
        }
    }

    public virtual void SetClearEquip()
    {
        Icon.gameObject.SetActive(false);
        Level.gameObject.SetActive(false);
        HoldGauge.gameObject.SetActive(false);
        TouchOverFXObj.SetActive(false);
    }

    /// <summary>
    /// Restores full alpha after a pick while keeping the RGB channels.
    /// </summary>
    public virtual void SetCleanIcon()
    {
        {//code cleaning
            var color = Icon.color;
            color.a = 1f;
            Icon.color = color;
            var col = Level.color;
            col.a = 1f;
            Level.color = col;
        }
    }

    /// <summary>
    /// Hides the hold gauge and dims the icon and level to show that the item is being carried.
    /// </summary>
    public virtual void SetPickedEquip()
    {
        HoldGauge.value = 0f;
        HoldGauge.gameObject.SetActive(false);

        {//code cleaning
            var color = Icon.color;
            color.a = 0.35f;
            Icon.color = color;
            var col = Level.color;
            col.a = 0.4f;
            Level.color = col;
        }
    }

    public override void OnPointerDownDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        if (IsLocked) return;

        if (!IsOverSlot)
        {
            IsOverSlot = true;
            TouchOverFXObj.SetActive(true);
        }

        // Recorded as the press point, which the drag handler later eases toward the drag start.
        FirstTouchPos = data.position;
        EquipMaster.OnTouchDown(SlotID);

        // Empty slots never start a hold check.
        if (Icon.gameObject.activeSelf)
        {
            StartCheckHold();
        }
    }

    public override void OnPointerEnterDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        if (IsLocked) return;

        IsOverSlot = true;
        TouchOverFXObj.SetActive(true);
    }

    public override void OnPointerExitDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        if (IsLocked) return;

        IsOverSlot = false;
        TouchOverFXObj.SetActive(false);
    }

    public override void OnPointerUpDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        if (IsLocked) return;

        IsButtonHold = false;
        SetCleanIcon();
        EquipMaster.OnTouchUp(SlotID);

        TouchOverFXObj.SetActive(false);
        IsOverSlot = false;
    }

    public override void OnPointerBeginDragDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        if (IsLocked) return;
        // A completed hold suppresses dragging for the rest of the gesture.
        if (IsButtonHold) return;

        DragStartPos = data.position;
        // StartDetectHold requires IsOverSlot, so clearing it here keeps a pending hold from
        // firing mid-drag.
        IsOverSlot = false;
        EquipMaster.OnStartDrag(SlotID);

        SetPickedEquip();
    }

    public override void OnPointerDragDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        // Eases the press point toward the drag-start point, closing a share of the gap equal to
        // delta × 10 each event (about 20% at 0.02 s). touchPos therefore slides smoothly from
        // press-relative to pointer-exact.
        FirstTouchPos = Vector2.Lerp(FirstTouchPos, DragStartPos, Time.unscaledDeltaTime * 10f);

        Vector2 dragSum = data.position - DragStartPos;
        Vector2 touchPos = FirstTouchPos + dragSum;

        Vector3 fincalPos = App.Instance.LobbyCamera.ScreenToWorldPoint(touchPos);
        fincalPos.y = fincalPos.y < DragLimit.z ? DragLimit.z : (fincalPos.y > DragLimit.w ? DragLimit.w : fincalPos.y);
        fincalPos.x = fincalPos.x < DragLimit.x ? DragLimit.x : (fincalPos.x > DragLimit.y ? DragLimit.y : fincalPos.x);
        // Depth is fixed at 10 regardless of the camera conversion.
        fincalPos.z = 10f;

        EquipMaster.OnDraging(fincalPos);
    }

    public override void StartDetectHold()
    {
        // Repeats the hover check so the owner's OnStartHold is only called when the hold can
        // actually be completed.
        if (!IsOverSlot) return;

        base.StartDetectHold();
        EquipMaster.OnStartHold(SlotID);
    }

    public override void OnPointerEndDragDelegate(UnityEngine.EventSystems.PointerEventData data)
    {}
}
