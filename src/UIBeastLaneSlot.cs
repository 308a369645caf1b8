/*
 * Drives one lane slot in the lobby battle lineup. It shows an assigned beast's icon, stamina
 * gauge and role marker, and turns pointer events into beast entry, ejection and a drag preview.
 * The pointer handlers share three flags: isTouchDownSlot, isOnDrag and the inherited IsOverSlot.
 * Because of them, begin-drag only acts after a press that started on this slot, and the drag
 * coroutine runs until pointer-up or a new press clears isOnDrag. Each handler forwards to
 * HoldChecker before its IsEnable test, so hold detection sees events even on a disabled slot.
 * Entry and ejection go through the UILane cached in Initiailize, which must therefore run first.
 */
using System.Collections;
using SystemNumerics = System.Numerics;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDB;

using BelnoLin;
using SyncModel;

public class UIBeastLaneSlot : UIEventTrigger
{
    public Button Slot;

    public Image ScreenMask;
    public Transform BeastParent;
    public Slider StaminaGauge;
    public GameObject AlertMask;
    public Animator LockSticker;
    public Text LockStickerText;

    public GameObject ActiveFXObj;
    public Slider BeastEnterIndicator;

    public Image BeastRole;
    public FXDeactiveSelf RoleEmphasisFX;

    public Image StaminaGaugeImg;
    public Color FullStaminaColor;
    public Color MidStamiaColor;
    public Color LowStaminaColor;

    /// <summary>
    /// Null means the slot is empty, and IsAssigned tests exactly that. DeleteAssign clears it;
    /// nothing in this class ever assigns a beast to it.
    /// </summary>
    public BeastSpirit AssignedSpirit { get; set; }
    public UIBeastLaneSlotHoldCheck HoldChecker;

    public Image BeastIconRenderer;
    public GameObject BeastIconEdge;

    public GameObject BeastIconObj { get { return BeastIconRenderer.gameObject; } }

    private int slotID;
    const float iconScale = 0.4f;

    /// <summary>
    /// When true, an ordinary EjectBeast refuses and shows AlertMask instead. SetLastSlot and
    /// SetNoLastSlot toggle it.
    /// </summary>
    bool isLastSlot = false;
    /// <summary>
    /// Set by a press that passes the enable and lobby-click checks, and cleared on an enabled
    /// pointer-up. Begin-drag does nothing unless it is set.
    /// </summary>
    bool isTouchDownSlot = false;
    /// <summary>
    /// dragFakeBeast keeps looping while this is true, so clearing it on pointer down or up ends
    /// the drag preview on the next frame.
    /// </summary>
    bool isOnDrag = false;

    /// <summary>
    /// Backed by the button's enabled flag. The setter also tints ScreenMask with the button's
    /// normal or disabled colour. SetLockSlot and SetUnlockSlot change Slot.enabled directly, so
    /// they skip this tint.
    /// </summary>
    public bool IsEnable
    {
        get
        {
            return Slot.enabled;
        }
        set
        {
            Slot.enabled = value;
            if(value)
                ScreenMask.color = Slot.colors.normalColor;
            else
                ScreenMask.color = Slot.colors.disabledColor;
        }
    }

    /// <summary>
    /// Write-only shortcut to the slider value. Unlike ReloadBeastStamina, it does not recolour the
    /// gauge.
    /// </summary>
    public float BeastStaminaGauge { set { StaminaGauge.value = value; } }
    public int SlotID { get { return slotID; } }
    public bool IsAssigned { get { return AssignedSpirit != null; } }

    UILane BattleSlot;

    /// <summary>
    /// Hides every optional visual and stores the ID. That ID indexes UserProperty.BeastSlots and
    /// the unlock-stage table.
    /// </summary>
    public void Initiailize(int id)
    {
        slotID = id;

        AlertMask.SetActive(false);
        StaminaGauge.gameObject.SetActive(false);
        BeastEnterIndicator.gameObject.SetActive(false);
        BeastIconEdge.SetActive(false);
        BeastIconObj.SetActive(false);
        ActiveFXObj.SetActive(false);
        TouchOverFXObj.SetActive(false);
        HideBeastRoleColor();

        // Cached for EjectBeast and EntryBeast. OnPointerUpDelegate reads
        // GameHost.LobbyRuler.BattleSlot directly instead.
        BattleSlot = GameHost.LobbyRuler.BattleSlot;

        InitializeDrag();
    }

    public override void OnPointerDownDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        // Forwarded before the enable check, so the hold checker applies its own rules.
        HoldChecker.OnPointerDown();

        if (!IsEnable)
        {
            return;
        }

        // A press is ignored while the lobby reports a beast click in progress.
        if (GameHost.LobbyRuler.IsOnClickBeast)
        {
            return;
        }

        isTouchDownSlot = true;

        if (!IsOverSlot)
        {
            IsOverSlot = true;
            TouchOverFXObj.SetActive(true);
        }

        // Clearing this stops any drag preview still running from an earlier gesture.
        isOnDrag = false;
    }

    public override void OnPointerUpDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        HoldChecker.OnPointerUp();

        if (!IsEnable)
        {
            return;
        }

        // Only an assigned slot reacts to release. If the pointer has left the slot, the lane
        // decides the outcome through CheckSlotTouchEndState.
        if (IsAssigned)
        {
            if (IsOverSlot)
            {
                // if beast is alive then just turn off fx
                TouchOverFXObj.SetActive(false);
            }
            else
            {
                GameHost.LobbyRuler.BattleSlot.CheckSlotTouchEndState(this);
            }
        }

        // These resets are skipped when the slot is disabled, because of the early return above.
        isTouchDownSlot = false;
        IsOverSlot = false;
        isOnDrag = false;
    }

    public override void OnPointerEnterDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        HoldChecker.OnPointerEnter();

        if (!IsEnable)
        {
            return;
        }

        IsOverSlot = true;
        TouchOverFXObj.SetActive(true);
    }

    public override void OnPointerExitDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        HoldChecker.OnPointerExit();

        if (!IsEnable)
        {
            return;
        }

        IsOverSlot = false;
        TouchOverFXObj.SetActive(false);
    }

    public override void OnPointerBeginDragDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        if(!isTouchDownSlot)
        {
            return;
        }

        // Only a slot holding a beast starts a drag preview. The preview follows the pointer until
        // isOnDrag is cleared.
        if (IsAssigned)
        {
            isOnDrag = true;
            HoldChecker.OnPointerBeginDrag();
            StartCoroutine(dragFakeBeast());
        }
    }

    public void EjectBeast(bool isAlterEntry = false)
    {
        // isAlterEntry is true only when EntryBeast replaces an occupant, so a replacement
        // bypasses the last-slot guard.
        if (!isAlterEntry && isLastSlot)
        {
            AlertMask.SetActive(true);
            return;
        }

        BeastStaminaGauge = 0f;
        // Must run before DeleteAssign, which nulls AssignedSpirit. Otherwise the lane would
        // receive null instead of the ejected beast.
        BattleSlot.SetBeastESCReady(slotID, AssignedSpirit);
        DeleteAssign();

        BattleSlot.CheckSlotActive();

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BeastEjectSlot");

        DeleteIcon();
    }

    public void EntryBeast(BeastSpirit pickedBeast)
    {
        IsOverSlot = false;
        TouchOverFXObj.SetActive(false);

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BeastSlotDrop");

        // An occupied slot ejects its beast first, passing true so the swap also works on the last
        // slot.
        if (IsAssigned)
        {
            EjectBeast(true);
        }

        BattleSlot.SetBeastSlotIconMode(slotID, pickedBeast, false, false);
        BattleSlot.CheckSlotActive();

        // Plays the entry sweep on BeastEnterIndicator after the lane has updated the slot.
        StartCoroutine(ActionIndicatorEntry());
    }

    public void SetUnlockFXStart()
    {
        // Enabling the Animator starts the sticker animation, which SetLockSlot disables.
        LockSticker.enabled = true;
    }

    public void SetUnlockSlot()
    {
        LockSticker.gameObject.SetActive(false);

        Slot.enabled = true;
    }

    public void SetLockSlot()
    {
        Slot.enabled = false;
        LockSticker.enabled = false;
        LockSticker.gameObject.SetActive(true);

        // Dictionary indexer, so an ID with no entry throws KeyNotFoundException. The sticker then
        // shows the stage number.
        int unlockStage  = GameHost.GameDB.LaneSlotUnlockStageDic[slotID];
        LockStickerText.text = string.Format("{0}", unlockStage);
    }

    public void SetNoLastSlot()
    {
        isLastSlot = false;
    }
    public void SetLastSlot()
    {
        isLastSlot = true;
    }

    /// <summary>
    /// Shows the icon, edge, active FX and stamina gauge. DeleteIcon hides only the icon and edge;
    /// the FX and gauge are hidden by DeleteAssign, and EjectBeast calls both.
    /// </summary>
    public void CreateIcon(BeastSpirit spirit)
    {
        int beastID = spirit.SelfData.ID;
        Sprite img = App.Instance.BeastElements.GetLobbyBeastIconSprite(beastID);

        BeastIconRenderer.sprite = img;

        BeastIconObj.SetActive(true);
        BeastIconEdge.SetActive(true);
        ActiveFXObj.SetActive(true);
        StaminaGauge.gameObject.SetActive(true);
    }

    public void DeleteIcon()
    {
        BeastIconRenderer.sprite = null;

        BeastIconObj.SetActive(false);
        BeastIconEdge.SetActive(false);
    }

    public void DeleteAssign()
    {
        AssignedSpirit = null;

        ActiveFXObj.SetActive(false);
        StaminaGauge.gameObject.SetActive(false);
    }

    public void ReloadBeastStamina()
    {
        var data = UserProperty.BeastSlots[SlotID];
        float maxStamina = GameHost.GameDB.GetBeastMaxStamina(data.ID);
        // Ratio of current to maximum stamina. Slider clamps it to its range before the colour
        // thresholds below read it back.
        StaminaGauge.value = data.Stamina / maxStamina;

        // Both bounds are strict. For example, 190/200 = 0.95 and 30/200 = 0.15 both fall through
        // to the mid colour.
        if (StaminaGauge.value > 0.95f) //stamina is FULL!
        {
            StaminaGaugeImg.color = FullStaminaColor;
        }
        else if(StaminaGauge.value < 0.15f) //stamina is LOW!!
        {
            StaminaGaugeImg.color = LowStaminaColor;
        }
        else //stamina is Mid...
        {
            StaminaGaugeImg.color = MidStamiaColor;
        }
    }

    /// <summary>
    /// The role marker is shown only while a beast is assigned.
    /// </summary>
    public void ShowBeastRoleColor()
    {
        if(IsAssigned)
        {
            BeastRole.gameObject.SetActive(true);
        }
        else
        {
            BeastRole.gameObject.SetActive(false);
        }
    }

    public void HideBeastRoleColor()
    {
        BeastRole.gameObject.SetActive(false);
    }

    public void RoleEmphasis()
    {
        // MainModule is a struct, but it writes through to the particle system. Setting startColor
        // on this local copy therefore takes effect.
        var mainModule = RoleEmphasisFX.FX.main;
        mainModule.startColor = BeastRole.color;
        RoleEmphasisFX.Play();
    }

    /// <summary>
    /// Sweeps the indicator from 0 to 1 and back, twice. fillOrigin is flipped so the fill grows
    /// from one side and recedes from the other. At speed 4.5 per unscaled second, each leg takes
    /// about 0.22 s, plus a 0.1 s pause at the top, so the whole run lasts roughly 1.1 s.
    /// </summary>
    IEnumerator ActionIndicatorEntry()
    {
        float speed = 4.5f;
        float value = 0f;
        bool forward = true;
        Image img = BeastEnterIndicator.fillRect.GetComponent<Image>();
        img.fillOrigin = 1;
        BeastEnterIndicator.value = value;
        BeastEnterIndicator.gameObject.SetActive(true);
        int count = 0;
        while (count < 2)
        {
            yield return null;

            // The slider shows the value from the previous frame. An overshoot past 1 or below 0
            // is clamped by the Slider.
            BeastEnterIndicator.value = value;
            if (forward)
            {
                value += Time.unscaledDeltaTime * speed;
                if (value >= 1f)
                {
                    // Realtime wait and unscaled delta keep the animation running when
                    // Time.timeScale is zero.
                    yield return new WaitForSecondsRealtime(0.1f);
                    forward = false;
                    img.fillOrigin = 0;
                }
            }
            else
            {
                value -= Time.unscaledDeltaTime * speed;
                if (value <= 0f)
                {
                    forward = true;
                    img.fillOrigin = 1;
                    count++;
                }
            }

            // The animation freezes while the app reports a pause.
            while ( App.Instance.IsPaused)
            {
                yield return null;
            }
        }

        BeastEnterIndicator.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clones the icon as a greyed, translucent, 1.2× preview parented to this slot. It follows the
    /// pointer until isOnDrag goes false, then destroys the clone.
    /// </summary>
    IEnumerator dragFakeBeast()
    {
        var fakeBeast = Instantiate(BeastIconObj);
        fakeBeast.transform.position = BeastParent.transform.position;
        fakeBeast.transform.SetParent(transform);

        var fakeImg = fakeBeast.GetComponent<Image>(); 
        fakeImg.color = new Color(0.8f, 0.8f, 0.8f, 0.66f);

        fakeBeast.transform.localScale = Vector3.one * 1.2f;

        float limitY = GameHost.Bind.Lobby.SpiritIconRenderLimitY;
        GameHost.Bind.RequestNoTouchGuide(UINoneTouchGuide.Requestor.SpiritIcon);

        Camera cam = App.Instance.LobbyCamera;

        while (isOnDrag)
        {
            Vector2 touchPos = Input.mousePosition;
            Vector3 fincalPos = cam.ScreenToWorldPoint(touchPos);
            fincalPos.z = 0f;
            // Only an upper bound applies. With limitY 2, a pointer at world y 3.5 is placed at 2.
            fincalPos.y =  fincalPos.y < limitY ? fincalPos.y : limitY;

            fakeBeast.transform.position = fincalPos;
            yield return null;
        }

        // Unity's overloaded null check also treats a clone destroyed elsewhere as null.
        if(fakeBeast != null)
        {
            GameObject.Destroy(fakeBeast);
            fakeBeast = null;
        }
    }
}
