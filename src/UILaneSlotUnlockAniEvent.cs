/*
 * Animation event that marks the slot unlocked when its unlock animation ends.
 */
using UnityEngine;

public class UILaneSlotUnlockAniEvent : MonoBehaviour
{
    public UIBeastLaneSlot Slot;

    public void UnlockAniFinished()
    {
        Slot.SetUnlockSlot();
    }
}
