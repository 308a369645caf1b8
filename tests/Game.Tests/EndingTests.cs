/*
 * Each test builds its save in a new temporary folder by running a public static maker in a
 * separate process. It then loads that folder here, taps start and waits for the battle. Cut-scene
 * objects are looked up by path under "Ending(Clone)" while they exist. The ending test closes by
 * running LoadsEndingSeen in another process on the same folder, so ClearAllStage must have been
 * saved to disk.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Ending job: the last boss's first death plays the ending cut-scenes (App.StartEnding ... App.FinishEnding), then the
// ending bonus (UIEndingBonus on AppTimer) runs and ClearAllStage is saved.
public class EndingTests
{
    // A player past the tutorial at the last boss stage with five slot beasts at the top level, saved by the game's own code.
    public static void MakeAtLastBoss(string dataFolder)
    {
        MakeAtLastBossWith(dataFolder, new[] { 1000020, 1000010, 1000030, 1000040, 1000041 });
    }

    // The same player with five beasts of the top grade (1000350) at the top level.
    public static void MakeAtLastBossTopGrade(string dataFolder)
    {
        MakeAtLastBossWith(dataFolder, new[] { 1000350, 1000350, 1000350, 1000350, 1000350 });
    }

    /// <summary>
    /// It works like BattleTests' setup, but the stage is fixed at 2000 and every beast gets
    /// BeastMaxLevel.
    /// </summary>
    static void MakeAtLastBossWith(string dataFolder, int[] ids)
    {
        GameStart.MakePastTutorial(dataFolder);
        GameStart.App(dataFolder);
        Engine.RunSeconds(3);
        // Stage 2000 is entered with 1999 cleared, which the after-ending test checks again once
        // the boss falls.
        UserProperty.CurrentStage.Value = 2000;
        UserProperty.MaxClearStage.Value = 1999;
        for (int i = 0; i < ids.Length; i++)
        {
            bool isNew;
            UserProperty.SetBeastDiscovery(ids[i], out isNew);
            UserProperty.BeastLevel[ids[i]].Value = (int)GameHost.GameDB.BeastMaxLevel;
            GameHost.GameDB.ReloadStatusValues();
            // Slot 0 keeps its serial and each later slot takes the next SerialBeast.
            ulong serial = i == 0 ? UserProperty.BeastSlots[0].Serial : ++UserProperty.SerialBeast;
            UserProperty.BeastSlots[i] = new BeastData(ids[i], serial, false, GameHost.GameDB.GetBeastMaxStamina(ids[i]));
        }
        UserProperty.SetEnableSave();
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    // The same player after the ending: ClearAllStage 1, as EndingCut06 saves it.
    public static void MakeAfterEnding(string dataFolder)
    {
        // The last-boss save is built first, then reopened, given ClearAllStage 1 and saved again.
        MakeAtLastBoss(dataFolder);
        GameStart.App(dataFolder);
        Engine.RunSeconds(3);
        UserProperty.ClearAllStage = 1;
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    static string EnterWorld(string maker)
    {
        // A new GUID in "N" format gives each test its own folder, so one test's save never loads
        // in another.
        string folder = Path.Combine(Path.GetTempPath(), "wbw-tests", Guid.NewGuid().ToString("N"));
        // The maker runs and quits in its own process before this process loads the folder.
        OwnProcess.Run(typeof(EndingTests), maker, folder);
        GameStart.App(folder);
        Engine.RunSeconds(3);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
        return folder;
    }

    // A later run of the game from the same save (its own process, as on a phone).
    public static void LoadsEndingSeen(string dataFolder)
    {
        GameStart.App(dataFolder);
        Engine.RunSeconds(3);
        Assert.Equal(1, UserProperty.ClearAllStage);
    }

    // The killing blow lands where every hit lands (the boss's own HP is far beyond any beast's power at stage 2000).
    static Boss KillLastBoss()
    {
        Boss boss = UnityEngine.Object.FindObjectsOfType<Boss>().Single();
        Assert.IsType<BossLast>(boss);
        // Damage equal to the boss's full HP is dealt in one hit.
        boss.ReceiveDamage(boss.Stat.HP);
        return boss;
    }

    /// <summary>
    /// It checks every half second, for finer timing than BattleTests' one-second steps.
    /// </summary>
    static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.5f)
        {
            Engine.RunSeconds(0.5f);
        }
    }

    static GameObject Cut(string path)
    {
        // It returns null while the ending or that cut is absent, which the waits below rely on.
        return Engine.Find("Ending(Clone)/" + path);
    }

    static bool CreatorSwitchReady()
    {
        GameObject button = Cut("Cut04/BeastCreator");
        // The switch is ready only when the button exists and its Button component is enabled.
        return button != null && button.GetComponent<UnityEngine.UI.Button>().enabled;
    }

    [Fact]
    public void KillingTheLastBossPlaysTheEndingThenTheEndingBonus()
    {
        if (OwnProcess.Started()) return;
        string folder = EnterWorld(nameof(MakeAtLastBoss));
        // The forward root of the stage selector stays hidden until the ending has been seen.
        Assert.False(GameHost.Bind.Battle.m_kStageSelector.m_kRootForwardObject.activeSelf);
        KillLastBoss();
        RunUntil(() => Cut("Cut01") != null, 15);
        Assert.NotNull(App.Instance.Ending);
        // The battle view and the lobby's beasts are hidden while the ending plays.
        Assert.False(GameHost.Bind.Battle.gameObject.activeSelf);
        Assert.False(GameHost.Bind.Lobby.BeastParent.activeSelf);

        RunUntil(CreatorSwitchReady, 60);
        Pointer.Tap(Cut("Cut04/BeastCreator"));
        RunUntil(() => Cut("Cut06") != null, 30);
        Engine.RunSeconds(3);
        // ClearAllStage is still -1 when Cut06 appears and becomes 1 only on the tap.
        Assert.Equal(-1, UserProperty.ClearAllStage);
        Pointer.Tap(Cut("Cut06"));
        Assert.Equal(1, UserProperty.ClearAllStage);

        // The wait ends only after the ending object is gone and the black curtain is off.
        RunUntil(() => App.Instance.Ending == null && GameHost.Bind.Lobby.EndingCurtainBlack.gameObject.activeSelf == false, 20);
        Engine.RunFrames(3);
        Assert.True(GameHost.Bind.Battle.gameObject.activeSelf);
        Assert.True(GameHost.Bind.Battle.m_kUIEndingBonus.m_kBindEndingBounsTextGameOjbect.activeSelf);
        Assert.True(GameHost.Bind.Battle.m_kStageSelector.m_kRootForwardObject.activeSelf);
        Assert.Equal(2000, UserProperty.CurrentStage.Value);
        // Time must be running again after the ending, at a scale of at least 1.
        Assert.True(Time.timeScale >= 1f);
        Engine.Quit();
        // The process is quit first so the separate load reads only what was saved.
        OwnProcess.Run(typeof(EndingTests), nameof(LoadsEndingSeen), folder);
    }

    [Fact]
    public void FiveTopGradeBeastsKillTheLastBossByPlayAndTheEndingStarts()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(nameof(MakeAtLastBossTopGrade));
        Boss boss = UnityEngine.Object.FindObjectsOfType<Boss>().Single();
        Assert.IsType<BossLast>(boss);
        // Up to 300 seconds of real fighting are allowed, with no forced damage.
        RunUntil(() => App.Instance.Ending != null, 300);
        Assert.NotNull(App.Instance.Ending);
        Assert.True(boss.Stat.HP <= 0);
    }

    [Fact]
    public void TheCreatorSwitchRefusesATapUntilItsGaugeIsFullAndTheEndingWaitsForIt()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(nameof(MakeAtLastBoss));
        KillLastBoss();
        RunUntil(() => Cut("Cut04/BeastCreator") != null, 60);
        Engine.RunSeconds(2);
        // Two seconds after it appears, the switch is not ready yet, and a tap then does nothing.
        Assert.False(CreatorSwitchReady());
        Pointer.Tap(Cut("Cut04/BeastCreator"));
        Engine.RunSeconds(40);
        Assert.True(CreatorSwitchReady());
        // After 40 seconds the switch is ready, but the ending stays on Cut04 until it is tapped.
        Assert.Null(Cut("Cut05"));

        Pointer.Tap(Cut("Cut04/BeastCreator"));
        RunUntil(() => Cut("Cut05") != null, 5);
        Assert.NotNull(Cut("Cut05"));
        // The tap replaces Cut04 with Cut05.
        Assert.Null(Cut("Cut04"));
    }

    [Fact]
    public void AfterTheEndingTheBonusCyclesAndTheLastBossFallsWithoutASecondEnding()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(nameof(MakeAfterEnding));
        UIEndingBonus bonus = GameHost.Bind.Battle.m_kUIEndingBonus;
        // With ClearAllStage 1 the forward root shows from the start.
        Assert.True(GameHost.Bind.Battle.m_kStageSelector.m_kRootForwardObject.activeSelf);
        RunUntil(() => bonus.m_kBindEndingBounsTextGameOjbect.activeSelf, 8);
        RunUntil(() => bonus.m_kBindEndingBonusContentGameObject.activeSelf, 8);
        Engine.RunSeconds(4.5f);
        // The content stays for more than 4.5 seconds, and one second later the text shows again
        // without it.
        Assert.True(bonus.m_kBindEndingBonusContentGameObject.activeSelf);
        Engine.RunSeconds(1f);
        Assert.True(bonus.m_kBindEndingBounsTextGameOjbect.activeSelf);
        Assert.False(bonus.m_kBindEndingBonusContentGameObject.activeSelf);

        Boss boss = KillLastBoss();
        Engine.RunSeconds(5);
        Assert.Null(App.Instance.Ending);
        // For five seconds after the kill, no ending starts and the clear is not yet recorded.
        Assert.Equal(1999, UserProperty.MaxClearStage.Value);
        RunUntil(() => UserProperty.MaxClearStage.Value == 2000, 20);
        Assert.Null(App.Instance.Ending);
        Assert.Equal(2000, UserProperty.MaxClearStage.Value);
        Assert.Equal(2000, UserProperty.CurrentStage.Value);
        Engine.RunSeconds(5);
        // A new BossLast, other than the one killed, spawns at stage 2000.
        Assert.IsType<BossLast>(UnityEngine.Object.FindObjectsOfType<Boss>().Single(b => b != boss));
    }
}
