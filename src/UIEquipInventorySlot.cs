/*
 * Inventory slot with an alert mark and an unlock paid in candy. A locked slot shows its cost and
 * unlock button, and UIEquip decides which single locked slot is next in line. That slot's button
 * is enabled and tinted Purchasable only when Candy covers the cost. Buying through the popup
 * unlocks the slot and asks EquipMaster to advance the next slot in line.
 */
using RecentSlotDictionary = System.Collections.Generic.Dictionary<UnityEngine.EventSystems.PointerEventData.FramePressState, UnityEngine.GameObject>;

using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UniRx;

public class UIEquipInventorySlot : UIEquipSlot
{
    public GameObject AlertMark;
    public Button UnlockButton;
    public Image LockImage;
    public Text Cost;
    public Color Purchasable;
    public Color NotAChance;

    private int unlockCost;

    public override void SetClearEquip()
    {
        base.SetClearEquip();
        SetMarkDeactive();
    }

    public override void SetLockSlot()
    {
        base.SetLockSlot();
        UnlockButton.gameObject.SetActive(true);
        Cost.gameObject.SetActive(true);
        // unlockCost is set only here, so on a slot that was never locked ReloadInfo compares
        // Candy against 0.
        unlockCost = GameHost.GameDB.EquipInventoryUnlockCost;
        Cost.text = unlockCost.ToString();
        UnlockButton.onClick.AddListener(() => ShowBuyPopup());
    }

    public void SetReadyForUnlock()
    {
        Cost.gameObject.SetActive(true);
        ReloadInfo();
    }

    /// <summary>
    /// Recomputes purchasability from current Candy; e.g. a cost of 100 with exactly 100 candy
    /// enables the button.
    /// </summary>
    public void ReloadInfo()
    {
        if (UserProperty.Candy.Value >= unlockCost)
        {
            UnlockButton.enabled = true;
            LockImage.color = Purchasable;
        }
        else
        {
            UnlockButton.enabled = false;
            LockImage.color = NotAChance;
        }
    }

    /// <summary>
    /// Locked slots behind the next one in line hide their cost and cannot be bought.
    /// </summary>
    public void SetNotMyTurnUnlock()
    {
        Cost.gameObject.SetActive(false);
        UnlockButton.enabled = false;
        LockImage.color = NotAChance;
    }

    public override void OnPointerDownDelegate(PointerEventData data)
    {
        base.OnPointerDownDelegate(data);
        SetMarkDeactive();
    }

    public override void SetUnlockSlot()
    {
        base.SetUnlockSlot();
        UnlockButton.gameObject.SetActive(false);
        Cost.gameObject.SetActive(false);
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

    /// <summary>
    /// The left button and the back key only play the cancel sound. On success, the right button
    /// unlocks this slot and drops its click listeners so the popup no longer opens. It then
    /// advances the next purchasable slot and shows a confirmation; on failure nothing further
    /// happens here.
    /// </summary>
    private void ShowBuyPopup()
    {
        var lang = App.Instance.Lang;
        UIWindowInfo popup = new UIWindowInfo()
        {
            Title = lang.Word(1901200),
            Content = string.Format("\n{0}", lang.Word(1901201)),
        };
        popup.ShowCandy = true;
        popup.ResourceAmount = unlockCost;
        popup.LBActive = true;
        popup.LBttnText = lang.Word(13);
        popup.LBttnAction = () => App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_No");
        popup.MBActive = false;
        popup.RBActive = true;
        popup.RBttnText = lang.Word(1901200);
        popup.RBttnAction = () =>
        {
            bool isSucced = false;
            UserProperty.RequestEquipInvenSlotUnlock(out isSucced);
            if (isSucced)
            {
                App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_Yes");
                SetUnlockSlot();
                UnlockButton.onClick.RemoveAllListeners();
                EquipMaster.SetReadyUnlockableInven();
                App.Instance.UI.ShowSplash(App.Instance.Lang.Word(1901911));
            }
        };
        popup.BackAction = () => popup.LBttnAction();
        popup.WidthSize = 150;
        popup.HeightSize = 120;
        App.Instance.UI.ShowPopupWindow(popup);
    }
}
