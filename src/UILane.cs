/*
 * Manages the lobby's beast lane slots: placing a beast into a slot as an icon, swapping two
 * slots, routing a dropped beast, and ejecting a beast into an escape queue. Ejected beasts go
 * into UserProperty.BeastEscQueue, and entryDic pairs each one with a pooled icon element. A micro
 * coroutine then returns them to the lobby one at a time, every four seconds of unscaled time,
 * until the queue is empty. Initialize must run before SetBeastESCReady, because the pool is
 * fetched and prepared there. The bulk slot toggles do nothing until the lobby ruler is
 * initialized.
 */
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UILane
{
    private UILaneESCPool pool;
    /// <summary>
    /// Keys are the queued beasts' data and values are their visible escape icons; Add throws if
    /// the same data is queued twice while still present.
    /// </summary>
    private Dictionary<BeastData, UILaneESCElement> entryDic = new Dictionary<BeastData, UILaneESCElement>();
    
    private LobbyRuler Ruler { get { return GameHost.LobbyRuler; } }

    /// <summary>
    /// Starts with the escape panel hidden and every slot's hold checker off, so hold-to-inspect
    /// stays inactive until SetAllLaneSlotDisableState turns it on.
    /// </summary>
    public void Initialize()
    {
        var animComp = GameHost.Bind.Lobby.BeastESCAnim;
        animComp.Play("Hide");

        pool = GameHost.Bind.Lobby.BeastESCPool;
        pool.Initialize();

        var slots = GameHost.Bind.Lobby.LaneSlots.Values;
        foreach (var slot in slots)
        {
            slot.HoldChecker.IsEnable = false;
        }
    }

    /// <summary>
    /// Turns a lobby beast into a slot icon: the slot takes the spirit, the role colour comes from
    /// the game DB, and the beast object is reparented under the slot and hidden.
    /// </summary>
    public void SetBeastSlotIconMode(int slotID, BeastSpirit spirit, bool isSwap = false, bool isInitialize = false)
    {
        var slot = GameHost.Bind.Lobby.LaneSlots[slotID];
        slot.AssignedSpirit = spirit;

        int beastID = spirit.SelfData.ID;
        var role = GameHost.GameDB.BeastDic[beastID].Role;
        slot.BeastRole.color = GameHost.Bind.Lobby.RoleColorDic[role];

        var laneRoot = slot.BeastParent;
        spirit.transform.SetParent(laneRoot);
        spirit.gameObject.SetActive(false);

        var srcData = spirit.SelfData;
        slot.CreateIcon(spirit);
        // Integer Random.Range excludes its maximum, so GridX lands in 0..9 while GridY is fixed
        // at 9.
        srcData.GridX = Random.Range(0, 10);
        srcData.GridY = 9;

        // A swap only moves beasts between slots and initialization skips the removal, so only a
        // fresh entry from the lobby leaves BeastInLobby; swaps also skip the entry announcement
        // because SwapSlotBeast sends its own.
        if (!isSwap && !isInitialize)
            UserProperty.BeastInLobby.Remove(srcData);
        
        if(!isSwap)
            Ruler.RequestSlotEntrySay(new SlotEntryInfo() { SlotID = slotID, EntryBeastData = srcData});

        GameHost.ReloadBattleBeastStamina();
    }

    /// <summary>
    /// Queues the beast for return and shows its icon; the slot is announced as ejected right away,
    /// whether or not a coroutine is already running.
    /// </summary>
    public void SetBeastESCReady(int slotID, BeastSpirit baby)
    {
        UserProperty.BeastEscQueue.Enqueue(baby.SelfData);

        var element = pool.Pop(baby.SelfData.ID);
        entryDic.Add(baby.SelfData, element);
        
        // 새로 넣은게 첫번째 녀석이라면 (동시에 여러명 날라가는 경우는 배제)
        if (UserProperty.BeastEscQueue.Count == 1)
        {
            // Started only for the first queued beast; a running coroutine loops while the queue
            // is non-empty, so later entries are picked up by it.
            Observable.FromMicroCoroutine(CheckBeastESCQueue).Subscribe();
        }
        
        Ruler.RequestSlotEjectSay(new SlotEjectInfo() { SlotID = slotID });
    }

    /// <summary>
    /// Undoes the slot mode: collider back on, reparented to the lobby half a unit down, resized,
    /// idle state, and re-added to BeastInLobby.
    /// </summary>
    public void SetBeastReturnLobby(BeastSpirit baby)
    {
        baby.ResetSortLayer();
        baby.Coll2D.enabled = true;        
        baby.transform.localPosition = Vector2.down * 0.5f;
        baby.transform.SetParent(GameHost.Bind.Lobby.BeastParent.transform);
        float size = GameHost.LobbyRuler.GetBeastSize(baby.SelfData.ID);
        baby.SetBeastSize(size);
        baby.gameObject.SetActive(true);
        baby.SetCurrentState(ePawnState.Lobby_Idle);
        UserProperty.BeastInLobby.Add(baby.SelfData);
    }

    public void CheckSlotTouchEndState(UIBeastLaneSlot touchDownSlot)
    {
        UIBeastLaneSlot touchUpSlot;
        // 슬롯에 오버했다면.
        bool isSwapSlot = IsTouchEndOverSlot(out touchUpSlot);

        if (isSwapSlot)
        {
            // Releasing over another slot swaps; anywhere else the dragged slot's beast is
            // ejected.
            SwapSlotBeast(touchDownSlot, touchUpSlot);
        }
        else
        {
            touchDownSlot.EjectBeast();
        }
    }
    
    /// <summary>
    /// Both spirits are read before either slot is cleared, so each can be placed in the other; if
    /// one side is empty, the other beast simply moves and its old slot stays empty.
    /// </summary>
    public void SwapSlotBeast(UIBeastLaneSlot aSlot, UIBeastLaneSlot bSlot)
    {
        int aSlotID = aSlot.SlotID;
        int bSlotID = bSlot.SlotID;

        var aSpirit = aSlot.AssignedSpirit;
        var bSpirit = bSlot.AssignedSpirit;

        aSlot.DeleteAssign();
        aSlot.DeleteIcon();

        bSlot.DeleteAssign();
        bSlot.DeleteIcon();

        if(bSpirit != null)
            SetBeastSlotIconMode(aSlotID, bSpirit, true);

        if(aSpirit != null)
            SetBeastSlotIconMode(bSlotID, aSpirit, true);

        CheckSlotActive();
        Ruler.RequestSlotSwapSay(new SlotSwapInfo() { SlotID_A = aSlotID, SlotID_B = bSlotID });
        GameHost.ReloadBattleBeastStamina();
    }

    /// <summary>
    /// Drop targets are checked in a fixed order (slot, mutant machine, trash, lobby), so a slot
    /// wins when several report a touch.
    /// </summary>
    public void CheckBeastDropAction(BeastSpirit spirit)
    {
        // 슬롯에 오버했다면.
        UIBeastLaneSlot touchUpSlot;
        bool isSlotEnter = IsTouchEndOverSlot(out touchUpSlot);
        if (isSlotEnter)
        {
            touchUpSlot.EntryBeast(spirit);
        }
        else if (GameHost.Bind.Lobby.MutantMachine.IsTouchEnter)
        {
            GameHost.Bind.Lobby.MutantMachine.RequestChangeBeast(spirit);
        }
        else if (GameHost.Bind.Lobby.BeastTrash.IsTouchEnter)
        {
            GameHost.Bind.Lobby.BeastTrash.RequestDeleteBeast(spirit);
        }
        else
        {
            spirit.DropOnLobby();
            
            // 잠금아닌 상태에서 떨어뜨리면 매뉴얼합성체크
            if (!spirit.SelfData.IsLock)
            {
                Ruler.RequestMenualUnion(spirit);
            }
        }
    }

    // 마지막슬롯에 있는 비스트의 EscBtn을 숨긴다.
    public void CheckSlotActive()
    {
        var slots = GameHost.Bind.Lobby.LaneSlots.Values;
        List<UIBeastLaneSlot> activeSlots = new List<UIBeastLaneSlot>();
        foreach (var slot in slots)
        {
            if (slot.IsAssigned)
                activeSlots.Add(slot);
        }

        // 안착중인 슬롯이 하나라면 마지막슬롯
        if (activeSlots.Count == 1)
        {
            // With exactly one occupied slot, only that slot is marked last; the other slots are
            // not reset in this branch.
            activeSlots[0].SetLastSlot();
        }
        else
        {
            // Zero or several occupied slots clear the last-slot mark on every slot.
            foreach (var slot in slots)
            {
                slot.SetNoLastSlot();
            }
        }
    }

    /// <summary>
    /// Returns the first slot in dictionary order that reports the pointer over it, or null with
    /// false.
    /// </summary>
    private bool IsTouchEndOverSlot(out UIBeastLaneSlot touchUpSlot)
    {
        var slots = GameHost.Bind.Lobby.LaneSlots.Values;
        foreach (var slot in slots)
        {
            if (slot.IsOverSlot)
            {
                touchUpSlot = slot;
                return true;
            }
        }
        
        touchUpSlot = null;
        return false;
    }

    private IEnumerator CheckBeastESCQueue()
    {
        var anim = GameHost.Bind.Lobby.BeastESCAnim;
        // 타임스케일 따라 애니메이션 속도 조절.
        if (anim.hasBoundPlayables)
        {
            // Dividing by timeScale keeps the animation at real-time speed: at timeScale 2 the
            // speed is 0.5.
            anim.speed = 1f / Time.timeScale;
            anim.Play("Show");
        }

        float accumTime = 0f;
        while (UserProperty.BeastEscQueue.Count > 0)
        {
            yield return null;

            // Unscaled time, so a sped-up or slowed game still returns beasts every four real
            // seconds; the counter resets to zero, so extra time beyond four is dropped.
            accumTime += Time.unscaledDeltaTime;
            if (accumTime >= 4f)
            {
                accumTime = 0f;
                // 큐 상단부터 하나씩 돌려보낸다.
                var comebackBeast = UserProperty.BeastEscQueue.Dequeue();
                pool.Push(entryDic[comebackBeast]);
                entryDic.Remove(comebackBeast);

                // The lobby spirit is matched by serial, since the queue holds data rather than
                // spirit objects.
                var baby = Ruler.Babies.Find(b => b.SelfData.Serial == comebackBeast.Serial);
                SetBeastReturnLobby(baby);
            }

            // 앱일시정지 무시
            while (App.Instance.IsPaused)
            {
                // Waits here without adding time, so the four-second count resumes after the
                // pause.
                yield return null;
            }
        }
        
        // 타임스케일 따라 애니메이션 속도 조절.
        if (anim.hasBoundPlayables)
        {
            anim.speed = 1f / Time.timeScale;
            anim.Play("Hide");
        }
    }

    /// <summary>
    /// Unlocks each slot whose unlock stage the best cleared stage has reached (for example, unlock
    /// stage 5 with clear stage 7 enables it); locked slots are left untouched, and every slot key
    /// needs an entry in LaneSlotUnlockStageDic.
    /// </summary>
    public void SetAllLaneSlotEnableState()
    {
        if (!Ruler.IsInitialized)
            return;

        var slots = GameHost.Bind.Lobby.LaneSlots;
        long clearStage = UserProperty.MaxClearStage.Value;
        foreach (var pair in slots)
        {
            if (clearStage >= GameHost.GameDB.LaneSlotUnlockStageDic[pair.Key])
            {                
                pair.Value.IsEnable = true;
                pair.Value.HoldChecker.IsEnable = false;
            }
        }
    }

    /// <summary>
    /// Reverse of the enable step for every slot: slots stop taking input and their hold checkers
    /// start listening.
    /// </summary>
    public void SetAllLaneSlotDisableState()
    {
        if (!Ruler.IsInitialized)
            return;

        var slots = GameHost.Bind.Lobby.LaneSlots.Values;
        foreach (var slot in slots)
        {
            slot.IsEnable = false;
            slot.HoldChecker.IsEnable = true;
        }
    }

    public void SetAllLaneSlotShowRoleColor()
    {
        if (!Ruler.IsInitialized)
            return;

        var slots = GameHost.Bind.Lobby.LaneSlots.Values;
        foreach (var slot in slots)
        {
            slot.ShowBeastRoleColor();
        }
    }

    public void SetAllLaneSlotHideRoleColor()
    {
        if (!Ruler.IsInitialized)
            return;

        var slots = GameHost.Bind.Lobby.LaneSlots.Values;
        foreach (var slot in slots)
        {
            slot.HideBeastRoleColor();
        }
    }
}

/// <summary>
/// On a long press, looks up the beast ID stored for this slot in UserProperty.BeastSlots and opens
/// the info window at the slot's position.
/// </summary>
public class UILaneBeastInfo : UIBeastLaneSlotHoldCheck
{
    public override void OnHold()
    {                
        int slotID = Lane.SlotID;
        int beastID = UserProperty.BeastSlots[slotID].ID;

        GameHost.Bind.Lobby.BeastInfo.ShowWindow(beastID, Lane.transform.position);
    }
}
