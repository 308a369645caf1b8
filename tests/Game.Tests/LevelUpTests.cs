/*
 * Checks the lobby's LevelUp menu by opening it on a saved player, tapping or holding item buttons
 * through Pointer, and comparing UserProperty, the GameDB status tables and the UI against the
 * expected costs and effects. Players come from GameStart.PastTutorial with 3100 candy, 100 gold
 * and 12000 meat. PastTutorialAt can raise them by running MakeLevel60 or MakeLevel2000 on the
 * same folder before the test starts the game there. The item helpers fetch buttons by key from
 * the menus' ItemDic tables, and BattleBeast finds the fighting beast whose stats must change at
 * once. The restart test writes its state through LevelUpAndPause and reads it back in a fresh
 * run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Level-up jobs of the lobby's menus: beast level-up, invention, battle items, creator and lobby upgrades, overclock.
public class LevelUpTests
{
    const string Lobby = "SubScene_Lobby/";

    // A player past the tutorial at account level 60 (every level-up item shown but the overclock) or 2000 (overclock).
    public static void MakeLevel60(string dataFolder)
    {
        MakeAccountLevel(dataFolder, 60);
    }

    public static void MakeLevel2000(string dataFolder)
    {
        MakeAccountLevel(dataFolder, 2000);
    }

    /// <summary>
    /// Works on the title scene without entering the lobby, calling SetEnableSave before SaveData
    /// as GameStart.MakePastTutorial does, and Engine.Quit ends the run.
    /// </summary>
    static void MakeAccountLevel(string dataFolder, int level)
    {
        GameStart.App(dataFolder);
        Engine.RunSeconds(3);
        UserProperty.AccountLevel.Value = level;
        UserProperty.SetEnableSave();
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    /// <summary>
    /// Makes two OwnProcess runs on one folder: PastTutorial builds the player, then the maker
    /// named by the string, a static LevelUpTests method taking the folder, raises it.
    /// </summary>
    static string PastTutorialAt(string maker)
    {
        string folder = GameStart.PastTutorial();
        OwnProcess.Run(typeof(LevelUpTests), maker, folder);
        return folder;
    }

    /// <summary>
    /// Uses the same start as the other test files (3 s title, Start, 15 s), then taps the LevelUp
    /// menu that the item lookups below read from.
    /// </summary>
    static void EnterLobby(string folder)
    {
        GameStart.App(folder);
        Engine.RunSeconds(3);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
        Pointer.Tap(Engine.Find(Lobby + "MainMenu/LevelUp"));
    }

    static UILevelBeastItem BeastItem(int id)
    {
        return GameHost.LobbyRuler.LevelBeast.ItemDic[id];
    }

    static UILevelBattleItem BattleItem(eBattleItem type)
    {
        return GameHost.LobbyRuler.LevelBattle.ItemDic[type];
    }

    static UILevelCreateItem CreateItem(eLobbyStatus type)
    {
        return GameHost.LobbyRuler.LevelCreate.ItemDic[type];
    }

    static Beast BattleBeast(int id)
    {
        // Beasts with no SelfData are skipped, and First throws when no battle beast has the ID,
        // failing the test there.
        return Object.FindObjectsOfType<Beast>().First(b => b.SelfData != null && b.SelfData.ID == id);
    }

    // The beast in lane slot 0 fights with the new level's power and stamina at once.
    [Fact]
    public void BeastLevelUpTakesGoldAndRaisesTheBeastWithItsMutant()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());
        // The BeastStatus is captured before the tap and read after it, so the asserts show it is
        // updated in place.
        BeastStatus stat = BattleBeast(1000020).Stat;
        float power = stat.Power;
        float stamina = stat.MaxStamina;
        double gold = UserProperty.Gold.Value;

        Pointer.Tap(BeastItem(1000020).LevelUp.gameObject);

        // 100 - 15 leaves 85 gold, and the mutant 1000021 follows its normal form to level 2.
        Assert.Equal(gold - 15, UserProperty.Gold.Value);
        Assert.Equal(2, UserProperty.BeastLevel[1000020].Value);
        Assert.Equal(2, UserProperty.BeastLevel[1000021].Value);
        Assert.True(stat.Power > power);
        Assert.True(stat.MaxStamina > stamina);
        Assert.Equal("2", BeastItem(1000020).Level.text);
    }

    // Holding repeats the level-up while the gold lasts (5 + 15 + 30 + 50 of about 100 gold); then a tap is refused.
    [Fact]
    public void HoldingBeastLevelUpStopsWhenTheGoldRunsOut()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());

        Pointer.Hold(BeastItem(1000010).HoldLevelUp.gameObject, 3f);
        int level = UserProperty.BeastLevel[1000010].Value;
        double gold = UserProperty.Gold.Value;
        // From level 1 the hold reaches at least level 5; the gold left is below the next cost,
        // the button is disabled and a tap changes neither level nor gold.
        Assert.True(level >= 5);
        Assert.True(gold < GameHost.GameDB.GetBeastLevelUpCost(1000010));
        Assert.False(BeastItem(1000010).LevelUp.enabled);

        Pointer.Tap(BeastItem(1000010).LevelUp.gameObject);
        Assert.Equal(level, UserProperty.BeastLevel[1000010].Value);
        Assert.Equal(gold, UserProperty.Gold.Value);
    }

    [Fact]
    public void InventionTakesCandyAndRaisesOneInvention()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());

        Pointer.Tap(GameHost.Bind.Lobby.LevelInventBind.InventButton.gameObject);

        // One invention costs 100 of the 3100 candy, and the time-ordered list then holds exactly
        // one invention at level 1.
        Assert.Equal(3000, UserProperty.Candy.Value);
        Assert.True(GameStart.Shows("New invention: "));
        Assert.Single(UserProperty.GetInventListTimeOrder());
        Assert.Equal(1, UserProperty.GetInventListTimeOrder().Sum(type => UserProperty.InventLevel[type].Level));
        Assert.True(GameHost.Bind.Lobby.LevelInventBind.InventProgress.value > 0);
    }

    // The pick skips inventions at their max level; the picked one's value goes into the battle stats at once.
    [Fact]
    public void InventionPicksOnlyWhatIsNotAtMaxLevelAndRefusesWhenAllAre()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());
        // The max is taken from AddAtk's table and applied to every other invention, leaving
        // AddAtk at 0 as the only possible pick.
        int max = GameHost.GameDB.InventionDic[eInvent.AddAtk].Value.Keys.Max();
        foreach (var entry in UserProperty.InventLevel)
        {
            entry.Value.Level = entry.Key == eInvent.AddAtk ? 0 : max;
        }
        var button = GameHost.Bind.Lobby.LevelInventBind.InventButton.gameObject;

        Pointer.Tap(button);
        Assert.Equal(1, UserProperty.InventLevel[eInvent.AddAtk].Level);
        // The Power entry equals AddAtk's level-1 Factor right after the pick.
        Assert.Equal(GameHost.GameDB.InventionDic[eInvent.AddAtk].Value[1].Factor, GameHost.GameDB.BattleStatusDic[eBattleStatus.Power]);
        Assert.Equal(3000, UserProperty.Candy.Value);

        // With AddAtk at max too, the tap is refused: candy stays at 3000 and the level stays at
        // max.
        UserProperty.InventLevel[eInvent.AddAtk].Level = max;
        Pointer.Tap(button);
        Assert.Equal(3000, UserProperty.Candy.Value);
        Assert.Equal(max, UserProperty.InventLevel[eInvent.AddAtk].Level);
    }

    [Fact]
    public void GoldBattleItemTakesGoldAndRaisesTheBeastsPower()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());
        BeastStatus stat = BattleBeast(1000020).Stat;
        float power = stat.Power;
        double gold = UserProperty.Gold.Value;

        Pointer.Tap(BattleItem(eBattleItem.GoldPower).LevelUp.gameObject);

        // 10 gold buys level 1, which sets the Power status to 0.1 and makes the lane beast's
        // power 1.1 times its old value, to three decimals.
        Assert.Equal(gold - 10, UserProperty.Gold.Value);
        Assert.Equal(1, UserProperty.BattleFuncLevel[eBattleItem.GoldPower].Value);
        Assert.Equal(0.1f, GameHost.GameDB.BattleStatusDic[eBattleStatus.Power]);
        Assert.Equal(power * 1.1f, stat.Power, 3);
    }

    // Candy items repeat faster while held and stop at the max level (10 levels: 30 + 60 + ... + 300 candy).
    [Fact]
    public void HoldingACandyBattleItemStopsAtItsMaxLevel()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(PastTutorialAt(nameof(MakeLevel60)));
        var item = BattleItem(eBattleItem.CandyCriChance);

        Pointer.Hold(item.HoldLevelUp.gameObject, 3f);
        Assert.Equal(10, UserProperty.BattleFuncLevel[eBattleItem.CandyCriChance].Value);
        // 30 + 60 + ... + 300 = 30 × 55 = 1650 candy, so 3100 - 1650 leaves 1450.
        Assert.Equal(3100 - 1650, UserProperty.Candy.Value);
        Assert.True(item.MaxLevelMask.activeSelf);

        Pointer.Tap(item.LevelUp.gameObject);
        Assert.Equal(10, UserProperty.BattleFuncLevel[eBattleItem.CandyCriChance].Value);
        // At level 10 the CriChance status equals the CriChanceGemDic entry for level 10.
        Assert.Equal(GameHost.GameDB.CriChanceGemDic[10].AddChance, GameHost.GameDB.BattleStatusDic[eBattleStatus.CriChance]);
    }

    // The ranch-space quest counts the new room at once and pays.
    [Fact]
    public void RanchSpaceTakesCandyAndMakesRoom()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());

        Pointer.Tap(CreateItem(eLobbyStatus.Space).LevelUp.gameObject);

        // 3100 - 30 leaves 3070; Space reaches 12, the quest reads 12 / 12, and collecting it pays
        // 20, for 3090.
        Assert.Equal(3070, UserProperty.Candy.Value);
        Assert.Equal(1, UserProperty.LobbyFuncLevel[eLobbyStatus.Space].Value);
        Assert.Equal(12f, GameHost.GameDB.LobbyStatusDic[eLobbyStatus.Space]);
        Assert.Equal("12", GameHost.Bind.Lobby.BeastMaxCount.text);
        var quest = GameHost.LobbyRuler.QuestMaster.ItemDic[eQuest.BeastSpace];
        Assert.Equal("12 / 12", quest.ProceedText.text);
        Pointer.Tap(quest.GetButton.gameObject);
        Assert.Equal(3090, UserProperty.Candy.Value);
    }

    // Each lobby upgrade changes its own status and the part of the lobby that uses it; the overclock stays hidden.
    [Fact]
    public void LobbyUpgradesChangeTheCreatorAndTheAutoFunctions()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(PastTutorialAt(nameof(MakeLevel60)));
        var lobby = GameHost.Bind.Lobby;
        var status = GameHost.GameDB.LobbyStatusDic;
        // At level 60 the auto creator stays hidden until its upgrade is bought, and the overclock
        // item is not active in the hierarchy.
        Assert.False(lobby.AutoCreator.gameObject.activeSelf);
        Assert.False(lobby.LevelCreateItemOverclock.gameObject.activeInHierarchy);

        foreach (var type in new[] { eLobbyStatus.CreatorTime, eLobbyStatus.CreatorMaxCount, eLobbyStatus.AutoCreate, eLobbyStatus.AutoUnion, eLobbyStatus.UnionUpgradeChance })
        {
            Pointer.Tap(CreateItem(type).LevelUp.gameObject);
            Assert.Equal(1, UserProperty.LobbyFuncLevel[type].Value);
        }

        // The loop's costs are 20, 20, 50, 50 and 100, for 240, leaving 2860.
        Assert.Equal(3100 - 20 - 20 - 50 - 50 - 100, UserProperty.Candy.Value);
        Assert.Equal(0.97f, status[eLobbyStatus.CreatorTime]);
        // CreatorTime is the 0.97 status times BaseNewbieProductTime.
        Assert.Equal(0.97f * GameHost.GameDB.BaseNewbieProductTime, GameHost.GameDB.CreatorTime);
        Assert.Equal("6", lobby.BeastCreator.MaxCount.text);
        Assert.Equal(18.5f, status[eLobbyStatus.AutoCreate]);
        Assert.Equal(18.5f, status[eLobbyStatus.AutoUnion]);
        Assert.True(lobby.AutoCreator.gameObject.activeSelf);
        Assert.True(lobby.AutoUnion.gameObject.activeSelf);
        Assert.Equal(0.02f, status[eLobbyStatus.UnionUpgradeChance]);
    }

    // The creator upgrade turns the upgraded creator on; it stops at the best beast the player knows.
    [Fact]
    public void CreatorUpgradeSwitchesTheCreatorUpToTheKnownBeasts()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(PastTutorialAt(nameof(MakeLevel60)));
        var item = (UILevelCreateItemCreatorUpgrade)CreateItem(eLobbyStatus.CreatorUpgrade);
        Assert.False(item.DeactiveMask.activeSelf);

        Pointer.Tap(item.LevelUp.gameObject);
        // After one upgrade the DeactiveMask shows, and the second tap spends nothing: 3100 - 100
        // leaves 3000 and the level stays at 1.
        Assert.True(item.DeactiveMask.activeSelf);
        Pointer.Tap(item.LevelUp.gameObject);

        Assert.Equal(3000, UserProperty.Candy.Value);
        Assert.Equal(1, UserProperty.LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value);
        Assert.True(UserProperty.ActiveCreatorUpgrade);
    }

    [Fact]
    public void LevelUpsAreRefusedWithoutEnoughCandy()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(PastTutorialAt(nameof(MakeLevel60)));
        UserProperty.Candy.Value = 10;
        // One frame runs with 10 candy before the four taps, and none of them spends or raises
        // anything.
        Engine.RunFrame();

        Pointer.Tap(CreateItem(eLobbyStatus.Space).LevelUp.gameObject);
        Pointer.Tap(CreateItem(eLobbyStatus.CreatorUpgrade).LevelUp.gameObject);
        Pointer.Tap(BattleItem(eBattleItem.CandyPower).LevelUp.gameObject);
        Pointer.Tap(GameHost.Bind.Lobby.LevelInventBind.InventButton.gameObject);

        Assert.Equal(10, UserProperty.Candy.Value);
        Assert.Equal(0, UserProperty.LobbyFuncLevel[eLobbyStatus.Space].Value);
        Assert.Equal(0, UserProperty.LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value);
        Assert.False(UserProperty.ActiveCreatorUpgrade);
        Assert.Equal(0, UserProperty.BattleFuncLevel[eBattleItem.CandyPower].Value);
        Assert.Empty(UserProperty.GetInventListTimeOrder());
    }

    // 60 s of summons and free unions (meat untouched), then the creator goes back to its own time.
    [Fact]
    public void OverclockSummonsAndUnionsForAMinute()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(PastTutorialAt(nameof(MakeLevel2000)));
        var item = GameHost.Bind.Lobby.LevelCreateItemOverclock;

        // The overclock takes 3000 of the 3100 candy; three frames run before the checks.
        Pointer.Tap(item.LevelUp.gameObject);
        Engine.RunFrames(3);
        Assert.Equal(100, UserProperty.Candy.Value);
        Assert.Equal(1, UserProperty.OverClockExecuteCount.Value);
        Assert.True(GameStart.Shows("Overclock started!"));

        Engine.RunSeconds(10);
        // Within 10 s there are at least 20 summons and 5 unions, while meat stays at the save's
        // 12000, so these unions cost nothing.
        Assert.True(UserProperty.BeastSummonCount.Value >= 20);
        Assert.True(UserProperty.BeastUnionCount.Value >= 5);
        Assert.Equal(12000, UserProperty.Meat.Value);

        // 10 + 50.5 = 60.5 s passes the minute; afterwards 5 more seconds bring no summon.
        Engine.RunSeconds(50.5f);
        Assert.True(UserProperty.OverClockRemainTime <= 0);
        Assert.True(GameStart.Shows("Overclock finished."));
        ulong summons = UserProperty.BeastSummonCount.Value;
        Engine.RunSeconds(5);
        Assert.Equal(summons, UserProperty.BeastSummonCount.Value);

        // Only 100 candy is left, so a second overclock is refused and the count stays at 1.
        Pointer.Tap(item.LevelUp.gameObject);
        Assert.Equal(1, UserProperty.OverClockExecuteCount.Value);
    }

    public static void LevelUpAndPause(string dataFolder)
    {
        // Makes four level-ups, then Engine.Pause(true) and Quit with no SaveData call, so the
        // restart test sees only what the pause stored.
        EnterLobby(dataFolder);
        Pointer.Tap(BeastItem(1000010).LevelUp.gameObject);
        Pointer.Tap(BattleItem(eBattleItem.GoldPower).LevelUp.gameObject);
        Pointer.Tap(CreateItem(eLobbyStatus.CreatorUpgrade).LevelUp.gameObject);
        Pointer.Tap(GameHost.Bind.Lobby.LevelInventBind.InventButton.gameObject);
        Engine.Pause(true);
        Engine.Quit();
    }

    // The phone pauses the game before it is closed; the level-ups are in that save when the player comes back.
    [Fact]
    public void LevelUpsAreKeptAcrossARestart()
    {
        if (OwnProcess.Started()) return;
        string folder = PastTutorialAt(nameof(MakeLevel60));
        OwnProcess.Run(typeof(LevelUpTests), nameof(LevelUpAndPause), folder);
        EnterLobby(folder);

        // Mutant 1000011 reads level 2 after 1000010's level-up.
        Assert.Equal(2, UserProperty.BeastLevel[1000011].Value);
        Assert.Equal(1, UserProperty.BattleFuncLevel[eBattleItem.GoldPower].Value);
        Assert.Equal(1, UserProperty.LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value);
        Assert.True(UserProperty.ActiveCreatorUpgrade);
        Assert.Single(UserProperty.GetInventListTimeOrder());
        // GoldPower level 1 alone gives 0.1; the check is at least, not equal, because the random
        // invention pick may also feed Power.
        Assert.True(GameHost.GameDB.BattleStatusDic[eBattleStatus.Power] >= 0.1f);
    }
}
