/*
 * Plays the lobby through Pointer taps, drags and holds on the objects bound in
 * GameHost.Bind.Lobby, then checks UserProperty, GameDB values and the beasts LobbyRuler keeps.
 * EnterLobby starts the game on a fresh tutorial save. Its optional action edits UserProperty
 * after the title has loaded but before Start, so levels, unlocks and known beasts are in place
 * when the lobby is built. InLobby counts a beast family only among beasts listed in BeastInLobby,
 * so lane beasts are left out, and Summon taps the creator and waits for the result. Waits use
 * Engine.RunSeconds, sized to creator times and auto functions.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Lobby jobs (creator, union, lock, trash, mutant machine, lane slots, beast info, saved cells, boss library, account level) as a
// player past the tutorial does them.
public class LobbyTests
{
    static void EnterLobby(Action beforeStart = null)
    {
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        if (beforeStart != null)
        {
            beforeStart();
        }
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
    }

    // For host runs: turns a saved player's data folder into one with the lobby's later parts open (account level 65,
    // auto-create, auto-union, creator upgrade 2, lane slot 1, a mutant known), saved by the game's own code.
    public static void OpenLobbyParts(string dataFolder)
    {
        GameStart.App(dataFolder);
        Engine.RunSeconds(3);
        bool isNew;
        UserProperty.SetBeastDiscovery(1000021, out isNew);
        UserProperty.AccountLevel.Value = 65;
        UserProperty.MaxClearStage.Value = 2;
        UserProperty.LobbyFuncLevel[eLobbyStatus.AutoCreate].Value = 1;
        UserProperty.LobbyFuncLevel[eLobbyStatus.AutoUnion].Value = 1;
        UserProperty.LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value = 2;
        UserProperty.SetEnableSave();
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    static SubScene_Lobby Lobby { get { return GameHost.Bind.Lobby; } }

    static BeastSpirit[] InLobby(int id)
    {
        // ID / 10 * 10 drops the last digit, so a mutant counts with its normal form: 1000011 / 10
        // * 10 = 1000010.
        return GameHost.LobbyRuler.Babies.Where(b => b.ID / 10 * 10 == id && UserProperty.BeastInLobby.Contains(b.SelfData)).ToArray();
    }

    static void Summon()
    {
        Pointer.Tap(Lobby.BeastCreator.gameObject);
        Engine.RunSeconds(4);
    }

    [Fact]
    public void TappingTheCreatorMakesABeastUntilItsStackIsEmpty()
    {
        if (OwnProcess.Started()) return;
        EnterLobby();
        int stack = UserProperty.CreatorStack.Value;
        ulong made = UserProperty.BeastSummonCount.Value;

        Summon();
        // The stack drops by 1 and the summon count rises by 1, and the new, unlocked 1000010
        // joins the tutorial's one.
        Assert.Equal(stack - 1, UserProperty.CreatorStack.Value);
        Assert.Equal(made + 1UL, UserProperty.BeastSummonCount.Value);
        Assert.Equal(2, InLobby(1000010).Length);
        Assert.False(InLobby(1000010).Last().SelfData.IsLock);
        Assert.Equal((stack - 1).ToString(), Lobby.BeastCreator.StackCount.text);

        // With an empty stack a tap adds no beast.
        UserProperty.CreatorStack.Value = 0;
        Pointer.Tap(Lobby.BeastCreator.gameObject);
        Assert.Equal(2, UserProperty.BeastInLobby.Count);
        Assert.Equal(0, UserProperty.CreatorStack.Value);
    }

    [Fact]
    public void TheCreatorMovesByDragAndItsStackRefillsUpToItsMax()
    {
        if (OwnProcess.Started()) return;
        EnterLobby();
        Vector3 before = Lobby.BeastCreator.transform.position;
        int stack = UserProperty.CreatorStack.Value;
        BeastSpirit beast = InLobby(1000010)[0];
        // Dropping the creator on a beast moves it; the beast starts inside the creator's area and
        // is outside it 5 s later, with no stack spent and no beast added.
        Pointer.Drag(Lobby.BeastCreator.gameObject, beast.gameObject);
        Assert.NotEqual(before.x, Lobby.BeastCreator.transform.position.x);
        Assert.False(Lobby.IsOutsideCreator(beast.transform.position));
        Engine.RunSeconds(5);
        Assert.True(Lobby.IsOutsideCreator(beast.transform.position));
        Assert.Equal(stack, UserProperty.CreatorStack.Value);
        Assert.Single(UserProperty.BeastInLobby);

        UserProperty.CreatorStack.Value = 0;
        // From 0 the stack gains 1 after one CreatorTime, plus a 0.5 s margin; (max + 1) further
        // creator times fill it and stop at CreatorMaxStack.
        Engine.RunSeconds(GameHost.GameDB.CreatorTime + 0.5f);
        Assert.Equal(1, UserProperty.CreatorStack.Value);
        Engine.RunSeconds(GameHost.GameDB.CreatorTime * (GameHost.GameDB.CreatorMaxStack + 1));
        Assert.Equal(GameHost.GameDB.CreatorMaxStack, UserProperty.CreatorStack.Value);
        Assert.Equal(GameHost.GameDB.CreatorMaxStack.ToString(), Lobby.BeastCreator.StackCount.text);
    }

    [Fact]
    public void TheSwitchedCreatorMakesTheUpgradedBeastWhichIsAnnouncedOnce()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(() => UserProperty.LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value = 2);
        Pointer.Tap(Lobby.BeastCreateSelector.SelectButton.gameObject);
        Assert.True(UserProperty.ActiveCreatorUpgrade);
        long candy = UserProperty.Candy.Value;

        Summon();
        // The first upgraded summon is of the 1000030 family; it is marked known, opens the
        // new-beast popup and pays its FirstUnionReward. A second summon shows no popup, and
        // switching back gives 1000010 again.
        BeastSpirit made = GameHost.LobbyRuler.Babies.Last();
        Assert.Equal(1000030, made.ID / 10 * 10);
        Assert.True(UserProperty.BeastKnownDic[made.ID]);
        Assert.True(Lobby.NewBeast.gameObject.activeInHierarchy);
        Assert.Equal(candy + GameHost.GameDB.BeastDic[made.ID].FirstUnionReward, UserProperty.Candy.Value);
        Pointer.Tap(Lobby.NewBeast.Okay.gameObject);
        Assert.False(Lobby.NewBeast.gameObject.activeInHierarchy);

        Summon();
        Assert.False(Lobby.NewBeast.gameObject.activeInHierarchy);
        Pointer.Tap(Lobby.BeastCreateSelector.SelectButton.gameObject);
        Summon();
        Assert.Equal(1000010, GameHost.LobbyRuler.Babies.Last().ID / 10 * 10);
    }

    [Fact]
    public void AutoCreateAndAutoUnionRunWhileToggledOn()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(() =>
        {
            UserProperty.LobbyFuncLevel[eLobbyStatus.AutoCreate].Value = 1;
            UserProperty.LobbyFuncLevel[eLobbyStatus.AutoUnion].Value = 1;
        });
        // At level 1 both auto functions start on, so these taps turn them off, and 40 s with both
        // off add nothing.
        Pointer.Tap(Lobby.AutoUnion.ActiveButton.gameObject);
        Pointer.Tap(Lobby.AutoCreator.ActiveButton.gameObject);
        Assert.False(UserProperty.ActiveAutoUnion);
        Assert.False(UserProperty.ActiveAutoCreate);
        Engine.RunSeconds(40);
        Assert.Single(UserProperty.BeastInLobby);

        // With auto-create on, 20 s bring a second 1000010; with auto-union on, the next 20 s
        // unite them into one lobby 1000020 for one union's meat.
        Pointer.Tap(Lobby.AutoCreator.ActiveButton.gameObject);
        Engine.RunSeconds(20);
        Assert.Equal(2, InLobby(1000010).Length);
        long meat = UserProperty.Meat.Value;
        Pointer.Tap(Lobby.AutoUnion.ActiveButton.gameObject);
        Engine.RunSeconds(20);
        Assert.Single(InLobby(1000020));
        Assert.Equal(meat - GameHost.GameDB.GetBeastUnionCost(1000010), UserProperty.Meat.Value);
    }

    [Fact]
    public void DroppingABeastOnItsTwinUnitesThem()
    {
        if (OwnProcess.Started()) return;
        EnterLobby();
        Summon();
        BeastSpirit[] twins = InLobby(1000010);
        long meat = UserProperty.Meat.Value;
        ulong unions = UserProperty.BeastUnionCount.Value;

        // Dropping one twin on the other leaves no 1000010 and one lobby 1000020, costing
        // 1000010's union meat and adding one union.
        Pointer.Drag(twins[1].gameObject, twins[0].gameObject);
        Engine.RunSeconds(1);
        Assert.Empty(InLobby(1000010));
        Assert.Single(InLobby(1000020));
        Assert.Equal(meat - GameHost.GameDB.GetBeastUnionCost(1000010), UserProperty.Meat.Value);
        Assert.Equal(unions + 1UL, UserProperty.BeastUnionCount.Value);
    }

    [Fact]
    public void HoldingABeastLocksItAndALockOrTooLittleMeatRefusesTheUnion()
    {
        if (OwnProcess.Started()) return;
        EnterLobby();
        Summon();
        BeastSpirit[] twins = InLobby(1000010);
        // A 1.5 s hold locks the beast, and a locked target refuses the union.
        Pointer.Hold(twins[0].gameObject, 1.5f);
        Assert.True(twins[0].SelfData.IsLock);
        Pointer.Drag(twins[1].gameObject, twins[0].gameObject);
        Engine.RunSeconds(1);
        Assert.Equal(2, InLobby(1000010).Length);

        UserProperty.Meat.Value = 1;
        // A second hold unlocks it; with 1 meat the union is refused, meat stays at 1, and the
        // text from word 80000020 formatted with 2 shows.
        Pointer.Hold(twins[0].gameObject, 1.5f);
        Assert.False(twins[0].SelfData.IsLock);
        Pointer.Drag(twins[1].gameObject, twins[0].gameObject);
        Engine.RunSeconds(1);
        Assert.Equal(2, InLobby(1000010).Length);
        Assert.Equal(1, UserProperty.Meat.Value);
        Assert.True(GameStart.Shows(string.Format(App.Instance.Lang.Word(80000020), 2)));
    }

    [Fact]
    public void TheTrashOpensAtLevel65AndDeletesABeastAfterConfirming()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(() => UserProperty.AccountLevel.Value = 64);
        Assert.False(Lobby.BeastTrash.gameObject.activeInHierarchy);
        // Adding AccountDic[64].EXP takes the player from 64 to 65, and the trash shows after
        // Okay.
        GameHost.AddExp(GameHost.GameDB.AccountDic[64].EXP);
        Engine.RunSeconds(2);
        Pointer.Tap(Lobby.AccountLevelUp.Okay.gameObject);
        Assert.True(Lobby.BeastTrash.gameObject.activeInHierarchy);

        BeastSpirit beast = InLobby(1000010)[0];
        Pointer.Drag(beast.gameObject, Lobby.BeastTrash.gameObject);
        // RButton cancels, leaving the beast in place and unlocked; later LButton confirms and
        // removes it from the lobby.
        Pointer.Tap(App.Instance.UI.PopupWindow.RButton.gameObject);
        Engine.RunSeconds(1);
        Assert.Single(UserProperty.BeastInLobby);
        Assert.False(beast.SelfData.IsLock);

        Pointer.Drag(beast.gameObject, Lobby.BeastTrash.gameObject);
        Pointer.Tap(App.Instance.UI.PopupWindow.LButton.gameObject);
        Engine.RunSeconds(1);
        Assert.Empty(UserProperty.BeastInLobby);
        Assert.Empty(InLobby(1000010));
    }

    [Fact]
    public void TheMutantMachineTurnsANormalBeastIntoItsMutantForCandy()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(() =>
        {
            bool isNew;
            UserProperty.SetBeastDiscovery(1000021, out isNew);
        });
        // Knowing 1000021 makes the machine usable.
        Assert.True(Lobby.MutantMachine.IsUsable);
        long candy = UserProperty.Candy.Value;
        Pointer.Drag(InLobby(1000010)[0].gameObject, Lobby.MutantMachine.MachineRect.gameObject);
        Engine.RunSeconds(1);
        // Escape closes the window and leaves the beast unlocked.
        InputState.PressKey(KeyCode.Escape);
        Engine.RunSeconds(1);
        Assert.False(Lobby.MutantMachine.Window.gameObject.activeInHierarchy);
        Assert.False(InLobby(1000010)[0].SelfData.IsLock);
        Pointer.Drag(InLobby(1000010)[0].gameObject, Lobby.MutantMachine.MachineRect.gameObject);
        Engine.RunSeconds(1);
        Pointer.Tap(Lobby.MutantMachine.Window.ExecuteButton.gameObject);
        Engine.RunSeconds(10);
        // The change costs MutantChangeDic's price but pays 1000011's FirstUnionReward, as the
        // change discovers 1000011.
        Assert.Equal(candy - GameHost.GameDB.MutantChangeDic[1000010].Cost + GameHost.GameDB.BeastDic[1000011].FirstUnionReward, UserProperty.Candy.Value);
        Assert.Equal(1000011, InLobby(1000010).Single().ID);
        Assert.True(UserProperty.BeastKnownDic[1000011]);

        // A beast that is already the mutant opens no window when dropped.
        Pointer.Drag(InLobby(1000010)[0].gameObject, Lobby.MutantMachine.MachineRect.gameObject);
        Engine.RunSeconds(1);
        Assert.False(Lobby.MutantMachine.Window.gameObject.activeInHierarchy);
        Assert.Equal(1000011, InLobby(1000010).Single().ID);
    }

    [Fact]
    public void ABeastDroppedOnAnUnlockedSlotEntersTheBattleAndAnEjectedOneComesBack()
    {
        if (OwnProcess.Started()) return;
        // MaxClearStage 2 opens lane slot 1 but not slot 2, so the first drop is refused.
        EnterLobby(() => UserProperty.MaxClearStage.Value = 2);
        BeastSpirit beast = InLobby(1000010)[0];
        Pointer.Drag(beast.gameObject, Lobby.LaneSlots[2].gameObject);
        Assert.Single(UserProperty.BeastSlots);

        Pointer.Drag(beast.gameObject, Lobby.LaneSlots[1].gameObject);
        Assert.Equal(1000010, UserProperty.BeastSlots[1].ID);
        Assert.Empty(UserProperty.BeastInLobby);
        Engine.RunSeconds(1);
        // One second after the drop, the generator holds a battle 1000010.
        Assert.Contains(GameHost.BattleBeastGenerator.GenerateBeasts, b => b.SelfData.ID == 1000010);

        // Dragging slot 0 onto slot 1 swaps their beasts.
        Pointer.Drag(Lobby.LaneSlots[0].gameObject, Lobby.LaneSlots[1].gameObject);
        Assert.Equal(1000010, UserProperty.BeastSlots[0].ID);
        Assert.Equal(1000020, UserProperty.BeastSlots[1].ID);

        // Dropping a slot on the creator ejects its beast, which is back and visible in the lobby
        // after 5 s.
        Pointer.Drag(Lobby.LaneSlots[1].gameObject, Lobby.BeastCreator.gameObject);
        Assert.Single(UserProperty.BeastSlots);
        Engine.RunSeconds(5);
        Assert.Single(InLobby(1000020));
        Assert.True(InLobby(1000020)[0].gameObject.activeInHierarchy);

        // The last filled slot refuses to eject and shows its AlertMask.
        Pointer.Drag(Lobby.LaneSlots[0].gameObject, Lobby.BeastCreator.gameObject);
        Assert.Single(UserProperty.BeastSlots);
        Assert.True(Lobby.LaneSlots[0].AlertMask.activeSelf);
    }

    // On a list tab (the Home tab drags slots instead) a held slot shows its beast's stats.
    [Fact]
    public void HoldingASlotShowsItsBeastAndABeastOutOfStaminaEscapesAndComesBack()
    {
        if (OwnProcess.Started()) return;
        EnterLobby();
        Pointer.Tap(Lobby.MainMenu.GetButtonIndex(2).gameObject);
        Pointer.Hold(Lobby.LaneSlots[0].gameObject, 0.5f);
        Engine.RunSeconds(2);
        // Stats[0].Sum shows lane beast 1000020's power formatted by Lang.Unit.
        Assert.Equal(App.Instance.Lang.Unit(GameHost.GameDB.GetBeastPower(1000020)), Lobby.BeastInfo.Stats[0].Sum.text);
        Pointer.Tap(Lobby.BeastInfo.Close.gameObject);
        Assert.False(Lobby.BeastInfo.gameObject.activeInHierarchy);
        Pointer.Tap(Lobby.MainMenu.GetButtonIndex(0).gameObject);

        Beast fighter = GameHost.BattleBeastGenerator.GenerateBeasts.Single();
        // 1,000,000 damage empties stamina and sets the escape state; 8 s later the same beast
        // fights again with stamina above 0, and the stage stays at 1.
        GameHost.SendDamageToBeast(fighter, 1000000f, fighter.transform.position, null);
        Assert.Equal(ePawnState.Battle_Escape, fighter.CurrentState);
        Assert.Equal(0f, UserProperty.BeastSlots[0].Stamina);
        Engine.RunSeconds(8);
        Beast back = GameHost.BattleBeastGenerator.GenerateBeasts.Single();
        Assert.Equal(1000020, back.SelfData.ID);
        Assert.NotEqual(ePawnState.Battle_Escape, back.CurrentState);
        Assert.True(UserProperty.BeastSlots[0].Stamina > 0f);
        Assert.Equal(1, UserProperty.CurrentStage.Value);
    }

    // A beast is placed in the grid cell its save names and records that same cell back.
    [Fact]
    public void ABeastComesBackToItsSavedGridCell()
    {
        if (OwnProcess.Started()) return;
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        // The cell is set before Start; the wait ends when LobbyRuler is initialized, plus two
        // frames, and the position converts back to cell 3, 7.
        UserProperty.BeastInLobby[0].SetGrid(3, 7);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        TutorialPlayer.WaitFor(() => GameHost.LobbyRuler.IsInitialized);
        Engine.RunFrames(2);
        BeastSpirit beast = InLobby(1000010)[0];
        Assert.Equal(3, Lobby.GetGridXFromPos(beast.transform.position.x));
        Assert.Equal(7, Lobby.GetGridYFromPos(beast.transform.position.y));
        Assert.Equal(7, beast.SelfData.GridY);
    }

    [Fact]
    public void ABossBeatenInThisRunShowsInTheLibraryAndPaysWhenTheBookTabOpens()
    {
        if (OwnProcess.Started()) return;
        EnterLobby();
        // The asserts after this loop rely on the key sequence, with 5 s after each key, having
        // beaten boss 4101301.
        foreach (KeyCode key in new[] { KeyCode.F7, KeyCode.F7, KeyCode.F8, KeyCode.F5 })
        {
            InputState.PressKey(key);
            Engine.RunSeconds(5);
        }
        UIBossLibraryItem boss = GameHost.LobbyRuler.BossLibrary.ItemDic[4101301];
        long candy = UserProperty.Candy.Value;
        // Tab 4 opens the library; the boss is no longer masked, and its reward adds
        // BossReward[4101301] candy.
        Pointer.Tap(Lobby.MainMenu.GetButtonIndex(4).gameObject);
        Assert.False(boss.UnknownMask.activeSelf);
        Pointer.Tap(boss.BossReward.GetButton.gameObject);
        Assert.Equal(candy + GameHost.GameDB.BossReward[4101301], UserProperty.Candy.Value);
    }

    [Fact]
    public void SpendingGoldRaisesTheAccountLevelAndPaysItsRewards()
    {
        if (OwnProcess.Started()) return;
        EnterLobby();
        long candy = UserProperty.Candy.Value;
        long meat = UserProperty.Meat.Value;
        UILevelBeastItem item = UnityEngine.Object.FindObjectsOfType<UILevelBeastItem>().First(i => i.ID == 1000010);
        // Taps 1000010's level-up up to 20 times until the account leaves level 1; level 2's candy
        // and meat rewards are paid before Okay is tapped.
        for (int i = 0; i < 20 && UserProperty.AccountLevel.Value == 1; i++)
        {
            Pointer.Tap(item.LevelUp.gameObject);
        }
        Assert.Equal(2, UserProperty.AccountLevel.Value);
        Engine.RunSeconds(2);
        Assert.True(Lobby.AccountLevelUp.gameObject.activeInHierarchy);
        Assert.Equal(candy + GameHost.GameDB.AccountDic[2].CandyReward, UserProperty.Candy.Value);
        Assert.Equal(meat + GameHost.GameDB.AccountDic[2].MeatReward, UserProperty.Meat.Value);
        Pointer.Tap(Lobby.AccountLevelUp.Okay.gameObject);
        Assert.False(Lobby.AccountLevelUp.gameObject.activeInHierarchy);
        Assert.Equal("2", Lobby.Level.text);
    }
}
