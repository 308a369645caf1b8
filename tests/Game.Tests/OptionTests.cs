/*
 * Drives the game as a player past the tutorial through the lobby's option window, cloud upload
 * and download, the rate popup, help windows and game-service buttons. It checks the results in
 * UserProperty, PlayerPrefs, the save files and the cloud store file. Where a result only shows at
 * a later start, a static step on the same data folder runs in a child process through
 * OwnProcess.Run. The test then starts the game again in its own process to read back what
 * persisted. EnterLobby, OpenOption and TapPopup wrap taps with fixed engine run times, and Upload
 * and Download open the cloud popups directly and confirm through them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Options, cloud save and load, the rate popup, help windows and the game-service buttons, as a player past the tutorial.
public class OptionTests
{
    /// <summary>
    /// Key in the cloud store file whose string value is itself a JSON object holding the uploaded
    /// save and its meta fields; Cloud looks it up.
    /// </summary>
    const string CloudKey = "com.fenvolia.cle.worldbeastwar";

    /// <summary>
    /// Looked up through GameHost on every access, so it follows whichever lobby the current game
    /// run has bound.
    /// </summary>
    static SubScene_Lobby Lobby { get { return GameHost.Bind.Lobby; } }

    /// <summary>
    /// Starts the app on the data folder and lets the title run 3 seconds. beforeStart runs at the
    /// title, so its UserProperty changes are in place before Start is tapped and the lobby gets 15
    /// seconds to come up.
    /// </summary>
    static void EnterLobby(string folder, Action beforeStart = null)
    {
        GameStart.App(folder);
        Engine.RunSeconds(3);
        if (beforeStart != null)
        {
            beforeStart();
        }
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
    }

    /// <summary>
    /// Waits a second after the tap so Lobby.OptionWindow is shown before callers read its
    /// controls.
    /// </summary>
    static void OpenOption()
    {
        Pointer.Tap(Lobby.Option.gameObject);
        Engine.RunSeconds(1);
    }

    /// <summary>
    /// Taps a named button of the shared popup under App/UI/PopupWindow, then runs the engine for
    /// wait seconds; callers pass longer waits where the tap starts cloud work (3 for upload, 4 for
    /// download).
    /// </summary>
    static void TapPopup(string button, float wait = 1f)
    {
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/" + button));
        Engine.RunSeconds(wait);
    }

    /// <summary>
    /// The outer JSON maps keys to strings, and the entry at CloudKey is a JSON string decoded a
    /// second time, giving fields such as Gold, Egg, SaveData and DateTime. A missing file or key
    /// throws, so call this only after an upload.
    /// </summary>
    static Dictionary<string, object> Cloud()
    {
        string store = File.ReadAllText(Path.Combine(Application.persistentDataPath, "CloudStorage.json"));
        var values = (Dictionary<string, object>)MiniJSON.Json.Deserialize(store);
        return (Dictionary<string, object>)MiniJSON.Json.Deserialize((string)values[CloudKey]);
    }

    // The option window's two cloud confirmations lead to the upload; its buttons stay disabled while the first
    // commit's GameService is not connected, so this starts where they lead.
    static void Upload()
    {
        // The second confirmation gets 3 seconds so the upload finishes before callers read Cloud
        // or look for the completion popup.
        new UIOptionCloudPopup().ShowPopupFirstCloudUpload();
        TapPopup("RButton");
        TapPopup("RButton", 3f);
    }

    static void Download()
    {
        // Three confirmations, the last with 4 seconds for the fetch. What follows depends on the
        // store: CloudCheckWindow when a copy exists, or the could-not-read popup when none does,
        // as the tests below show.
        new UIOptionCloudPopup().ShowPopupFirstCloudDownload();
        TapPopup("RButton");
        TapPopup("RButton");
        TapPopup("RButton", 4f);
    }

    [Fact]
    public void OptionChangesAreWrittenOnCloseAndReadBackAtTheNextStart()
    {
        // In the parent process this reruns the test in a child and returns; in the child, Started
        // returns false and the body runs.
        if (OwnProcess.Started()) return;
        string folder = GameStart.PastTutorial();
        // The child edits the options and quits, so the EnterLobby below is a fresh start reading
        // what the child wrote.
        OwnProcess.Run(typeof(OptionTests), nameof(ChangeOptions), folder);

        EnterLobby(folder);
        Assert.Equal(eLang.JP, PhoneInfo.Language);
        Assert.Equal(5, UserProperty.BGM);
        Assert.Equal(0, UserProperty.Frame);
        // The stored frame setting 0 shows up as a target frame rate of 30.
        Assert.Equal(30, Application.targetFrameRate);
        Assert.True(UserProperty.PreventSleep);
        Assert.False(UserProperty.PushNotice);
        OpenOption();
        Assert.Equal("日本語", Lobby.OptionWindow.LangText.text);
        Assert.Equal(5f, Lobby.OptionWindow.BGM.value);
        Assert.True(GameStart.Shows("[JP] 30 FPS"));
    }

    /// <summary>
    /// Child step. Each tap moves one option by one notch, and the slider tap lands at its middle,
    /// so BGM goes from 10 to 5. Closing writes the Language file and the first five Config lines:
    /// BGM 5, the untouched 10, frame 0, sleep True, push False.
    /// </summary>
    public static void ChangeOptions(string folder)
    {
        EnterLobby(folder);
        OpenOption();
        UIOptionWindow window = Lobby.OptionWindow;
        Assert.Equal(10f, window.BGM.value);
        Pointer.Tap(window.BGM.gameObject); // pressed at its middle
        // One step right from the starting language lands on JP, as the restart asserts.
        Pointer.Tap(window.ChangeLangRight.gameObject);
        Pointer.Tap(window.FrameLeft.gameObject);
        Pointer.Tap(window.PreventSleepRight.gameObject);
        Pointer.Tap(window.PushNoticeLeft.gameObject);
        Assert.True(GameStart.Shows("[JP] 30 FPS"));
        Assert.True(GameStart.Shows("[JP] On"));
        // Closing is what writes the files; the reads below come straight after this tap.
        Pointer.Tap(window.Close.gameObject);
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal("JP", File.ReadAllText(PhoneInfo.GetSavePath("Language")));
        Assert.Equal(new[] { "5", "10", "0", "True", "False" }, File.ReadAllLines(PhoneInfo.GetSavePath("Config")).Take(5));
        // Ends the child's game run so the parent can start again on the same folder.
        Engine.Quit();
    }

    [Fact]
    public void LanguageCyclesRoundAtBothEnds()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());
        // Two steps left go KR then PT, and one step right from PT returns to KR. Each Shows check
        // looks for the language tag that prefixes visible UI text.
        OpenOption();
        UIOptionWindow window = Lobby.OptionWindow;
        Pointer.Tap(window.ChangeLangLeft.gameObject);
        Assert.Equal(eLang.KR, PhoneInfo.Language);
        Pointer.Tap(window.ChangeLangLeft.gameObject);
        Assert.Equal(eLang.PT, PhoneInfo.Language);
        Assert.Equal("Português", window.LangText.text);
        Assert.True(GameStart.Shows("[PT] "));
        Pointer.Tap(window.ChangeLangRight.gameObject);
        Assert.Equal(eLang.KR, PhoneInfo.Language);
        Assert.True(GameStart.Shows("[KR] "));
    }

    [Fact]
    public void UploadStoresTheSaveWithItsMeta()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());
        OpenOption();
        // The upload button is disabled, so the window is closed and Upload goes straight to the
        // popups.
        Assert.False(Lobby.OptionWindow.CloudUpload.enabled);
        Pointer.Tap(Lobby.OptionWindow.Close.gameObject);
        UserProperty.Gold.Value = 4321;

        // Every meta field is stored as a string: Gold as "4321", Egg holding the Candy value,
        // Level the account level, and Stage the current stage. DateTime is a parsable time within
        // five minutes, and SaveData is the exact PlayerPrefs save string.
        Upload();
        Dictionary<string, object> cloud = Cloud();
        Assert.Equal("4321", cloud["Gold"]);
        Assert.Equal(UserProperty.Candy.Value.ToString(), cloud["Egg"]);
        Assert.Equal(UserProperty.Meat.Value.ToString(), cloud["Meat"]);
        Assert.Equal(UserProperty.AccountLevel.Value.ToString(), cloud["Level"]);
        Assert.Equal(UserProperty.CurrentStage.Value.ToString(), cloud["Stage"]);
        Assert.True(DateTime.Now - DateTime.Parse((string)cloud["DateTime"]) < TimeSpan.FromMinutes(5));
        Assert.Equal(PlayerPrefs.GetString(UserProperty.SAVE_KEY), cloud["SaveData"]);
        Assert.True(GameStart.Shows("Upload complete"));
        TapPopup("LButton");
        // Time scale must be back at 1 once the completion popup is dismissed.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TakingTheServerCopyReplacesTheLocalSaveKeepsABackupAndQuits()
    {
        if (OwnProcess.Started()) return;
        string folder = GameStart.PastTutorial();
        // The child uploads gold 4321, saves locally with gold 7 and takes the server copy. This
        // restart must load 4321, and the backup must differ from the current save.
        OwnProcess.Run(typeof(OptionTests), nameof(TakeServerCopy), folder);

        EnterLobby(folder);
        Assert.Equal(4321, UserProperty.Gold.Value);
        Assert.NotEqual(PlayerPrefs.GetString(UserProperty.SAVE_KEY), PlayerPrefs.GetString(UserProperty.BACKUP_KEY));
    }

    public static void TakeServerCopy(string folder)
    {
        EnterLobby(folder);
        UserProperty.Gold.Value = 4321;
        Upload();
        // Closes the upload's completion popup before gold is changed.
        TapPopup("LButton");
        UserProperty.Gold.Value = 7;
        // Saving with gold 7 makes the local copy differ from the uploaded 4321, so the check
        // window shows two different sides.
        UserProperty.SaveData(true);
        string local = PlayerPrefs.GetString(UserProperty.SAVE_KEY);

        Download();
        UIWindowForCloud window = Lobby.CloudCheckWindow;
        Assert.True(window.gameObject.activeInHierarchy);
        Assert.Equal(UserProperty.CurrentStage.Value.ToString(), window.ServerStage.text);
        // Gold labels are compared as exact strings built by the language's Gold formatter.
        Assert.Equal(App.Instance.Lang.Gold(4321, true), window.ServerGold.text);
        Assert.Equal(App.Instance.Lang.Gold(7, true), window.LocalGold.text);
        Pointer.Tap(window.SelectServer.gameObject);
        // After choosing the server copy, BACKUP_KEY holds the save taken before Download and
        // SAVE_KEY holds the cloud's SaveData.
        Assert.Equal(local, PlayerPrefs.GetString(UserProperty.BACKUP_KEY));
        Assert.Equal(Cloud()["SaveData"], PlayerPrefs.GetString(UserProperty.SAVE_KEY));
        Assert.True(GameStart.Shows("The game closes now."));
        // The tap on the close notice leads to a quit request, which is checked instead of the
        // test quitting itself.
        TapPopup("LButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void HavingNoCloudCopyOrKeepingTheLocalOneLeavesTheSaveAndResumes()
    {
        if (OwnProcess.Started()) return;
        string folder = GameStart.PastTutorial();
        // The child downloads from an empty store, then uploads, so the Download here finds a copy
        // to compare against.
        OwnProcess.Run(typeof(OptionTests), nameof(DownloadNothingThenUpload), folder);

        EnterLobby(folder);
        UserProperty.Gold.Value = 7;
        UserProperty.SaveData(true);
        string local = PlayerPrefs.GetString(UserProperty.SAVE_KEY);
        Download();
        Assert.True(Lobby.CloudCheckWindow.gameObject.activeInHierarchy);
        // Keeping the local copy must close the window, resume time, leave SAVE_KEY as it was and
        // write no backup.
        Pointer.Tap(Lobby.CloudCheckWindow.SelectLocal.gameObject);
        Assert.False(Lobby.CloudCheckWindow.gameObject.activeInHierarchy);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(local, PlayerPrefs.GetString(UserProperty.SAVE_KEY));
        // The empty default tells an absent backup apart from a stored one.
        Assert.Equal("", PlayerPrefs.GetString(UserProperty.BACKUP_KEY, ""));
        // A later save still changes SAVE_KEY, so keeping the local copy leaves saving working.
        UserProperty.Gold.Value = 8;
        UserProperty.SaveData(true);
        Assert.NotEqual(local, PlayerPrefs.GetString(UserProperty.SAVE_KEY));
    }

    public static void DownloadNothingThenUpload(string folder)
    {
        EnterLobby(folder);
        // With no cloud copy yet, the extra 6 seconds let the failed read bring up its popup.
        Download();
        Engine.RunSeconds(6);
        Assert.True(GameStart.Shows("The saved data could not be read."));
        TapPopup("LButton");
        Assert.Equal(1f, Time.timeScale);
        // Uploads afterwards so the parent's Download finds a copy.
        Upload();
        Engine.Quit();
    }

    // The rate popup follows only the new-beast windows of 1000090/110/130.
    [Fact]
    public void NoRatePopupFollowsTheNewBeastWindowOfOtherBeasts()
    {
        if (OwnProcess.Started()) return;
        // Added to BeastInLobby at the title so the lobby spawns them; each takes the next serial
        // and full stamina from the game DB.
        EnterLobby(GameStart.PastTutorial(), () =>
        {
            for (int i = 0; i < 2; i++)
            {
                UserProperty.BeastInLobby.Add(new BeastData(1000020, ++UserProperty.SerialBeast, false, GameHost.GameDB.GetBeastMaxStamina(1000020)));
            }
        });
        BeastSpirit[] two = GameHost.LobbyRuler.Babies.Where(b => b.ID == 1000020).ToArray();
        Pointer.Drag(two[0].gameObject, two[1].gameObject);
        Engine.RunSeconds(3);
        // Dividing by 10 and multiplying back drops the last digit, so any highest known ID from
        // 1000030 to 1000039 passes; none of these is one of the beasts that brings the rate
        // popup.
        Assert.Equal(1000030, UserProperty.BeastKnownMaxID / 10 * 10);
        Assert.True(Lobby.NewBeast.gameObject.activeInHierarchy);
        Pointer.Tap(Lobby.NewBeast.Okay.gameObject);
        Engine.RunSeconds(1);
        Assert.False(GameStart.Shows("Enjoying the game?"));
        Assert.False(UserProperty.DidRating);
    }

    // Two beasts of a grade, known up to it, at a stage that unions it, are dropped on each other: the next grade's window.
    static void UnionTo(int next)
    {
        // next - 10 is the grade below, as 1000080 for 1000090; it is marked discovered before the
        // union.
        int id = next - 10;
        bool isNew;
        UserProperty.SetBeastDiscovery(id, out isNew);
        // Math.Max keeps a higher cleared stage from an earlier UnionTo call instead of lowering
        // it.
        UserProperty.MaxClearStage.Value = Math.Max(UserProperty.MaxClearStage.Value, GameHost.GameDB.BeastDic[id].UnionableStage);
        UserProperty.Meat.Value = 100000;
        for (int i = 0; i < 2; i++)
        {
            // Spawned straight into the running lobby at the origin, so no restart is needed,
            // unlike adding to BeastInLobby at the title.
            GameHost.LobbyRuler.AddNewBeastSpirit(id, Vector2.zero);
        }
        BeastSpirit[] two = GameHost.LobbyRuler.Babies.Where(b => b.ID == id).ToArray();
        Pointer.Drag(two[0].gameObject, two[1].gameObject);
        Engine.RunSeconds(3);
        // Exact equality: the union must raise the highest known ID to next itself.
        Assert.Equal(next, UserProperty.BeastKnownMaxID);
        Assert.True(Lobby.NewBeast.gameObject.activeInHierarchy);
        // OK on the new-beast window is where the rate popup may follow, so callers check for it
        // right after this returns.
        Pointer.Tap(Lobby.NewBeast.Okay.gameObject);
        Engine.RunSeconds(1);
    }

    // A player past the tutorial with two beasts of 1000080 in the lobby, at a stage that unions them (host runs use it).
    public static void MakeBeforeBeastNinety(string folder)
    {
        // Builds the past-tutorial data first, then starts the app on it so the loaded player can
        // be edited and saved back.
        GameStart.MakePastTutorial(folder);
        GameStart.App(folder);
        Engine.RunSeconds(3);
        bool isNew;
        UserProperty.SetBeastDiscovery(1000080, out isNew);
        UserProperty.MaxClearStage.Value = GameHost.GameDB.BeastDic[1000080].UnionableStage;
        UserProperty.CurrentStage.Value = UserProperty.MaxClearStage.Value + 1;
        for (int i = 0; i < 2; i++)
        {
            UserProperty.BeastInLobby.Add(new BeastData(1000080, ++UserProperty.SerialBeast, false, GameHost.GameDB.GetBeastMaxStamina(1000080)));
        }
        // SetEnableSave comes before SaveData(true), the same pair used by the other setup steps.
        UserProperty.SetEnableSave();
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    [Fact]
    public void TheRatePopupFollowsTheNewBeastWindowOfBeastNinetyAndKeepsTheAnswer()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());
        UnionTo(1000090);
        // MButton answers the popup: DidRating turns true and is written as True on the sixth
        // Config line (index 5), after the five option lines.
        Assert.True(GameStart.Shows("Enjoying the game?"));
        TapPopup("MButton");
        Assert.False(GameStart.Shows("Enjoying the game?"));
        Assert.True(UserProperty.DidRating);
        Assert.Equal("True", File.ReadAllLines(PhoneInfo.GetSavePath("Config"))[5]);
    }

    // "Later" keeps DidRating unset, so the next named beast asks again; once answered, none asks any more.
    [Fact]
    public void LaterAsksAgainAtTheNextNamedBeastAndAnAnswerEndsTheAsking()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());
        UnionTo(1000090);
        // LButton leaves DidRating false, so 1000100 asks nothing but 1000110 asks again.
        TapPopup("LButton");
        Assert.False(GameStart.Shows("Enjoying the game?"));
        Assert.False(UserProperty.DidRating);
        UnionTo(1000100);
        Assert.False(GameStart.Shows("Enjoying the game?"));
        UnionTo(1000110);
        Assert.True(GameStart.Shows("Enjoying the game?"));
        // The log count is taken before the tap so only lines the tap adds are searched for the
        // store OpenURL call.
        int logged = GameStart.Log.Count;
        TapPopup("RButton");
        Assert.True(UserProperty.DidRating);
        Assert.Contains("OpenURL market://details?id=com.example.worldbeastwar", GameStart.Log.Skip(logged));
        // Once answered, even 1000130, one of the named beasts, brings no popup.
        UnionTo(1000120);
        UnionTo(1000130);
        Assert.False(GameStart.Shows("Enjoying the game?"));
    }

    [Fact]
    public void HelpButtonsOpenTheirWindowsWithTheirTexts()
    {
        if (OwnProcess.Started()) return;
        bool isNew;
        // Beast 1000011 is discovered at the title, before the lobby builds its quest items.
        EnterLobby(GameStart.PastTutorial(), () => UserProperty.SetBeastDiscovery(1000011, out isNew));
        Pointer.Tap(Engine.Find("SubScene_Lobby/QuestItem(Clone)/HelpButton"));
        Engine.RunSeconds(1);
        Assert.True(Lobby.HelpWindow.gameObject.activeInHierarchy);
        // The quest help's subject must be word 50300010 of the language table.
        Assert.Equal(App.Instance.Lang.Word(50300010), Lobby.HelpWindow.Subject.GetComponent<UnityEngine.UI.Text>().text);
        Pointer.Tap(Lobby.HelpWindow.Okay.gameObject);
        Assert.False(Lobby.HelpWindow.gameObject.activeInHierarchy);

        Pointer.Tap(Engine.Find("SubScene_Lobby/MutantMachine/UIParent/Help"));
        // The mutant machine's help uses the shared popup, while the equip help below uses a
        // window under the equip page with its own Okay.
        Assert.True(GameStart.Shows("Drop a normal beast in the machine"));
        TapPopup("RButton");
        Assert.False(GameStart.Shows("Drop a normal beast in the machine"));

        Pointer.Tap(Engine.Find("SubScene_Lobby/MainMenu/Equip"));
        Pointer.Tap(Engine.Find("SubScene_Lobby/EquipPage/EquipHelp"));
        Engine.RunSeconds(1);
        Assert.True(GameStart.Shows("Put two items in the cooker"));
        Pointer.Tap(Engine.Find("SubScene_Lobby/EquipPage/EquipHelp/HelpWindow/Okay"));
        Assert.False(GameStart.Shows("Put two items in the cooker"));
    }

    [Fact]
    public void GameServiceButtonsPlayTheirAnimationThenReachTheServiceWhichOpensNothing()
    {
        if (OwnProcess.Started()) return;
        EnterLobby(GameStart.PastTutorial());
        // Both buttons' animation events end in these named handlers.
        Assert.Equal("ShowLearderboardUI", Lobby.GSLeaderBoardEvent.OnFinish.Method.Name);
        Assert.Equal("ShowAchievementUI", Lobby.GSAchievementEvent.OnFinish.Method.Name);
        int logged = GameStart.Log.Count;
        Pointer.Tap(Lobby.GSLeaderBoard.gameObject);
        Pointer.Tap(Lobby.GSAchievement.gameObject);
        Engine.RunSeconds(1);
        // After a second each button's clip sits at 0.5 seconds. With the service not connected,
        // the handlers log no exception and open no popup.
        Assert.Equal(0.5f, Lobby.GSLeaderBoardEvent.Anim[Lobby.GSLeaderBoardEvent.Anim.clip.name].time);
        Assert.Equal(0.5f, Lobby.GSAchievementEvent.Anim[Lobby.GSAchievementEvent.Anim.clip.name].time);
        Assert.DoesNotContain(GameStart.Log.Skip(logged), line => line.Contains("Exception"));
        Assert.False(App.Instance.GameService.IsConnect);
        Assert.Null(Engine.Find("App/UI/PopupWindow"));
    }
}
