/*
 * Drives the equipment screen. Each EquipData in UserProperty.EquipList records its position in
 * Place, and the slot objects only display what GetSlot maps that Place to: 1–20 inventory,
 * 101–112 set slots, 801/802 the two microwave slots, 444 trash and 999 emergency. Initialize must
 * run first, because it builds the slot dictionaries that every other method reads through
 * GetSlot. Looting and picking out a cooked item look for a free inventory Place with
 * GetFirstEmptyInvenSlotID. Cooking combines the items in 801 and 802 through UIEquipCooker, a
 * drag swaps Places between two slots, and cook and loot events go out on static broadcasters.
 */
using RecentSlotDictionary = System.Collections.Generic.Dictionary<UnityEngine.EventSystems.PointerEventData.FramePressState, UnityEngine.GameObject>;

using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UniRx;

public class UIEquip
{
	/// <summary>
	/// Holds every slot ID a drop can land on. Initialize appends the set slots and then the
	/// inventory slots after the four fixed IDs, and GetCurrentTouchOverSlot scans the list in this
	/// order.
	/// </summary>
	public List<int> AllSlotIDList = new List<int>() { 444, 801, 802, 999 };
	/// <summary>
	/// Set slots by ID, filled with 101 to 110 by Initialize.
	/// </summary>
	public Dictionary<int, UIEquipSetSlot> SetSlotDic = new Dictionary<int, UIEquipSetSlot>();
	/// <summary>
	/// Inventory slots by ID, 1 through maxInvenID; locked slots are created too.
	/// </summary>
	public Dictionary<int, UIEquipInventorySlot> InvenSlotDic = new Dictionary<int, UIEquipInventorySlot>();

    /// <summary>
    /// One reusable floating icon shown while dragging; its StartSlot remembers where the drag
    /// began.
    /// </summary>
    public DragItem CurrentPickItem { get; private set; }
    public eTouchState TouchState { get; set; } = eTouchState.NoEvent;

    private App.Localize Lang;
    public static Broadcaster OnEquipCookBroadcaster { get { return onEquipCookMic.Broadcaster; } }
    public static Broadcaster OnEquipLootBroadcaster { get { return onEquipLootMic.Broadcaster; } }
    public UIEquipMicrowaveSlot[] MicrowaveSlots { get { return GameHost.Bind.Lobby.EquipMicrowaveSlots; } }
    public UIEquipMicrowaveButton MicrowaveButton { get { return GameHost.Bind.Lobby.EquipMicrowaveButton; } }
    public UIEquipEmergencySlot EmergencySlot { get { return GameHost.Bind.Lobby.EquipEmergencySlot; } }
    public UIEquipTrashSlot TrashSlot { get { return GameHost.Bind.Lobby.EquipTrashSlot; } }
    public Dictionary<eBeastRole, Color> RoleColor { get { return GameHost.Bind.Lobby.RoleColorDic; } }

	/// <summary>
	/// Number of inventory slot objects built; how many are usable comes from
	/// UserProperty.EquipUnlockInvenSlotCount.
	/// </summary>
	private const int maxInvenID = 20;

    #region initializer
    /// <summary>
    /// Builds all slots, then loads items into them. The order matters, because ReloadInfo and the
    /// drag item both rely on the dictionaries and scene objects set up before them.
    /// </summary>
    public void Initialize()
	{
        Lang = App.Instance.Lang;
        SubScene_Lobby s = GameHost.Bind.Lobby;

        #region SlotPrefabs
        EmergencySlot.Initialize(this, 999);
        TrashSlot.Initialize(this, 444);
        MicrowaveSlots[0].Initialize(this, 801);
        MicrowaveSlots[1].Initialize(this, 802);
        MicrowaveButton.Initialize(this);
        long clearStage = UserProperty.MaxClearStage.Value;
        UIEquipSetSlot equipSetSlotSample = s.EquipSetSlotSample;
        bool hasLockedSlot = false;
        // Clones the sample into set slots 101 to 110. Each slot is locked or unlocked by
        // comparing the highest cleared stage with that slot's unlock stage in the game DB.
        for (int i = 101; i < 111; i++)
        {
            GameObject slotObj = GameObjectCreator.MakeBro(equipSetSlotSample.gameObject, 1f);
            UIEquipSetSlot slot = slotObj.GetComponent<UIEquipSetSlot>();
            slot.Initialize(this, i);
            if (clearStage >= GameHost.GameDB.SetSlotUnlockStageDic[i])
                slot.SetUnlockSlot();
            else
            {
                slot.SetLockSlot();
                hasLockedSlot = true;
            }
            SetSlotDic.Add(i, slot);
            AllSlotIDList.Add(i);
        }
        // The sample is hidden after cloning so only the clones appear.
        equipSetSlotSample.gameObject.SetActive(false);
        // The stage-update subscription is made only when some slot started locked. It re-checks
        // every set slot and only ever unlocks, never relocks.
        if (hasLockedSlot)
        {
            GameHost.OnUpdateMaxClearStageBroadcaster.Subscribe(new Action(() => 
            {
                long newStage = UserProperty.MaxClearStage.Value;
                foreach (KeyValuePair<int, UIEquipSetSlot> item in SetSlotDic)
                {
                    if (newStage >= GameHost.GameDB.SetSlotUnlockStageDic[item.Key])
                        item.Value.SetUnlockSlot();
                }
            }));
        }

        UIEquipInventorySlot equipInvenSlotSample = GameHost.Bind.Lobby.EquipInvenSlotSample;
        for (int i = 1; i <= maxInvenID; i++)
        {
            GameObject slotObj = GameObjectCreator.MakeBro(equipInvenSlotSample.gameObject, 1f);
            UIEquipInventorySlot slot = slotObj.GetComponent<UIEquipInventorySlot>();
            slot.Initialize(this, i);
            // Slot i is unlocked when i is within the purchased count; e.g. a count of 8 unlocks
            // 1–8 and locks 9–20.
            if (i <= UserProperty.EquipUnlockInvenSlotCount.Value)
                slot.SetUnlockSlot();
            else
                slot.SetLockSlot();
            InvenSlotDic.Add(i, slot);
            AllSlotIDList.Add(i);
        }
        equipInvenSlotSample.gameObject.SetActive(false);

        // Runs after both loops because it looks slots up by Place.
        ReloadInfo();
        #endregion

        TouchState = eTouchState.NoEvent;

        // The drag icon is a scene object that stays hidden until OnStartDrag shows it.
        DragItem pickItem = new DragItem();
        pickItem.Icon = s.EquipFakePickItem;
        pickItem.ItemObj = s.EquipFakePickItem.gameObject;
        CurrentPickItem = pickItem;

        CurrentPickItem.ItemObj.SetActive(false);
	}
	#endregion


	/// <summary>
	/// Pushes every stored item onto the slot its Place points to. Only the first item found for
	/// each Place is shown. Items at Place 800, where GetCookedItem puts a cooked result, and at
	/// 444, the trash slot, are not displayed.
	/// </summary>
	public void ReloadInfo()
	{
        Dictionary<int, int> checkSlot = new Dictionary<int, int>();
        UserProperty.EquipList.ForEach(e =>
        {
            if (checkSlot.ContainsKey(e.Place))
                return;
            else if (e.Place == 800 || e.Place == 444)
                return;
            else
            {
                checkSlot.Add(e.Place, e.ID);
                UIEquipSlot slot = GetSlot(e.Place);
                slot.SetPlaceEquip(e);
            }
        });

        // Finishes with the refresh of the cook button and of the purchasable inventory slot.
        ReloadByCandy();
    }

    /// <summary>
    /// Shows the guide only when no item sits in a set Place (101–112) while inventory Place 1
    /// holds an item, as right after a first loot.
    /// </summary>
    public void ShowEquipGuide()
    {
        int setCount = 0;
        bool hasFirstInvenItem = false;
        UserProperty.EquipList.ForEach(e =>
        {
            if (101 <= e.Place && e.Place <= 112)
                setCount++;
            if (e.Place == 1)
                hasFirstInvenItem = true;
        });
        if (setCount == 0 && hasFirstInvenItem)
            GameHost.Bind.Lobby.EquipGuide.SetActive(true);
        else
            GameHost.Bind.Lobby.EquipGuide.SetActive(false);
    }

    /// <summary>
    /// Refreshes the cook button and which locked inventory slot is purchasable.
    /// </summary>
    public void ReloadByCandy()
    {
        MicrowaveButton.ReloadInfo();
        SetReadyUnlockableInven();
    }

    /// <summary>
    /// Starts the cook cooldown, then refreshes the button so it reflects the new cooldown.
    /// </summary>
    public void RequestStartCook()
    {
        UserProperty.SetStartCoolTime(eCoolTime.EquipCook, true);
        MicrowaveButton.ReloadInfo();
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_EquipStartCook");
    }

    /// <summary>
    /// Cooking is refused in two cases: either plate holds an item at both max grade and max level,
    /// or both plates are filled and the better item is already at max level. Otherwise, including
    /// with one or both plates empty, it is allowed.
    /// </summary>
    public bool IsCookableState()
    {
        EquipData itemA = GetItemInSlot(801);
        EquipData itemB = GetItemInSlot(802);
        int itemLevelMax = GameHost.GameDB.EquipItemMaxLevel;
        if (itemA != null && itemA.IsMaxGrade() && itemA.Level == itemLevelMax)
            return false;
        if (itemB != null && itemB.IsMaxGrade() && itemB.Level == itemLevelMax)
            return false;

        if (itemA != null && itemB != null)
        {
            EquipData itemBetter = EquipData.GetBetterItem(itemA, itemB);
            if (itemBetter.Level == itemLevelMax)
                return false;
        }

        return true;
    }

    public float GetBaseCookTimeMin()
    {
        EquipData itemA = GetItemInSlot(801);
        EquipData itemB = GetItemInSlot(802);
        return UIEquipCooker.GetCookTime(itemA, itemB);
    }

    /// <summary>
    /// The result is computed before throwing away 801 and 802, because that removes their data
    /// from EquipList. The new item is then added at Place 800, and the cook count and broadcaster
    /// are updated.
    /// </summary>
    public void RequestPrepareCookedItem()
    {
        EquipData itemA = GetItemInSlot(801);
        EquipData itemB = GetItemInSlot(802);
        EquipData cookedItem = UIEquipCooker.GetCookedItem(itemA, itemB);
        RequestThrowAwayItem(801);
        RequestThrowAwayItem(802);
        UserProperty.EquipList.Add(cookedItem);

        UserProperty.EquipCookCount.Value += 1;

        onEquipCookMic.Say();
    }

	public void LootEquipItem(int itemID)
    {
        // An itemID of 0 or below means a random item that the current cleared stage allows.
        itemID = (itemID > 0) ? itemID : UIEquipCooker.GetAllRandomEquipItem();
        int place = GetFirstEmptyInvenSlotID();
        EquipData item = new EquipData(itemID, 1, place);
        // When no inventory Place is free the item goes to emergency slot 999, and whatever was
        // already there is discarded.
        if (place == 999)
        {
            App.Instance.UI.ShowSplash(Lang.Word(1901910));
            EquipData emergencyItem = GetItemInSlot(999);
            if (emergencyItem != null)
                RequestThrowAwayItem(999);
        }

        bool showEquipGuide = false;
        if (place == 999)
            EmergencySlot.SetMarkActive();
        else
        {
            InvenSlotDic[place].SetMarkActive();
            // An item landing in Place 1 can trigger the first-item guide, so the guide is
            // re-evaluated after adding it.
            if (place == 1)
                showEquipGuide = true;
        }
        UserProperty.EquipList.Add(item);

        UserProperty.EquipLootCount.Value += 1;
        if (showEquipGuide)
            ShowEquipGuide();
        // ReloadInfo runs after the item is added so its slot picks it up.
        ReloadInfo();

        onEquipLootMic.Say();
    }

    /// <summary>
    /// Fills the localized template with, in order: grade color, level color, item name, level and
    /// role color, each color as an RGBA hex string.
    /// </summary>
    public string GetItemFullNameSet(int itemID, int itemLevel)
    {
        string format = Lang.Word(1900003);
        int grade = EquipData.GetGrade(itemID);
        eBeastRole role = EquipData.GetRole(itemID);
        string gradeColor = ColorUtility.ToHtmlStringRGBA(GetGradeColor(grade));
        string levelColor = ColorUtility.ToHtmlStringRGBA(GetLevelColor(itemLevel));
        string roleColor = ColorUtility.ToHtmlStringRGBA(GetRoleColor(role));
        return string.Format(format, gradeColor, levelColor, Lang.Word(itemID), itemLevel, roleColor);
    }

    /// <summary>
    /// Moves a finished cooked item into the first free inventory slot. If none is free, it shows a
    /// message and leaves the item where it is.
    /// </summary>
    public void PickOutCookedItem(EquipData cookedItem)
    {
        if (cookedItem == null)
            return;

        int place = GetFirstEmptyInvenSlotID();
        if (place == 999)
        {
            App.Instance.UI.ShowSplash(Lang.Word(1901130));
            return;
        }
        MoveItem(cookedItem, place);
        InvenSlotDic[place].SetMarkActive();

        string itemFullName = GetItemFullNameSet(cookedItem.ID, cookedItem.Level);

        string format = Lang.Word(1901113);
        format = string.Format(format, itemFullName);
        App.Instance.UI.ShowSplash(format);
    }

    /// <summary>
    /// Only rewrites Place and redraws the target slot. The source slot is not cleared here, so
    /// callers such as SwapItem must clear or refill it themselves.
    /// </summary>
    public void MoveItem(EquipData item, int targetSlot)
    {
        item.Place = targetSlot;
        GetSlot(targetSlot).SetPlaceEquip(item);

        if (InvenSlotDic.ContainsKey(targetSlot))
        {
            InvenSlotDic[targetSlot].SetMarkDeactive();
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_EquipInvenDrop");
        }
    }

    /// <summary>
    /// Exchanges the contents of two slots, either of which may be empty; an empty side clears the
    /// other slot's view. Emphasis is requested for the role of an item that lands in a set slot.
    /// For the second item it is requested only when its role differs from the first, so the same
    /// role isn't requested twice.
    /// </summary>
    public void SwapItem(int slotA, int slotB)
    {
        EquipData itemA = GetItemInSlot(slotA);
        EquipData itemB = GetItemInSlot(slotB);
        bool hasEmphasisA = false;
        bool hasEmphasisB = false;

        if (itemA != null)
        {
            MoveItem(itemA, slotB);
            hasEmphasisA = SetSlotDic.ContainsKey(slotB);
        }
        else
            GetSlot(slotB).SetClearEquip();
        if (itemB != null)
        {
            MoveItem(itemB, slotA);
            hasEmphasisB = SetSlotDic.ContainsKey(slotA);
        }
        else
            GetSlot(slotA).SetClearEquip();

        if (hasEmphasisA)
            GameHost.LobbyRuler.RequestEquipActiveEmphasis(itemA.Role);
        if (hasEmphasisB && itemA.Role != itemB.Role)
            GameHost.LobbyRuler.RequestEquipActiveEmphasis(itemB.Role);
        if (hasEmphasisA || hasEmphasisB)
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_EquipSlotDrop");

        ShowEquipGuide();
    }

    /// <summary>
    /// Removes the item found at slotID from EquipList, then clears that slot's view.
    /// </summary>
    public void RequestThrowAwayItem(int slotID)
    {
        EquipData item = GetItemInSlot(slotID);
        UserProperty.EquipList.Remove(item);
        UIEquipSlot slot = GetSlot(slotID);
        slot.SetClearEquip();
    }

    /// <summary>
    /// Marks the first locked inventory slot as purchasable and every later locked slot as not yet
    /// available. E.g. with 12 unlocked, slot 13 is ready and 14–20 are not.
    /// </summary>
    public void SetReadyUnlockableInven()
    {
        bool isFirst = true;
        for (int i = 1; i < InvenSlotDic.Count + 1; ++i)
        {
            if (i <= UserProperty.EquipUnlockInvenSlotCount.Value)
                continue;

            if (isFirst)
            {
                isFirst = false;
                InvenSlotDic[i].SetReadyForUnlock();
                InvenSlotDic[i].ReloadInfo();
            }
            else
                InvenSlotDic[i].SetNotMyTurnUnlock();
        }
    }

    #region touch events in ui
    /// <summary>
    /// Returns the first item whose Place equals slotID, or null if the slot is empty.
    /// </summary>
    public EquipData GetItemInSlot(int slotID)
    {
        return UserProperty.EquipList.Find(e =>
        {
            if (e.Place == slotID)
                return true;
            return false;
        });
    }
    /// <summary>
    /// Unknown IDs fall back to the icon stored under a fixed default ID.
    /// </summary>
    public Sprite GetItemIcon(int itemID)
    {
        var iconDic = App.Instance.UIElements.EquipIconDic;
        if (!iconDic.ContainsKey(itemID))
            return iconDic[1910101];
        return iconDic[itemID];
    }
    /// <summary>
    /// Samples the gradient at level divided by max level; e.g. level 5 of 20 samples at 0.25, and
    /// max level samples at 1.
    /// </summary>
    public Color GetLevelColor(int lv)
    {
        Gradient levelColorGradient = GameHost.Bind.Lobby.EquipLevelColors;
        float max = GameHost.GameDB.EquipItemMaxLevel;
        float t = (float)lv / max;
        return levelColorGradient.Evaluate(t);
    }
    /// <summary>
    /// Grades are 1-based, so grade 1 reads index 0.
    /// </summary>
    public Color GetGradeColor(int grade)
    {
        List<Color> gradeColors = GameHost.Bind.Lobby.EquipGradeColors;
        int index = grade - 1;
        return gradeColors[index];
    }
    public Color GetRoleColor(eBeastRole role)
    {
        Dictionary<eBeastRole, Color> roleColor = RoleColor;
        return roleColor[role];
    }
    /// <summary>
    /// A press enters BeginTouch; a hold or drag started afterwards changes the state from there.
    /// </summary>
    public void OnTouchDown(int slotID)
    {
        TouchState = eTouchState.BeginTouch;
    }
    /// <summary>
    /// Holds are ignored mid-drag and on empty slots. HoldTouch lasts only while the info popup is
    /// opened, and the state returns to NoEvent right after.
    /// </summary>
    public void OnStartHold(int slotID)
    {
        if (TouchState == eTouchState.Drag)
            return;
        EquipData item = GetItemInSlot(slotID);
        if (item == null)
            return;
        TouchState = eTouchState.HoldTouch;

        var slot = GetSlot(slotID);
        Vector3 pos = slot.transform.position;
        GameHost.Bind.Lobby.EquipItemInfo.ShowItemInfo((Vector2)pos, item.ID, item.Level);
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_EquipShowInfo");

        TouchState = eTouchState.NoEvent;
    }
    /// <summary>
    /// Starting a drag on an empty slot does nothing. Otherwise the pick icon takes the item's
    /// sprite and StartSlot records where the drag began.
    /// </summary>
    public void OnStartDrag(int slotID)
    {
        EquipData item = GetItemInSlot(slotID);
        if (item == null)
            return;
        GameHost.Bind.RequestNoTouchGuide(UINoneTouchGuide.Requestor.Equip);
        TouchState = eTouchState.Drag;
        CurrentPickItem.StartSlot = slotID;
        CurrentPickItem.Icon.sprite = GetItemIcon(item.ID);
        CurrentPickItem.ItemObj.SetActive(true);
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_EquipPick");
    }
    public void OnDraging(Vector3 UISpacePos)
    {
        // Lifts the icon 0.75 units above the pointer position.
        UISpacePos.y += 0.75f;
        CurrentPickItem.ItemObj.transform.position = UISpacePos;
    }
    public void OnTouchUp(int slotID)
    {
        if (TouchState == eTouchState.Drag)
        {
            CurrentPickItem.ItemObj.SetActive(false);
            int touchOverSlot = GetCurrentTouchOverSlot();
            // A drop over no slot (0) or back onto the start slot changes nothing. This branch
            // returns before the reset below, so TouchState stays Drag until the next touch down.
            if (touchOverSlot == 0 || CurrentPickItem.StartSlot == touchOverSlot)
                return;
            SwapItem(CurrentPickItem.StartSlot, touchOverSlot);
        }
        TouchState = eTouchState.NoEvent;
    }

    /// <summary>
    /// Returns the first unlocked slot in AllSlotIDList that reports the pointer over it. List.Find
    /// yields 0 when none matches, and no slot uses ID 0.
    /// </summary>
    private int GetCurrentTouchOverSlot()
    {
        return AllSlotIDList.Find(s => 
        {
            if (GetSlot(s).IsLocked)
                return false;
            if (GetSlot(s).IsOverSlot)
                return true;
            return false;
        });
    }

    /// <summary>
    /// Maps each ID range to its slot object; an ID outside every range gives null.
    /// </summary>
    private UIEquipSlot GetSlot(int slotID)
    {
        UIEquipSlot slot = null;
        if (1 <= slotID && slotID <= maxInvenID)
            slot = InvenSlotDic[slotID];
        else if (101 <= slotID && slotID <= 112)
            slot = SetSlotDic[slotID];
        else if (slotID == 801)
            slot = MicrowaveSlots[0];
        else if (slotID == 802)
            slot = MicrowaveSlots[1];
        else if (slotID == 444)
            slot = TrashSlot;
        else if (slotID == 999)
            slot = EmergencySlot;
        if (null != slot)
            return slot;
        return null;
    }
    #endregion

    /// <summary>
    /// Finds the lowest free inventory Place among the unlocked ones, or 999 when all are taken.
    /// </summary>
    public int GetFirstEmptyInvenSlotID()
    {
        // This local shadows the constant and holds the unlocked count, not 20.
        int maxInvenID = UserProperty.EquipUnlockInvenSlotCount.Value;
        var inInvenList = UserProperty.EquipList.FindAll(i => 
        {
            if (i.Place <= maxInvenID)
                return true;
            return false;
        });
        Comparison<EquipData> cds = (i1, i2) => { return i1.Place.CompareTo(i2.Place); };
        inInvenList.Sort(cds);
        int nextSlotID = 0;
        // Walks the sorted Places and returns the first gap. With 5 unlocked and items at 1, 2 and
        // 4, the third step expects 3, sees 4 and returns 3.
        for (int i = 0; i < inInvenList.Count; i++)
        {
            ++nextSlotID;
            if (inInvenList[i].Place != nextSlotID)
                return nextSlotID;
        }
        // With no gap, the answer is the Place after the last one, e.g. 4 for items at 1–3. Past
        // the unlocked count, or on a locked slot, the result is 999.
        ++nextSlotID;
        if (nextSlotID <= maxInvenID)
        {
            UIEquipSlot slot = GetSlot(nextSlotID);
            if (slot.IsLocked)
                return 999;
        }
        else
            return 999;

        return nextSlotID;
    }

    /// <summary>
    /// Static, so every UIEquip instance shares these broadcasters.
    /// </summary>
    private static Broadcaster.MIC onEquipCookMic = new Broadcaster.MIC();
    private static Broadcaster.MIC onEquipLootMic = new Broadcaster.MIC();
    #region Internal Classes
    /// <summary>
    /// State of the single floating drag icon.
    /// </summary>
    public class DragItem
    {
        public int StartSlot;
        public GameObject ItemObj;
        public Image Icon;
    }
    public enum eTouchState
    {
        NoEvent,
        BeginTouch,
        Drag,
        HoldTouch
    }
    #endregion
}
