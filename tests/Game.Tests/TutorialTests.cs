/*
 * Plays the tutorial through TutorialPlayer, whose PlayUntil reads the saved episode number, does
 * that episode's action and then waits until the number moves on or the Faker button is enabled
 * again. WaitFor is the only thing that advances the game: it checks its condition, runs one frame
 * and fails once simulated time passes its limit. The resume test first runs
 * StopAtLevelUpAfterAStageSave through OwnProcess.Run with a fresh folder, then starts this
 * process's game from the data left in that folder.
 */
using System;
using System.IO;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The tutorial (UITutorial's scenario book, eTutorial episodes) as a new player plays it: guides, taps, drags, progress.
public class TutorialTests
{
    [Fact]
    public void ANewPlayerPlaysEveryEpisodeToTheEnd()
    {
        if (OwnProcess.Started()) return;
        GameStart.App();
        TutorialPlayer.ToWorld();
        Assert.Equal((int)eTutorial.Intro, UserProperty.Tutorial);
        Assert.NotNull(Engine.Find("SubScene_Lobby/Tutorial/IntroAni"));

        // PlayUntil returns as ReturnToLobby starts, so the slot and level checks see what the
        // earlier episodes left.
        TutorialPlayer.PlayUntil(eTutorial.ReturnToLobby);
        Assert.Equal(1000020, UserProperty.BeastSlots[0].ID);
        Assert.True(UserProperty.BeastLevel[1000020].Value > 1);

        TutorialPlayer.TapWhenEnabled(TutorialPlayer.Faker);
        TutorialPlayer.WaitFor(() => Engine.Find("SubScene_Lobby/Tutorial/LockDescriptWindow/Okay") != null);
        Pointer.Tap(Engine.Find("SubScene_Lobby/Tutorial/LockDescriptWindow/Okay"));
        TutorialPlayer.WaitFor(() => GameStart.Shows("Tutorial reward"));
        Assert.Equal(100d, UserProperty.Gold.Value);
        Assert.Equal(2000, UserProperty.Meat.Value);

        TutorialPlayer.WaitFor(() => Engine.Find("App/UI/PopupWindow/RButton") != null);
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/RButton"));
        // Meat reads 2000 at the reward popup and 12000 only after progress reaches 2000 and two
        // more frames have run.
        TutorialPlayer.WaitFor(() => UserProperty.Tutorial == 2000);
        Engine.RunFrames(2);
        Assert.Null(Engine.Find("SubScene_Lobby/Tutorial"));
        Assert.Equal(12000, UserProperty.Meat.Value);
        Assert.True(UserProperty.Event_EggMeat_181214);
    }

    [Fact]
    public void ARunStoppedMidwayResumesAtTheSavedEpisode()
    {
        if (OwnProcess.Started()) return;
        string folder = Path.Combine(Path.GetTempPath(), "wbw-tests", Guid.NewGuid().ToString("N"));
        OwnProcess.Run(typeof(TutorialPlayer), nameof(TutorialPlayer.StopAtLevelUpAfterAStageSave), folder);

        // Starting from the saved folder brings up a popup whose right button is tapped before the
        // title's start button.
        GameStart.App(folder);
        TutorialPlayer.WaitFor(() => Engine.Find("App/UI/PopupWindow/RButton") != null);
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/RButton"));
        TutorialPlayer.ToWorld();
        Assert.Equal((int)eTutorial.LearnBeastLevelUp, UserProperty.Tutorial);
        Assert.Equal(eTutorial.LearnBeastLevelUp, GameHost.Bind.Lobby.Tutorial.Scenario.EpisodeTitle);
        Assert.Equal(1000020, UserProperty.BeastSlots[0].ID);

        TutorialPlayer.PlayUntil(eTutorial.ReturnToLobby);
        Assert.True(UserProperty.BeastLevel[1000020].Value > 1);
    }

    [Fact]
    public void EachEpisodeTakesOnlyItsGuidedAction()
    {
        if (OwnProcess.Started()) return;
        GameStart.App();
        TutorialPlayer.ToWorld();
        // A tap on the shop tab during the intro leaves tab 0 selected.
        Pointer.Tap(Engine.Find("SubScene_Lobby/MainMenu/ShopTab"));
        Assert.True(GameHost.Bind.Lobby.MainMenu.IsSelectedTabIndex(0));
        TutorialPlayer.PlayUntil(eTutorial.LearnCreate);
        Engine.RunSeconds(0.3f);
        Pointer.Tap(Engine.Find(TutorialPlayer.Faker));
        Pointer.Tap(GameHost.Bind.Lobby.BeastCreator.gameObject);
        Engine.RunSeconds(1);
        // In LearnCreate, one second after the Faker and creator taps, no babies exist yet.
        Assert.Empty(GameHost.LobbyRuler.Babies);

        TutorialPlayer.PlayUntil(eTutorial.LearnUnion);
        Pointer.Tap(Engine.Find(TutorialPlayer.Faker));
        Engine.RunSeconds(1);
        Assert.Equal(3, GameHost.LobbyRuler.Babies.Count);

        TutorialPlayer.WaitFor(() => GameHost.LobbyRuler.Babies[0].Coll2D.enabled);
        BeastSpirit guided = GameHost.LobbyRuler.Babies[0];
        // This drags baby 1 onto baby 0, the reverse of PlayUntil's guided drag; afterwards the
        // count stays 3, the guided beast stays unlocked and the episode does not change.
        Pointer.Drag(GameHost.LobbyRuler.Babies[1].gameObject, guided.gameObject);
        Pointer.Hold(guided.gameObject, 1.5f);
        Engine.RunSeconds(1);
        Assert.Equal(3, GameHost.LobbyRuler.Babies.Count);
        Assert.False(guided.SelfData.IsLock);
        Assert.Equal((int)eTutorial.LearnUnion, UserProperty.Tutorial);

        TutorialPlayer.PlayUntil(eTutorial.LearnBeastLevelUp);
        TutorialPlayer.TapWhenEnabled(TutorialPlayer.Faker);
        // The level-up button of beast 1000010, not the guided 1000020: tapping it leaves that
        // level unchanged and the button still active.
        Button other = GameHost.LobbyRuler.LevelBeast.ItemDic[1000010].LevelUp;
        Engine.RunSeconds(1);
        int level = UserProperty.BeastLevel[1000010].Value;
        Pointer.Tap(other.gameObject);
        Assert.True(other.gameObject.activeInHierarchy);
        Assert.Equal(level, UserProperty.BeastLevel[1000010].Value);

        TutorialPlayer.PlayUntil(eTutorial.ReturnToLobby);
        TutorialPlayer.TapWhenEnabled(TutorialPlayer.Faker);
        // Once the ReturnToLobby Faker is tapped, that button must become enabled.
        TutorialPlayer.WaitFor(() => other.enabled);
    }
}

// The player's part of the tutorial, as the host's taps and drags give it.
public static class TutorialPlayer
{
    public const string Faker = "SubScene_Lobby/Tutorial/Faker";

    // A data folder of a new player stopped in the level-up episode after the game's own save at a stage change.
    public static void StopAtLevelUpAfterAStageSave(string folder)
    {
        GameStart.App(folder);
        ToWorld();
        PlayUntil(eTutorial.LearnBeastLevelUp);
        // Counts the "enter_stage" log lines so far, then waits up to 180 s for one more before
        // quitting, so the folder holds the save from the next stage change.
        int saves = GameStart.Log.FindAll(line => line.Contains("enter_stage")).Count;
        WaitFor(() => GameStart.Log.FindAll(line => line.Contains("enter_stage")).Count > saves, 180);
        Engine.Quit();
    }

    public static void ToWorld()
    {
        WaitFor(() => Engine.Find("Scene_Title/StartButton") != null);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        // Waits for both the lobby object and LobbyRuler, then lets 3 more seconds run.
        WaitFor(() => Engine.Find("SubScene_Lobby") != null && GameHost.LobbyRuler != null);
        Engine.RunSeconds(3);
    }

    // Does the player's part of every episode from the current one until the given one starts.
    public static void PlayUntil(eTutorial last)
    {
        // Episodes are compared by their int values; if progress is already at or past the target,
        // only the two frames after the loop run.
        while (UserProperty.Tutorial < (int)last)
        {
            int episode = UserProperty.Tutorial;
            switch ((eTutorial)episode)
            {
                // Baby 0's collider must be enabled before it can be dragged onto baby 1; the
                // NewBeast Okay button is then tapped once it is found and enabled.
                case eTutorial.LearnUnion:
                    WaitFor(() => GameHost.LobbyRuler.Babies[0].Coll2D.enabled);
                    Pointer.Drag(GameHost.LobbyRuler.Babies[0].gameObject, GameHost.LobbyRuler.Babies[1].gameObject);
                    WaitFor(() => Engine.Find("SubScene_Lobby/NewBeast/Okay") != null && GameHost.Bind.Lobby.NewBeast.Okay.enabled);
                    Pointer.Tap(Engine.Find("SubScene_Lobby/NewBeast/Okay"));
                    break;
                case eTutorial.LearnSlot:
                    // Drags baby 1 into lane slot 0 once its collider is enabled.
                    WaitFor(() => GameHost.LobbyRuler.Babies[1].Coll2D.enabled);
                    Pointer.Drag(GameHost.LobbyRuler.Babies[1].gameObject, GameHost.Bind.Lobby.LaneSlots[0].gameObject);
                    break;
                case eTutorial.MainMenu:
                    break;
                default:
                    TapWhenEnabled(Faker);
                    break;
            }
            // An episode that re-enables Faker without moving on gets another pass with the same
            // episode number.
            WaitFor(() => UserProperty.Tutorial != episode || GameHost.Bind.Lobby.Tutorial.Faker.enabled);
        }
        Engine.RunFrames(2);
    }

    public static void TapWhenEnabled(string path)
    {
        // Waits until the object exists and its Button component is enabled.
        WaitFor(() => Engine.Find(path) != null && Engine.Find(path).GetComponent<Button>().enabled);
        Pointer.Tap(Engine.Find(path));
    }

    public static void WaitFor(Func<bool> done, float seconds = 20)
    {
        // The condition is checked before each frame, so a condition that is already true returns
        // without running one; t adds FrameSeconds per frame, so the default 20 s limit counts
        // game time, not wall-clock time.
        for (float t = 0; !done(); t += Engine.FrameSeconds)
        {
            Assert.True(t < seconds, "waited " + seconds + " s");
            Engine.RunFrame();
        }
    }
}
