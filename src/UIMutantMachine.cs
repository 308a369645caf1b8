/*
 * Runs a lobby drop slot that replaces a dragged beast with the next ID. While a held beast hovers
 * over it, the slot grows and shows a highlight. RequestChangeBeast locks and parks the dropped
 * beast and opens the confirmation window. Cancel restores the beast's earlier lock and shrinks
 * the slot, while execute charges candy and runs ChangeEvent, which swaps the beast for ID + 1
 * behind a cage animation. The changing flag spans from the request to the end of that sequence.
 * Size animations start after StopAllCoroutines, so only one runs at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class UIMutantMachine : UIEventTrigger 
{
    public GameObject UIParent;
    public Button Help;
    public UIMatantMachineWindow Window;
    public Transform BeastParent;

    public RectTransform MachineRect;

    public GameObject CageParent;
    public Transform CageT;
    public Transform CageStartT;
    public Transform CageEndT;
    public FXDeactiveSelf ChangeFXObj;
    public GameObject Icon;

    public FXDeactiveSelf FirstShowFX;

    public bool IsUsable { get{ return UIParent.activeSelf; } }
    public bool IsTouchEnter{ get{ return IsOverSlot; } } 

    const float DEFAULT_OVER_WIDTH = 85.0f;
    const float DEFAULT_OVER_HEIGHT = 85.0f;

    private bool changing = false;
    private bool onExtending = false;
    private bool onRestoring = false;

    private void Awake()
    {
        TouchOverFXObj.SetActive(false);
        ChangeFXObj.gameObject.SetActive(false);

        Help.onClick.AddListener(()=>
        {
            ShowHelpWindow();
        });

        CageT.position = CageStartT.position;
        CageParent.SetActive(false);

        MachineRect.sizeDelta = defaultSize;
    }

    /// <summary>
    /// Resting slot size, used by Awake and RestoreSlot; ExtendSlot grows the slot to 85 × 85
    /// instead.
    /// </summary>
    private Vector2 defaultSize = new Vector2(62.0f, 58.0f);

    public void SetActive(bool active)
    {
        UIParent.SetActive(active);
    }

    public void ExecuteFXFirstShow()
    {
        FirstShowFX.PlayRandomDelay(0.05f, 0.05f, ()=>{});
    }

    public override void OnPointerEnterDelegate(PointerEventData data)
    {
        // Returning here keeps the StopAllCoroutines below from cutting off a running change
        // sequence.
        if(changing) return;

        // Only a hover while a beast is being dragged expands the slot and marks the pointer as
        // over it.
        if(GameHost.LobbyRuler.IsOnClickBeast)
        {
            StopAllCoroutines();
            StartCoroutine(ExtendSlot());
        }
        else
        {
            return;
        }

        IsOverSlot = true;
        TouchOverFXObj.SetActive(true);
        Icon.SetActive(false);
    }

    public override void OnPointerExitDelegate(PointerEventData data)
    {
        IsOverSlot = false;
        // Same guard as on enter: during a change, the slot keeps the size the sequence gives it.
        if(!changing) SetDefaultSlotState();
    }

    void SetDefaultSlotState()
    {
        TouchOverFXObj.SetActive(false);
        Icon.SetActive(true);

        StopAllCoroutines();
        StartCoroutine(RestoreSlot());
    }

    public void RequestChangeBeast(BeastSpirit target)
    {
        // Kept so that a cancel can restore the lock state the beast had before it was parked
        // here.
        bool wasLock = target.SelfData.IsLock;

        if(changing)
        {
            CancelChangeBeast(target, wasLock);
            App.Instance.UI.ShowSplash(App.Instance.Lang.Word(50799998));
            return;
        }

        // A beast whose ID ends in 1, such as 2001, is refused with a splash, while 2002 goes on
        // to the popup.
        bool isChangeable = (target.SelfData.ID % 10 == 1);
        if(isChangeable)
        {
            CancelChangeBeast(target, wasLock);
            App.Instance.UI.ShowSplash(App.Instance.Lang.Word(60000011));
            return;
        }

        changing = true;
        IsOverSlot = false;

        // The beast stays locked and pinned to the slot while the popup is open, and beast touch
        // stays disabled until cancel or execute re-enables it.
        target.SelfData.IsLock = true;
        target.transform.position = BeastParent.position;
        GameHost.LobbyRuler.RequestBeastTouchDisable();

        ShowPopupChangeBeast(target, wasLock);
    }

    void ShowPopupChangeBeast(BeastSpirit target, bool isLocked)
    {
        int targetID = target.SelfData.ID;
        Window.ShowPopup(targetID, ()=>
        {
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick", 0.0f);
            CancelChangeBeast(target, isLocked);
        },
        ()=>
        {
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_Yes", 0.0f);
            ExecuteChangeBeast(target);
        });
    }

    void CancelChangeBeast(BeastSpirit target, bool isLocked)
    {
        target.SelfData.IsLock = isLocked;
        target.DisplayLockInfo();

        target.DropOnLobby();
        target.SetCurrentState(ePawnState.Lobby_OutFence);
        GameHost.LobbyRuler.RequestBeastTouchEnable();

        // Cleared before SetDefaultSlotState so that later hovers resize the slot again.
        changing = false;
        SetDefaultSlotState();
    }

    void ExecuteChangeBeast(BeastSpirit target)
    {
        int oriLevel = target.SelfData.ID;
        int changeCost = GameHost.GameDB.MutantChangeDic[oriLevel].Cost;

        // If candy dropped below the cost after the popup opened, nothing is charged and no change
        // runs.
        if(UserProperty.Candy.Value >= changeCost)
        {
            UserProperty.Candy.Value -= changeCost;
        }
        else
        {
            return;
        }

        GameHost.LobbyRuler.RequestBeastTouchEnable();
        StartCoroutine(ChangeEvent(target));
    }

    IEnumerator ChangeEvent(BeastSpirit target)
    {
        // Yielding an IEnumerator inside a Unity coroutine waits for it to finish, so the cage
        // appears only once the slot is fully extended.
        yield return ExtendSlot();
        CageParent.SetActive(true);

        int oriLevel = target.SelfData.ID;
        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(60000005));
        yield return null;

        Icon.SetActive(true);
        target.DropOnLobby();
        TouchOverFXObj.SetActive(false);
        ChangeFXObj.gameObject.SetActive(true);
        yield return null;

        ChangeFXObj.Play();
        yield return null;

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MutantMachine", 0.0f);
        // The old beast is removed before its replacement with ID + 1 spawns at the slot (2003
        // becomes 2004), locked and in the picked state.
        GameHost.LobbyRuler.RemoveBeastBaby(target);

        Vector3 pos = BeastParent.position;
        int newID = oriLevel + 1;
        BeastSpirit newBeast = GameHost.LobbyRuler.AddNewBeastSpirit(newID, pos, 1.0f, ePawnState.Lobby_Picked);
        newBeast.SelfData.IsLock = true;
        newBeast.DisplayLockInfo();

        // Uses scaled time, unlike the realtime wait below, so this pause stretches or freezes
        // with Time.timeScale.
        yield return new WaitForSeconds(4.5f);

        Icon.SetActive(false);
        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(60000006));

        float remain = Vector2.Distance(CageT.position, CageEndT.position);
        while(remain > 0.1f)
        {
            // Each frame covers a fixed share of the remaining distance, about 8% at 60 fps, so
            // the cage slows near the end and the loop stops within 0.1 units.
            CageT.position = Vector2.Lerp(CageT.position, CageEndT.position, Time.unscaledDeltaTime * 5.0f);
            // Keeps the new beast pinned to the slot until it is released below.
            newBeast.transform.position = BeastParent.position;
            remain = Vector2.Distance(CageT.position, CageEndT.position);
            yield return null;
        }

        GameHost.LobbyRuler.RequestAnnounceNewBeast(newID);
        GameHost.LobbyRuler.ShowMutantAlarm(newID);
        newBeast.SetCurrentState(ePawnState.Lobby_OutFence);

        yield return new WaitForSecondsRealtime(1.0f);

        remain = Vector2.Distance(CageT.position, CageStartT.position);
        while(remain > 0.1f)
        {
            // Same easing but faster, about 20% per frame at 60 fps.
            CageT.position = Vector2.Lerp(CageT.position, CageStartT.position, Time.unscaledDeltaTime * 12.0f);
            remain = Vector2.Distance(CageT.position, CageStartT.position);
            yield return null;
        }

        CageParent.SetActive(false);

        yield return RestoreSlot();
        Icon.SetActive(true);

        // Cleared only here, so hovers stay ignored and new requests are turned away for the whole
        // sequence.
        changing = false;
    }

    void ShowHelpWindow()
    {
        if(GameHost.LobbyRuler.IsOnClickBeast) return;

        UIWindowInfo help = new UIWindowInfo();
        help.Title = App.Instance.Lang.Word(60000000);
        help.Content = App.Instance.Lang.Word(60000012);
        help.UseMargin = false;
        help.LBActive = false;
        help.MBActive = false;
        help.RBActive = true;
        help.RBttnText = App.Instance.Lang.Word(10);
        help.RBttnAction = ()=>{};
        help.WidthSize = 165;
        help.HeightSize = 140;
        help.BackAction = ()=>{
            help.RBttnAction();
        };

        App.Instance.UI.ShowPopupWindow(help);
    }

    IEnumerator ExtendSlot()
    {
        var targetSize = new Vector2(DEFAULT_OVER_WIDTH, DEFAULT_OVER_HEIGHT);
        var nowSize = MachineRect.sizeDelta;
        var remain = (targetSize - nowSize).magnitude;

        while(remain > 0.02f)
        {
            // The factor of 15 × frame time is about 0.25 at 60 fps. The loop stops within 0.02
            // and then snaps to the exact target.
            nowSize = Vector2.Lerp(nowSize, targetSize, Time.unscaledDeltaTime * 15.0f);
            MachineRect.sizeDelta = nowSize;
            remain = (targetSize - nowSize).magnitude;
            yield return null;
        }

        MachineRect.sizeDelta = targetSize;
    }

    IEnumerator RestoreSlot()
    {
        var nowSize = MachineRect.sizeDelta;
        var remain = (defaultSize - nowSize).magnitude;

        while(remain > 0.05f)
        {
            // The factor of 40 × frame time is about 0.67 at 60 fps. Vector2.Lerp clamps it to 1,
            // so at 40 fps or slower the slot returns in a single frame.
            nowSize = Vector2.Lerp(nowSize, defaultSize, Time.unscaledDeltaTime * 40.0f);
            MachineRect.sizeDelta = nowSize;
            remain = (defaultSize - nowSize).magnitude;
            yield return null;
        }

        MachineRect.sizeDelta = defaultSize;
    }
}
