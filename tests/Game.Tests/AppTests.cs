/*
 * Drives the game end to end: each test starts the app with GameStart.App, advances game time with
 * Engine.RunSeconds, RunFrames or RunFrame, taps objects found by scene path with Pointer.Tap, and
 * checks UserProperty values, the saved PlayerPrefs text or texts on screen. Tests that need an
 * earlier run hand a public static helper, by class and method name, to OwnProcess.Run with a data
 * folder, then start on that same folder; results come back only through that folder and files
 * beside it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Save and load (with the update rewards of older saves), localisation and number formatting,
// pause / resume, back key and exit, offline reward.
public class AppTests
{
    /// <summary>
    /// Enters the world: 3 seconds for the title's StartButton, a tap, then 15 seconds before lobby
    /// objects or gold are read.
    /// </summary>
    static void EnterWorld(string folder)
    {
        GameStart.App(folder);
        Engine.RunSeconds(3);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
    }

    // The phone pauses the game before closing it; the gold made in that run is back in the next.
    [Fact]
    public void GoldMadeInOneRunIsBackInTheNext()
    {
        // Each test opens with this guard, so its body, OwnProcess.Run calls included, runs only
        // where OwnProcess.Started() is false.
        if (OwnProcess.Started()) return;
        string folder = GameStart.PastTutorial();
        // PlayAndPause's gold reaches this test only through the '-gold' file beside the folder.
        OwnProcess.Run(typeof(AppTests), nameof(PlayAndPause), folder);

        EnterWorld(folder);
        // Both sides are double.ToString(), so the loaded gold must match the paused value to the
        // last digit.
        Assert.Equal(File.ReadAllText(folder + "-gold"), UserProperty.Gold.Value.ToString());
        Assert.True(UserProperty.CurrentStage.Value > 1);
    }

    public static void PlayAndPause(string folder)
    {
        EnterWorld(folder);
        Engine.RunSeconds(40);
        Engine.Pause(true);
        Engine.RunFrame();
        // Read after the pause frame, so the file holds the gold as the pause saved it.
        Assert.True(UserProperty.Gold.Value > 100);
        File.WriteAllText(folder + "-gold", UserProperty.Gold.Value.ToString());
        Engine.Quit();
    }

    // Each SaveLoad_Ver_* component's own keys go through the save and come back.
    [Fact]
    public void EveryVersionComponentsKeysRoundTrip()
    {
        if (OwnProcess.Started()) return;
        GameStart.App();
        Engine.RunSeconds(3);
        // Each value set here differs from its reset below (777 and 0, 4 and 0, 1 and -1, 12.5 and
        // -1), so a key the save drops fails its assert.
        UserProperty.Meat.Value = 777;
        UserProperty.IsStartCook = true;
        UserProperty.BuyGoodsCountMeatEgg = 4;
        UserProperty.ActiveCreatorUpgrade = true;
        UserProperty.ClearAllStage = 1;
        UserProperty.PurchasedGrowthPackages.Add("growup10000");
        UserProperty.IsClearedTutorialCreatorSelector = true;
        UserProperty.Event_EggMeat_181214 = true;
        UserProperty.TimeAttackElapsedTime = 12.5f;
        UserProperty.BossRewardPayRecord[200] = true;
        UserProperty.SaveData(false);

        UserProperty.Meat.Value = 0;
        UserProperty.IsStartCook = false;
        UserProperty.BuyGoodsCountMeatEgg = 0;
        UserProperty.ActiveCreatorUpgrade = false;
        UserProperty.ClearAllStage = -1;
        UserProperty.PurchasedGrowthPackages.Clear();
        UserProperty.IsClearedTutorialCreatorSelector = false;
        UserProperty.Event_EggMeat_181214 = false;
        UserProperty.TimeAttackElapsedTime = -1f;
        UserProperty.BossRewardPayRecord.Clear();
        UserProperty.LoadUserProperty();

        Assert.Equal(777, UserProperty.Meat.Value);
        Assert.True(UserProperty.IsStartCook);
        Assert.Equal(4, UserProperty.BuyGoodsCountMeatEgg);
        Assert.True(UserProperty.ActiveCreatorUpgrade);
        Assert.Equal(1, UserProperty.ClearAllStage);
        Assert.Contains("growup10000", UserProperty.PurchasedGrowthPackages);
        Assert.True(UserProperty.IsClearedTutorialCreatorSelector);
        Assert.True(UserProperty.Event_EggMeat_181214);
        // 12.5 is exactly representable as a float, so exact equality holds.
        Assert.Equal(12.5f, UserProperty.TimeAttackElapsedTime);
        Assert.True(UserProperty.BossRewardPayRecord[200]);
        // A save from the current build must load without the update notice that older saves get.
        Assert.False(GameStart.Shows("have been updated"));
    }

    // A save written by build 1011 gets the 1012 update's meat with its popup once; the save then carries 1048.
    [Fact]
    public void AnOlderSaveGetsTheUpdateRewardOnce()
    {
        if (OwnProcess.Started()) return;
        string folder = Path.Combine(Path.GetTempPath(), "wbw-tests", Guid.NewGuid().ToString("N"));
        OwnProcess.Run(typeof(AppTests), nameof(MakeOlderSave), folder);

        // No resource root is passed, unlike in MakeOlderSave, so this run reads the shipped
        // BuildInfo.txt with 1048.
        GameStart.App(folder);
        Engine.RunSeconds(3);
        Assert.True(GameStart.Shows("Added missing <color=#FABCBCFF>Meat</color>"));
        // 5 is the meat MakeOlderSave saved and 1500 the update's reward, added while the popup is
        // still up.
        Assert.Equal(5 + 1500, UserProperty.Meat.Value);
        Assert.Null(Engine.Find("Scene_Title/StartButton"));
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/RButton"));
        Engine.RunSeconds(6);
        Assert.NotNull(Engine.Find("Scene_Title/StartButton"));
        Engine.Quit();

        // A second start on the same folder must find the meat still 1505, so the reward is paid
        // once.
        OwnProcess.Run(typeof(AppTests), nameof(StartWithoutUpdateReward), folder);
    }

    // In a language that the update notices lack, the notice comes in English and the start goes on after it.
    [Fact]
    public void AnOlderSaveInALanguageWithoutTheNoticeStillStarts()
    {
        if (OwnProcess.Started()) return;
        string folder = Path.Combine(Path.GetTempPath(), "wbw-tests", Guid.NewGuid().ToString("N"));
        OwnProcess.Run(typeof(AppTests), nameof(MakeOlderSave), folder);
        // Written before GameStart.App, so the run starts in DE.
        File.WriteAllText(Path.Combine(folder, "Language.data"), eLang.DE.ToString());

        GameStart.App(folder);
        Engine.RunSeconds(3);
        Assert.True(GameStart.Shows("Added missing <color=#FABCBCFF>Meat</color>"));
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/RButton"));
        Engine.RunSeconds(6);
        Assert.NotNull(Engine.Find("Scene_Title/StartButton"));
    }

    public static void StartWithoutUpdateReward(string folder)
    {
        GameStart.App(folder);
        Engine.RunSeconds(3);
        Assert.False(GameStart.Shows("have been updated"));
        Assert.Equal(5 + 1500, UserProperty.Meat.Value);
        Assert.Equal("1048", UserProperty.LoadedSaveVersion);
    }

    // Texts come from the Localize table in the current language; UIStringController texts, values included, follow it.
    [Fact]
    public void TextsFollowTheLanguage()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(GameStart.PastTutorial());
        // Before the switch the amount shows without the '[KR] ' prefix that KR texts carry.
        Assert.True(GameStart.Shows("1,100 Candy"));
        Assert.False(GameStart.Shows("[KR] 1,100 Candy"));

        // No frame runs after ChangeLanguage, so texts already on screen must change within the
        // call.
        App.Instance.ChangeLanguage(eLang.KR);
        Assert.True(GameStart.Shows("[KR] 1,100 Candy"));
        Assert.True(GameStart.Shows("[KR] Growth package I"));
        Assert.Equal("[KR] OK", App.Instance.Lang.Word(10));

        App.Instance.ChangeLanguage(eLang.EN);
        // '[KR] ' with its space matches any KR text left on screen.
        Assert.False(GameStart.Shows("[KR] "));
    }

    [Fact]
    public void NumbersAndTimesAreFormattedAsTheCodeSays()
    {
        if (OwnProcess.Started()) return;
        GameStart.App();
        Engine.RunSeconds(3);
        App.Localize lang = App.Instance.Lang;
        // 9999.9 gives 9,999, so the fraction is cut, not rounded up; 12345 gives 12.3K and 123456
        // gives 123K, three significant digits each.
        Assert.Equal("9,999", lang.Unit(9999.9));
        Assert.Equal("12.3K", lang.Unit(12345));
        Assert.Equal("123K", lang.Unit(123456));
        // 1.5e10 is 15 × 1e9, written 15B; 2.5e20 is 250 × 1e18, written 250Qi.
        Assert.Equal("15B", lang.Unit(1.5e10));
        Assert.Equal("250Qi", lang.Unit(2.5e20));
        // With false every digit stays and rounds (1,234,568); the default rounds in thousands
        // (1,235K); 12345678901 is shortened to 12.3B even with false.
        Assert.Equal("1,234,568", lang.Gold(1234567.6, false));
        Assert.Equal("1,235K", lang.Gold(1234567.6));
        Assert.Equal("12.3B", lang.Gold(12345678901, false));

        // Days round to the nearest: 2d 21h gives 3d, 2d 1h gives 2d, 21h gives 1d; 5h 30m falls
        // to hours, cut down to 5h.
        Assert.Equal("3d", lang.TimeMinToDD(2 * 1440 + 21 * 60));
        Assert.Equal("2d", lang.TimeMinToDD(2 * 1440 + 60));
        Assert.Equal("1d", lang.TimeMinToDD(21 * 60));
        Assert.Equal("5h", lang.TimeMinToDD(5 * 60 + 30));
        Assert.Equal("45m", lang.TimeMinToDD(45));
        // 150 minutes are cut down to 2h; TimeMinToHHMM drops a zero part (120 gives 2h, 5 gives
        // 5m).
        Assert.Equal("2h", lang.TimeMinToHH(150));
        Assert.Equal("2h 5m", lang.TimeMinToHHMM(125));
        Assert.Equal("2h", lang.TimeMinToHHMM(120));
        Assert.Equal("5m", lang.TimeMinToHHMM(5));
        // 3725 s is 1 h 2 min 5 s; 65.9 s gives 01:05, so under an hour the hours are dropped and
        // the fraction cut.
        Assert.Equal("01:02:05", lang.TimeSecToHHMMSS(3725));
        Assert.Equal("01:05", lang.TimeSecToHHMMSS(65.9));
    }

    // Pausing in the world saves and stops the game; resuming goes on, with no offline reward for a short pause.
    [Fact]
    public void PauseSavesAndStopsTheGameAndResumeGoesOn()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(GameStart.PastTutorial());
        Engine.RunSeconds(40);
        double gold = UserProperty.Gold.Value;
        string saved = PlayerPrefs.GetString(UserProperty.SAVE_KEY);
        Engine.Pause(true);
        Engine.RunFrame();
        Assert.True(App.Instance.IsPaused);
        Assert.NotEqual(saved, PlayerPrefs.GetString(UserProperty.SAVE_KEY));
        Assert.True(App.Instance.LeaveTime.TotalSeconds < 1);
        Engine.RunSeconds(30);
        Assert.Equal(gold, UserProperty.Gold.Value);

        Engine.Pause(false);
        Engine.RunFrame();
        Assert.False(App.Instance.IsPaused);
        Assert.Equal(1f, Time.timeScale);
        Engine.RunSeconds(30);
        Assert.True(UserProperty.Gold.Value > gold);
        // 30 seconds away is too short for the offline reward, which AnHourAwayBringsOfflineGold
        // gets after 65 minutes.
        Assert.False(GameStart.Shows("Offline reward"));
    }

    /// <summary>
    /// PressKey makes Escape down on the next frame and up on the one after, so two frames cover
    /// press and release.
    /// </summary>
    static void Back()
    {
        InputState.PressKey(KeyCode.Escape);
        Engine.RunFrames(2);
    }

    // The back key on the home tab saves and asks; Quit ends the app.
    [Fact]
    public void TheBackKeyOnTheHomeTabSavesAndAsksAndQuitEndsTheApp()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(GameStart.PastTutorial());
        // The question alone, before any answer, must already have replaced this save.
        string saved = PlayerPrefs.GetString(UserProperty.SAVE_KEY);
        Back();
        Assert.True(GameStart.Shows("Quit the game?"));
        Assert.NotEqual(saved, PlayerPrefs.GetString(UserProperty.SAVE_KEY));
        // No frame runs after the tap, so the quit answer acts within the tap.
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/LButton"));
        Assert.True(Engine.QuitRequested);
    }

    // The back key closes the open window or question first, and on another tab goes home; the title asks at once.
    [Fact]
    public void TheBackKeyClosesWhatIsOpenFirstThenGoesHome()
    {
        if (OwnProcess.Started()) return;
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        Back();
        Assert.True(GameStart.Shows("Quit the game?"));
        Back();
        Assert.False(GameStart.Shows("Quit the game?"));
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);

        Pointer.Tap(Engine.Find("SubScene_Lobby/Option"));
        Assert.NotNull(Engine.Find("SubScene_Lobby/OptionWindow"));
        Back();
        Assert.Null(Engine.Find("SubScene_Lobby/OptionWindow"));
        Pointer.Tap(Engine.Find("SubScene_Lobby/MainMenu/LevelUp"));
        Back();
        Assert.True(GameHost.Bind.Lobby.MainMenu.IsSelectedTabIndex(0));
        Assert.False(GameStart.Shows("Quit the game?"));
        Assert.False(Engine.QuitRequested);
    }

    // A run started an hour after the last save shows the offline-gold popup and adds the gold (5% of 50 a minute,
    // less the first 5 minutes).
    [Fact]
    public void AnHourAwayBringsOfflineGold()
    {
        if (OwnProcess.Started()) return;
        string folder = GameStart.PastTutorial();
        OwnProcess.Run(typeof(AppTests), nameof(MakeSaveAnHourAgo), folder);

        EnterWorld(folder);
        Assert.True(GameStart.Shows("Offline reward"));
        // 150 is 5% of 50 a minute over the 60 minutes left after the first 5: 0.05 × 50 × 60.
        Assert.Equal("150", Engine.Find("App/UI/PopupWindow/GoldAmount").GetComponent<UnityEngine.UI.Text>().text);
        // >= allows gold earned during EnterWorld's 15 seconds on top of 100 + 150.
        Assert.True(UserProperty.Gold.Value >= 100 + 150);
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/RButton"));
        Assert.False(GameStart.Shows("Offline reward"));
    }

    // In the tutorial a pause does not save, and coming back gives no offline gold.
    [Fact]
    public void TheTutorialNeitherSavesAtPauseNorGivesOfflineGold()
    {
        if (OwnProcess.Started()) return;
        // A fresh folder, not PastTutorial's, so the save is still in the tutorial, as the
        // IsOnTutorial assert confirms.
        string folder = Path.Combine(Path.GetTempPath(), "wbw-tests", Guid.NewGuid().ToString("N"));
        OwnProcess.Run(typeof(AppTests), nameof(MakeSaveAnHourAgo), folder);

        GameStart.App(folder);
        Engine.RunSeconds(3);
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/RButton"));
        Engine.RunSeconds(7);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
        Assert.True(UserProperty.IsOnTutorial);
        Engine.Pause(true);
        Engine.RunFrame();
        Engine.Pause(false);
        Engine.RunSeconds(2);
        // Over 60 minutes of LeaveTime shows the absence was counted, so the missing popup is due
        // to the tutorial.
        Assert.True(App.Instance.LeaveTime.TotalMinutes > 60);
        Assert.False(GameStart.Shows("Offline reward"));
    }

    // A player saved by an older build (BuildInfo.txt's BundleVersion 1011) in the data folder given.
    public static void MakeOlderSave(string dataFolder)
    {
        // The shipped Resources are copied to '-res' beside the folder, so BuildInfo.txt changes
        // without touching the shipped files.
        string root = dataFolder + "-res";
        string shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(root, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy, true);
        }
        string info = Path.Combine(root, "BuildInfo.txt");
        // 1048 and 1.0.48 become 1011 and 1.0.11, so this run reports itself as build 1011 when it
        // saves.
        File.WriteAllText(info, File.ReadAllText(info).Replace("1048", "1011").Replace("1.0.48", "1.0.11"));
        GameStart.App(dataFolder, root);
        Engine.RunSeconds(3);
        UserProperty.Event_EggMeat_181214 = true;
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    // The player in the data folder given, saved as if the last save was 65 minutes ago.
    public static void MakeSaveAnHourAgo(string dataFolder)
    {
        GameStart.App(dataFolder);
        Engine.RunSeconds(3);
        UserProperty.LastSavedTime = App.Instance.CurrentTime.AddMinutes(-65);
        UserProperty.SaveData(false);
        Engine.Quit();
    }
}
