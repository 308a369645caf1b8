using UnityEngine.StandIn;
using Xunit;

// The start (App.Awake -> title -> world) as the host runs it, for a new player and for a returning one. A new player's
// start button waits for the title's intro coroutine (4.5 s of waits run through Observable.FromCoroutine).
public class StartTests
{
    [Fact]
    public void ANewPlayerReachesTheTitleThenTheWorld()
    {
        if (OwnProcess.Started()) return;
        GameStart.App();
        Engine.RunSeconds(3);
        // At 3 s the intro's 4.5 s of waits are not over, so there is no start button yet; by 6 s
        // there is.
        Assert.Null(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(3);
        Assert.NotNull(Engine.Find("Scene_Title/StartButton"));

        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
        Assert.Null(Engine.Find("Scene_Title"));
        // A new player's 50 gold is what the lobby shows.
        Assert.Equal("50", Engine.Find("SubScene_Lobby/Gold").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(GameHost.CurStageWreckNum > 0);
        Assert.Equal(-1, UserProperty.Tutorial);
    }

    [Fact]
    public void AReturningPlayerReachesTheLobbyWithTheSavedBeasts()
    {
        if (OwnProcess.Started()) return;
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);

        // The past-tutorial save's 3100 candy shows with a thousands separator.
        Assert.Equal("3,100", Engine.Find("SubScene_Lobby/Candy").GetComponent<UnityEngine.UI.Text>().text);
        // SelfData is checked so that only beasts bound to saved data count.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<BeastSpirit>(), b => b.SelfData != null && b.ID == 1000010);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<Beast>(), b => b.SelfData != null && b.SelfData.ID == 1000020);
        Assert.True(GameHost.CurStageWreckNum > 0);
    }
}
