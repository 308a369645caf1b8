/*
 * Spawns, places, removes and reshuffles the battle beasts that mirror the slot dictionary in
 * UserProperty.BeastSlots. Initialize must run first: it caches the camera components, lane
 * handler and parent transform, and creates the GenerateBeasts list that Finder shares. Entering a
 * slot writes the slot, creates the beast, hooks its behavior broadcasts to both camera components
 * and claims an empty lane. Exiting frees the lane and parks the beast in a reserve list. On a
 * stage change those parked beasts are destroyed, beasts missing for filled slots are created, the
 * list is shuffled and every beast is placed on a lane again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleBeastGenerator
{
    /// <summary>
    /// These two IDs get the BeastMechaKaiju component in createBeast; every other ID gets a plain
    /// Beast.
    /// </summary>
    private const int MECHA_KAIJU_NORMAL_ID = 1000350;
    private const int MECHA_KAIJU_MUTANT_ID = 1000351;

    /// <summary>
    /// Beasts sent to escape by ExitTheBattle stay alive here until destroyReservedBeasts runs on
    /// the next stage change.
    /// </summary>
    private List<Beast> reserveDestroyBeasts;
    private BattleLaneHandler laneHandler;
    private BattleCameraDirector battleCamDirector;
    private BattleCameraZoomInOut battleCamZoomInOut;
    private Transform beastsParentTransform;

    private InGameAffect m_kInGameAffect;

    /// <summary>
    /// The same list instance is given to Finder, so it is changed in place and never replaced.
    /// </summary>
    public List<Beast> GenerateBeasts { get; private set; }
    public BattleBeastFinder Finder { get; private set; }

    public void Initialize()
    {
        battleCamDirector = App.Instance.BattleCamera.GetComponent<BattleCameraDirector>();
        battleCamZoomInOut = App.Instance.BattleCamera.GetComponent<BattleCameraZoomInOut>();

        laneHandler = GameHost.BattleLaneHandler;
        beastsParentTransform = GameHost.Bind.Battle.BeastsParent;

        GenerateBeasts = new List<Beast>();
        reserveDestroyBeasts = new List<Beast>();
        Finder = new BattleBeastFinder(GenerateBeasts);

        m_kInGameAffect = InGameAffect.Instance;
    }

    public void PrepareBeasts()
    {
        // Copied to an array so the loops below do not enumerate the dictionary that
        // EnterTheBattle writes into.
        var slots = UserProperty.BeastSlots.ToArray();
        if (slots.Length == 0)
        {
            return;
        }

        // If any one slot has no stamina, every beast is entered with recovery on. For stamina 5
        // and 0, both get true, and createBeast raises the 0 to 1 and spawns that beast instead of
        // letting it escape.
        bool isNeedReloadStamina = false;
        for (int i = 0; i < slots.Length; i++)
        {
            var kv = slots[i];
            if (kv.Value.Stamina <= 0)
            {
                isNeedReloadStamina = true;
            }
        }

        foreach (var kv in slots)
        {
            SlotEntryInfo entryInfo = new SlotEntryInfo();
            entryInfo.SlotID = kv.Key;
            entryInfo.EntryBeastData = kv.Value;
            EnterTheBattle(entryInfo, isNeedReloadStamina);
        }
    }

    public void EnterTheBattle(SlotEntryInfo slotEntrytInfo, bool isRecoveryStamina)
    {
        // Adds or overwrites the slot so BeastSlots matches the beast about to be spawned.
        if (!UserProperty.BeastSlots.ContainsKey(slotEntrytInfo.SlotID))
        {
            UserProperty.BeastSlots.Add(slotEntrytInfo.SlotID, slotEntrytInfo.EntryBeastData);
        }
        else
        {
            UserProperty.BeastSlots[slotEntrytInfo.SlotID] = slotEntrytInfo.EntryBeastData;
        }

        BeastStatus beastStatus = new BeastStatus(slotEntrytInfo.EntryBeastData);
        Beast newBeast = createBeast(slotEntrytInfo.EntryBeastData, beastsParentTransform, beastStatus, ePawnState.Battle_Spawn, isRecoveryStamina);
        newBeast.OnBehaviorScoreBroadcaster.Subscribe(battleCamDirector.ListenToBehaviorState);
        newBeast.OnBehaviorScoreBroadcaster.Subscribe(battleCamZoomInOut.ListenToBehaviorState);
        // Runs after createBeast has added the beast to GenerateBeasts, which getRelativeSpawnPos
        // reads through Finder.
        setArrangementByLanePosition(newBeast);

        m_kInGameAffect.ApplyAffect(newBeast);
    }

    public void EnterTheBattle(SlotEntryInfo slotEntrytInfo)
    {
        EnterTheBattle(slotEntrytInfo, false);
    }

    public void ExitTheBattle(SlotEjectInfo slotEjectInfo)
    {
        // The slot must exist, since the indexer throws KeyNotFoundException otherwise; the live
        // beast is then matched by serial, not by reference.
        BeastData removeData = UserProperty.BeastSlots[slotEjectInfo.SlotID];
        var searchedBeast = GenerateBeasts.FirstOrDefault(beast => beast.SelfData.Serial == removeData.Serial);
        if (searchedBeast != null)
        {
            laneHandler.UpdateUsedLaneInfo(searchedBeast.PlayStat.CurStageLaneIndex, false);
            UserProperty.BeastSlots.Remove(slotEjectInfo.SlotID);

            // The object is not destroyed here; it plays its escape state and is removed by
            // destroyReservedBeasts at the next stage change.
            reserveDestroyBeasts.Add(searchedBeast);
            searchedBeast.SetCurrentState(ePawnState.Battle_Escape);
            GenerateBeasts.Remove(searchedBeast);
        }

        // Runs even when no live beast matched the slot.
        GameHost.StageChanger.CheckStageChange(eBattleStageState.BeastEscape, 0.5f);
    }

    /// <summary>
    /// Changes only the slot keys and leaves spawned beasts alone. If both slots are filled they
    /// exchange data, if only one is filled its data moves to the other key, and if neither is
    /// filled nothing happens.
    /// </summary>
    public void SwapBeastInSlot(SlotSwapInfo slotSwapInfo)
    {
        var slotBeast = UserProperty.BeastSlots;

        if (slotBeast.ContainsKey(slotSwapInfo.SlotID_A) && slotBeast.ContainsKey(slotSwapInfo.SlotID_B))
        {
            BeastData temp = slotBeast[slotSwapInfo.SlotID_A];
            BeastData another = slotBeast[slotSwapInfo.SlotID_B];

            slotBeast[slotSwapInfo.SlotID_A] = another;
            slotBeast[slotSwapInfo.SlotID_B] = temp;
        }
        else if (slotBeast.ContainsKey(slotSwapInfo.SlotID_A) && !slotBeast.ContainsKey(slotSwapInfo.SlotID_B))
        {
            BeastData temp = slotBeast[slotSwapInfo.SlotID_A];
            slotBeast.Remove(slotSwapInfo.SlotID_A);
            slotBeast.Add(slotSwapInfo.SlotID_B, temp);
        }
        else if (slotBeast.ContainsKey(slotSwapInfo.SlotID_B) && !slotBeast.ContainsKey(slotSwapInfo.SlotID_A))
        {
            BeastData temp = slotBeast[slotSwapInfo.SlotID_B];
            slotBeast.Remove(slotSwapInfo.SlotID_B);
            slotBeast.Add(slotSwapInfo.SlotID_A, temp);
        }
    }

    /// <summary>
    /// Order matters: escaped beasts are destroyed, the list is rebuilt from the slots, all beasts
    /// are moved to one point, and then lanes are assigned one at a time.
    /// </summary>
    public void ListenToStageChangeEvent()
    {
        destroyReservedBeasts();
        updateGenerateBeastContainer();

        foreach (var beast in GenerateBeasts)
        {
            // Same point that createBeast spawns new beasts at.
            beast.transform.position = laneHandler[3];
        }

        foreach (var beast in GenerateBeasts)
        {
            setArrangementByLanePosition(beast);
        }
    }

    public void StartNewStage()
    {
        foreach (var beast in GenerateBeasts)
        {
            beast.PlayStat.IsStandBy = false;
        }
    }

    public void RequestLevelUpEvent(int id)
    {
        GenerateBeasts.ForEach(b =>
        {
            if (b.SelfData.ID == id)
            {
                b.SetStaminaGauge();
            }
        });
    }

    public void RequestReloadStaminaGauge()
    {
        GenerateBeasts.ForEach(b =>
        {
            b.SetStaminaGauge();
        });
    }

    /// <summary>
    /// Puts every live beast into Battle_ForceIdle, whatever its current state.
    /// </summary>
    public void SetForceWaitingBeasts()
    {
        int size = GenerateBeasts.Count;
        
        Beast beast = null;
        for (int i = 0; i < size; i++)
        {
            beast = GenerateBeasts[i];
            beast.SetCurrentState(ePawnState.Battle_ForceIdle);
        }
    }

    private Beast createBeast(BeastData beastData, Transform beastGroup, BeastStatus beastStatus, ePawnState firstState, bool isRecoveryStamina = false)
    {
        GameObject beastObject = GameObjectCreator.InstantiateBeast(beastData.ID, laneHandler[3], beastGroup, null);
        Beast newBeast = null;
        switch (beastData.ID)
        {
            case MECHA_KAIJU_NORMAL_ID:
            case MECHA_KAIJU_MUTANT_ID:
                newBeast = beastObject.AddComponent<BeastMechaKaiju>();
                break;
            default:
                newBeast = beastObject.AddComponent<Beast>();
                break;
        }

        // Zero or negative stamina makes the beast start by escaping, unless the recovery flag
        // below sets its stamina to 1 and keeps it spawning.
        if (beastData.Stamina <= 0)
        {
            firstState = ePawnState.Battle_Escape;
        }

        if (isRecoveryStamina && beastData.Stamina <= 0)
        {
            beastData.Stamina = 1;
            firstState = ePawnState.Battle_Spawn;
        }

        newBeast.InitializeWholeInfo(beastData, beastStatus, firstState);
        GenerateBeasts.Add(newBeast);

        return newBeast;
    }

    private void setArrangementByLanePosition(Beast beast)
    {
        // Marking the lane used afterwards makes the next request return a different lane.
        LaneInfo emptyLane = laneHandler.RequestEmptyLane();
        Vector3 spawnPos = getRelativeSpawnPos(emptyLane, beast);

        beast.SetPositionByLane(spawnPos);
        beast.SetPlayStatusByLane(emptyLane);

        laneHandler.UpdateUsedLaneInfo(emptyLane.LaneNumber, true);
    }

    private Vector3 getRelativeSpawnPos(LaneInfo emptyLane, Beast beast)
    {
        Vector3 spawnPos = emptyLane.LanePos;

        // If a leftmost relative beast exists and has already left Battle_Spawn, the new beast
        // starts 23 units to its left. A relative at x = 10 gives spawn x = -13; otherwise the
        // lane's own position is used.
        var relativeBeast = Finder.FindMostLeftSideBeast(beast);
        if (relativeBeast != null && relativeBeast.CurrentState != ePawnState.Battle_Spawn)
        {
            float endOfArrangement = 23.0f;
            spawnPos.x = relativeBeast.transform.position.x - endOfArrangement;
        }

        return spawnPos;
    }

    private void destroyReservedBeasts()
    {
        foreach (var beast in reserveDestroyBeasts)
        {
            GameObject.Destroy(beast.gameObject);
        }

        reserveDestroyBeasts.Clear();
    }

    private void updateGenerateBeastContainer()
    {
        var slotBeasts = UserProperty.BeastSlots;
        // Slot data with no live beast of the same serial is collected first, and those beasts are
        // created only after matching has finished.
        List<BeastData> reserveToSpawnBeasts = new List<BeastData>();

        foreach(var kvBeast in slotBeasts)
        {
            var searchedBeast = GenerateBeasts.FirstOrDefault(beast => beast.SelfData.Serial == kvBeast.Value.Serial);
            if (searchedBeast == null)
            {
                reserveToSpawnBeasts.Add(kvBeast.Value);
            }
        }

        foreach(var data in reserveToSpawnBeasts)
        {
            var beastStatus = new BeastStatus(data);
            var newBeast = createBeast(data, beastsParentTransform, beastStatus, ePawnState.Battle_Spawn);
            var beast = newBeast.GetComponent<Beast>();
            // New beasts wait in stand-by until StartNewStage clears the flag.
            beast.PlayStat.IsStandBy = true;
        }

        // Reorders the list randomly by swapping each position with an index from Random.Range,
        // whose int upper bound is exclusive; lanes are later assigned in this order.
        for (int i = 0; i < GenerateBeasts.Count; i++)
        {
            int idx = UnityEngine.Random.Range(0, GenerateBeasts.Count);
            Beast temp = GenerateBeasts[i];
            GenerateBeasts[i] = GenerateBeasts[idx];
            GenerateBeasts[idx] = temp;
        }

        // Beasts not in Battle_Spawn, including any just created in escape state from zero
        // stamina, are reset to spawning and get the stage-change stamina recovery.
        foreach (var beast in GenerateBeasts)
        {
            if (beast.CurrentState != ePawnState.Battle_Spawn)
            {
                beast.ListenToStageChangeEvent();
                beast.SetCurrentState(ePawnState.Battle_Spawn);
                beast.RecoveryStaminaByStageChange();
            }
        }
    }
}
