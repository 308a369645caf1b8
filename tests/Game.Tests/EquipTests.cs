/*
 * Drives the equipment menu through pointer drags and taps on named scene objects, then checks
 * UserProperty, the UIEquip slots and the texts on screen. Each test builds its player in a data
 * folder saved by a run made through OwnProcess.Run (LevelTwenty, MakeLevelNineteen,
 * MakeCookingPlayer). It then starts the game again on that same folder, so it reads back what the
 * makers saved. Drag and Tap wait half a second of engine time after each input so the asserts see
 * the outcome. The asserts read inventory object #n as slot n + 1 and set object #n as slot 101 +
 * n.
 */
using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The equipment menu (UIEquip and its slots, the cooker) and the equipment drops from account level 20.
public class EquipTests
{
    /// <summary>
    /// Drag prefixes both of its paths with this root, while Tap takes a full path, so taps on the
    /// page must add it themselves.
    /// </summary>
    const string Page = "SubScene_Lobby/EquipPage/";
    /// <summary>
    /// The names end in '#' so that a slot index can be appended, as in Inven + 0.
    /// </summary>
    const string Inven = "EquipInvenSlotSample(Clone)#";
    const string Set = "EquipSetSlotSample(Clone)#";
    /// <summary>
    /// RButton confirms the unlock and cook popups under this root, while in the trash popup
    /// LButton confirms and RButton cancels.
    /// </summary>
    const string Popup = "App/UI/PopupWindow/";

    [Fact]
    public void DraggingAnItemOntoASetSlotGivesItsStatToBeastsOfItsRole()
    {
        // Every test in these files opens with this guard and does nothing when
        // OwnProcess.Started() is true.
        if (OwnProcess.Started()) return;
        ToEquipMenu(LevelTwenty());
        // Lane slot 0 holds beast 1000020 from the tutorial save, and 1000010 sits in the lobby as
        // the beast whose power must not move.
        float closePower = new BeastStatus(UserProperty.BeastSlots[0]).Power;
        float tankPower = GameHost.GameDB.GetBeastPower(1000010);

        // The drop moves item 1910102 from inventory slot 1 to set slot 101.
        Drag(Inven + 0, Set + 0);
        Assert.Equal(1910102, Equip.GetItemInSlot(101).ID);
        Assert.Null(Equip.GetItemInSlot(1));
        // The expected gain is 0.05 + 0.005 = 0.055 of the raw power, the +5.5% the hold popup
        // prints below; the compare keeps three decimals.
        float itemPower = GameHost.GameDB.GetBeastRawPower(1000020) * (0.05f + 0.005f);
        Assert.Equal(closePower + itemPower, new BeastStatus(UserProperty.BeastSlots[0]).Power, 3);
        Assert.Equal(tankPower, GameHost.GameDB.GetBeastPower(1000010));

        // A 1 s hold on the set slot opens the item's detail text, which the two Shows calls
        // search.
        Pointer.Hold(Engine.Find(Page + Set + 0), 1f);
        Assert.True(GameStart.Shows("Rusty Claw"));
        Assert.True(GameStart.Shows("Power</color> <color=#CCCCFFFF>+5.5%"));

        // Dragging back returns the item to slot 1 and the lane beast's power to its value before
        // equipping.
        Drag(Set + 0, Inven + 0);
        Assert.Equal(1910102, Equip.GetItemInSlot(1).ID);
        Assert.Equal(closePower, GameHost.GameDB.GetBeastPower(1000020));
    }

    [Fact]
    public void ALockedSlotRefusesADropAndAnOccupiedSlotSwaps()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(LevelTwenty());
        // Set object 2 (slot 103) refuses the drop, and so does inventory object 6, which lies
        // past the five inventory slots the save leaves open (the unlock test raises that count
        // from 5 to 6).
        Drag(Inven + 0, Set + 2);
        Assert.Equal(1910102, Equip.GetItemInSlot(1).ID);
        Assert.Null(Equip.GetItemInSlot(103));
        Drag(Inven + 0, Inven + 6);
        Assert.Equal(1910102, Equip.GetItemInSlot(1).ID);

        // A drop onto an occupied, open slot swaps the two items between slots 1 and 2.
        Drag(Inven + 0, Inven + 1);
        Assert.Equal(1920102, Equip.GetItemInSlot(1).ID);
        Assert.Equal(1910102, Equip.GetItemInSlot(2).ID);
    }

    [Fact]
    public void ThrowingAnItemAwayRemovesItOnTheConfirm()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(LevelTwenty());
        // Inventory object 1 holds 1920102, whose name the trash popup shows; LButton confirms the
        // throw.
        Drag(Inven + 1, "EquipTrashSlot");
        Assert.True(GameStart.Shows("Throw away <color=#4C99FFFF>Steel Claw"));
        Tap(Popup + "LButton");
        Assert.DoesNotContain(UserProperty.EquipList, e => e.ID == 1920102);
        Assert.Single(UserProperty.EquipList);
        Assert.True(GameStart.Shows("The item was thrown away."));
    }

    [Fact]
    public void CancellingTheTrashPutsTheItemBackIntoTheInventory()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(LevelTwenty());
        Drag(Inven + 0, Set + 0);
        Drag(Set + 0, "EquipTrashSlot");
        // RButton cancels; the item goes back to inventory slot 1, not to the set slot it came
        // from, and both items stay in EquipList.
        Tap(Popup + "RButton");
        Assert.Equal(2, UserProperty.EquipList.Count);
        Assert.Equal(1910102, Equip.GetItemInSlot(1).ID);
        Assert.Null(Equip.GetItemInSlot(444));
    }

    [Fact]
    public void UnlockingAnInventorySlotCostsThreeHundredCandy()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(GameStart.PastTutorial());
        // A tutorial-only player is enough here; object 5 is InvenSlotDic[6], and confirming takes
        // 300 of the save's 3100 candy, leaving 2800.
        Tap(Page + Inven + 5 + "/UnlockButton");
        Tap(Popup + "RButton");
        Assert.Equal(2800, UserProperty.Candy.Value);
        Assert.Equal(6, UserProperty.EquipUnlockInvenSlotCount.Value);
        Assert.False(Equip.InvenSlotDic[6].IsLocked);
        Assert.True(GameStart.Shows("Inventory slot unlocked."));
    }

    [Fact]
    public void TooLittleCandyLeavesTheSlotLocked()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(GameStart.PastTutorial());
        Tap(Page + Inven + 5 + "/UnlockButton");
        // Candy falls below the 300 price after the popup has opened, so the refusal happens at
        // confirm time; with 299 a second tap opens no popup at all.
        UserProperty.Candy.Value = 299;
        Tap(Popup + "RButton");
        Assert.Equal(5, UserProperty.EquipUnlockInvenSlotCount.Value);
        Assert.True(Equip.InvenSlotDic[6].IsLocked);

        Tap(Page + Inven + 5 + "/UnlockButton");
        Assert.Null(Engine.Find(Popup + "RButton"));
        Assert.Equal(299, UserProperty.Candy.Value);
    }

    [Fact]
    public void PayingCandyFinishesTheCookAndTheCookedItemComesOut()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(LevelTwenty());
        long candy = UserProperty.Candy.Value;
        StartCook();
        Assert.True(UserProperty.IsUnderCoolTime(eCoolTime.EquipCook));
        Assert.Equal(UIEquipMicrowaveButton.MachineState.Cooking, Equip.MicrowaveButton.CurrentState);

        // A tap during the cook opens a popup whose confirm takes 200 candy, ends the cook at once
        // and counts one cook.
        Tap(Page + "EquipMicrowaveButton/Button");
        Tap(Popup + "RButton");
        Assert.Equal(candy - 200, UserProperty.Candy.Value);
        Assert.Equal(1UL, UserProperty.EquipCookCount.Value);
        Assert.True(GameStart.Shows("Cooking complete!"));
        Assert.True(GameStart.Shows("Take out"));

        // A further tap takes the result out: both inputs are gone and one level 2 Close item sits
        // in slot 1.
        Tap(Page + "EquipMicrowaveButton/Button");
        EquipData cooked = Equip.GetItemInSlot(1);
        Assert.Single(UserProperty.EquipList);
        Assert.Equal(2, cooked.Level);
        Assert.Equal(eBeastRole.Close, cooked.Role);
        Assert.Equal(UIEquipMicrowaveButton.MachineState.Ready, Equip.MicrowaveButton.CurrentState);
    }

    [Fact]
    public void TheCookEndsByItselfWhenTheCoolTimeIsOver()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(LevelTwenty());
        StartCook();
        // Just under 20 minutes remain; after 5 s both inputs still count in EquipList.
        TimeSpan left = UserProperty.GetRemainCoolTime(eCoolTime.EquipCook);
        Assert.InRange(left.TotalMinutes, 19.9, 20);
        Engine.RunSeconds(5);
        Assert.Equal(2, UserProperty.EquipList.Count);

        // The clock passes the cook's end (20 minutes of wall time).
        UserProperty.CoolTimeFinishDic[eCoolTime.EquipCook] -= left;
        // One more second lets the game see the passed end without any candy paid: the result
        // waits in slot 800, slot 801 is empty and IsStartCook is cleared.
        Engine.RunSeconds(1);
        Assert.Equal(UIEquipMicrowaveButton.MachineState.Finished, Equip.MicrowaveButton.CurrentState);
        Assert.NotNull(Equip.GetItemInSlot(800));
        Assert.Null(Equip.GetItemInSlot(801));
        Assert.False(UserProperty.IsStartCook);
    }

    [Fact]
    public void AnEquippedItemAndARunningCookOutlastARestart()
    {
        if (OwnProcess.Started()) return;
        string folder = LevelTwenty();
        // MakeCookingPlayer is layered on the level-20 folder, so the restart below loads an
        // equipped item and a running cook from one save.
        OwnProcess.Run(typeof(EquipTests), nameof(MakeCookingPlayer), folder);
        ToEquipMenu(folder);
        Assert.Equal(1910101, Equip.GetItemInSlot(101).ID);
        Assert.NotNull(Engine.Find(Page + Set + 0 + "/Icon"));
        Assert.True(UserProperty.IsStartCook);
        Assert.Equal(UIEquipMicrowaveButton.MachineState.Cooking, Equip.MicrowaveButton.CurrentState);

        // Pay and take out as in the paying test; the list then holds the equipped item and the
        // level 2 result.
        Tap(Page + "EquipMicrowaveButton/Button");
        Tap(Popup + "RButton");
        Tap(Page + "EquipMicrowaveButton/Button");
        Assert.Equal(2, UserProperty.EquipList.Count);
        Assert.Equal(2, Equip.GetItemInSlot(1).Level);
    }

    [Fact]
    public void TheCookerRefusesToStartWithOneItem()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(LevelTwenty());
        // With only cooker slot 0 filled, the button shows a message instead of the popup, and no
        // cool time or cook count starts.
        Drag(Inven + 0, "EquipMicrowaveSlots[0]");
        Tap(Page + "EquipMicrowaveButton/Button");
        Assert.Null(Engine.Find(Popup + "RButton"));
        Assert.True(GameStart.Shows("Put two items in the cooker first."));
        Assert.False(UserProperty.IsUnderCoolTime(eCoolTime.EquipCook));
        Assert.Equal(0UL, UserProperty.EquipCookCount.Value);
    }

    [Fact]
    public void TheBackKeyOnTheStartPopupCooksNothing()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(LevelTwenty());
        Drag(Inven + 0, "EquipMicrowaveSlots[0]");
        Drag(Inven + 1, "EquipMicrowaveSlots[1]");
        Tap(Page + "EquipMicrowaveButton/Button");
        // Escape closes the start popup like a cancel, and the second input stays in cooker slot
        // 1, read back as slot 801.
        InputState.PressKey(KeyCode.Escape);
        Engine.RunSeconds(0.5f);
        Assert.Null(Engine.Find(Popup + "RButton"));
        Assert.False(UserProperty.IsStartCook);
        Assert.NotNull(Equip.GetItemInSlot(801));
    }

    [Fact]
    public void DropsStartAtAccountLevelTwentyWithAnItemForTheLaneBeast()
    {
        if (OwnProcess.Started()) return;
        string folder = GameStart.PastTutorial();
        OwnProcess.Run(typeof(EquipTests), nameof(MakeLevelNineteen), folder);
        ToWorld(folder);
        // At level 19, 500 loot attempts add nothing.
        for (int i = 0; i < 500; i++)
        {
            GameHost.TryLootEquipItem(2);
        }
        Assert.Empty(UserProperty.EquipList);

        // The 100 exp held back by MakeLevelNineteen reaches level 20; after Okay, slot 1 holds a
        // gift with the lane beast's role and the equip guide is active.
        GameHost.AddExp(100);
        Engine.RunSeconds(2);
        Tap("SubScene_Lobby/AccountLevelUp/Okay");
        Assert.Equal(20, UserProperty.AccountLevel.Value);
        Assert.Equal(eBeastRole.Close, Equip.GetItemInSlot(1).Role);
        Assert.True(GameHost.Bind.Lobby.EquipGuide.activeSelf);

        // Loots until a second item arrives or 500 tries pass; a loot count of 2 shows the gift
        // counted as a loot, and the drop lands in slot 2 at grade 1.
        for (int i = 0; i < 500 && UserProperty.EquipList.Count == 1; i++)
        {
            GameHost.TryLootEquipItem(2);
        }
        Assert.Equal(2UL, UserProperty.EquipLootCount.Value);
        Assert.Equal(1, EquipData.GetGrade(Equip.GetItemInSlot(2).ID));
    }

    [Fact]
    public void AFullInventoryLootsIntoTheEmergencySlotReplacingItsItem()
    {
        if (OwnProcess.Started()) return;
        ToEquipMenu(LevelTwenty());
        // Two saved items plus three loots fill the five open slots, so the next loot goes to slot
        // 999, the emergency slot.
        for (int i = 0; i < 3; i++)
        {
            GameHost.LobbyRuler.LootEquipItem(1, 1910101);
        }
        GameHost.LobbyRuler.LootEquipItem(1, 1910103);
        Engine.RunSeconds(0.5f);
        Assert.Equal(1910103, Equip.GetItemInSlot(999).ID);
        Assert.True(GameStart.Shows("Inventory full"));
        Assert.NotNull(Engine.Find(Page + "EquipEmergencySlot"));

        // Another loot replaces the emergency item instead of adding one, so the list stays at
        // six.
        GameHost.LobbyRuler.LootEquipItem(1, 1910104);
        Assert.Equal(6, UserProperty.EquipList.Count);
        Assert.Equal(1910104, Equip.GetItemInSlot(999).ID);

        // Trashing one inventory item frees slot 1, and dragging the emergency item into it
        // empties and hides the emergency slot.
        Drag(Inven + 0, "EquipTrashSlot");
        Tap(Popup + "LButton");
        Drag("EquipEmergencySlot", Inven + 0);
        Assert.Equal(1910104, Equip.GetItemInSlot(1).ID);
        Assert.Null(Engine.Find(Page + "EquipEmergencySlot"));
    }

    // A player past the tutorial at account level 20 holding two looted items (Close role, as the lane beast 1000020).
    public static string LevelTwenty()
    {
        string folder = GameStart.PastTutorial();
        OwnProcess.Run(typeof(EquipTests), nameof(MakeLevelTwenty), folder);
        return folder;
    }

    public static void MakeLevelTwenty(string dataFolder)
    {
        ToWorld(dataFolder);
        UserProperty.AccountLevel.Value = 20;
        GameHost.LobbyRuler.LootEquipItem(5, 1910102);
        GameHost.LobbyRuler.LootEquipItem(5, 1920102);
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    // A player past the tutorial 100 gold short of account level 20.
    public static void MakeLevelNineteen(string dataFolder)
    {
        ToWorld(dataFolder);
        UserProperty.AccountLevel.Value = 19;
        // Setting AccountEXP 100 below AccountDic[19].EXP lets AddExp(100) in the drop test cross
        // to level 20.
        UserProperty.AccountEXP = GameHost.GameDB.AccountDic[19].EXP - 100;
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    public static void MakeCookingPlayer(string dataFolder)
    {
        // Loots a third item into slot 3 (inventory object 2), equips it, then cooks the first
        // two, so the save holds an equipped item beside a running cook.
        ToEquipMenu(dataFolder);
        GameHost.LobbyRuler.LootEquipItem(5, 1910101);
        Drag(Inven + 2, Set + 0);
        StartCook();
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    static UIEquip Equip
    {
        // Read through LobbyRuler on each use, so it follows the UIEquip of whichever run is
        // current.
        get { return GameHost.LobbyRuler.EquipMaster; }
    }

    /// <summary>
    /// Waits 3 s on the title, taps Start, then waits 15 s before the tests touch the lobby.
    /// </summary>
    static void ToWorld(string dataFolder)
    {
        GameStart.App(dataFolder);
        Engine.RunSeconds(3);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
    }

    static void ToEquipMenu(string dataFolder)
    {
        ToWorld(dataFolder);
        Tap("SubScene_Lobby/MainMenu/Equip");
    }

    /// <summary>
    /// Needs items in inventory slots 1 and 2; fills both cooker slots and confirms, meeting the
    /// two-item rule that the refusal test checks.
    /// </summary>
    static void StartCook()
    {
        Drag(Inven + 0, "EquipMicrowaveSlots[0]");
        Drag(Inven + 1, "EquipMicrowaveSlots[1]");
        Tap(Page + "EquipMicrowaveButton/Button");
        Tap(Popup + "RButton");
    }

    static void Drag(string from, string to)
    {
        // Neither path is null-checked here, unlike in Tap.
        Pointer.Drag(Engine.Find(Page + from), Engine.Find(Page + to));
        Engine.RunSeconds(0.5f);
    }

    static void Tap(string path)
    {
        GameObject target = Engine.Find(path);
        // A wrong path fails here, while tests that expect no popup check Engine.Find for null
        // instead of calling Tap.
        Assert.NotNull(target);
        Pointer.Tap(target);
        Engine.RunSeconds(0.5f);
    }
}
