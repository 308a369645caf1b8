/*
 * Base for tutorial steps: a subclass fills EpisodeTitle and NextEpisode in Ready and plays its
 * scene in the Film coroutine. PlayNext stores the next step in UserProperty.Tutorial before
 * asking the UITutorial master to start it. BeforBattleInit and the other Befor...Init helpers
 * reset the tutorial screen through SetScreen at most once per phase, because their flags live on
 * the shared master rather than on each scenario. SetScreen turns the touch pads off, so a step
 * that needs them calls EnableTouchPads afterward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Standard;

public abstract class UIScenario
{
    // LobbyAreaRect.anchorMin.y that keeps the main menu below the screen until UIScenarioMainMenu slides it in.
    const float HiddenMainMenuY = -0.3f;

    public eTutorial EpisodeTitle { get; set; }
    public eTutorial NextEpisode { get; set; }
    /// <summary>
    /// Both are looked up through GameHost.Bind on every access, not cached.
    /// </summary>
    protected SubScene_Lobby Bind { get { return GameHost.Bind.Lobby; } }
    protected UITutorial Master { get { return GameHost.Bind.Lobby.Tutorial; } }

    public virtual void Ready()
    {
    }
    public virtual IEnumerator Film()
    {
        yield break;
    }
    public void PlayNext(eTutorial next)
    {
        // Stored as the enum's int value, and stored before StartScenario runs.
        UserProperty.Tutorial = (int)next;
        this.Master.StartScenario(next);
    }
    protected void BeforBattleInit()
    {
        // The flag stays set on the master, so a later scenario of the same phase keeps the screen
        // as the earlier one left it.
        if (this.Master.FlagInitBeforeBattle) return;
        this.Master.FlagInitBeforeBattle = true;
        // Battle phase: the main menu is hidden and the battle area is masked. The main-menu phase
        // below hides the menu without the mask.
        this.SetScreen(false, true);
    }
    protected void BeforMainMenuInit()
    {
        if (this.Master.FlagInitBeforeMainMenu) return;
        this.Master.FlagInitBeforeMainMenu = true;
        this.SetScreen(false, false);
    }
    protected void BeforLevelUpInit()
    {
        // Level-up and return-to-lobby set the same screen (menu shown, no battle mask) but keep
        // separate flags, so each of the two phases resets once.
        if (this.Master.FlagInitBeforeLevelUp) return;
        this.Master.FlagInitBeforeLevelUp = true;
        this.SetScreen(true, false);
    }
    protected void BeforReturnToLobbyInit()
    {
        if (this.Master.FlagInitReturnToLobby) return;
        this.Master.FlagInitReturnToLobby = true;
        this.SetScreen(true, false);
    }
    protected void SetCreatorPos()
    {
        // Moves the tutorial's BeastCreator onto the lobby's own one, in world position.
        this.Master.BeastCreator.transform.position = this.Bind.BeastCreator.transform.position;
    }
    protected void EnableTouchPads()
    {
        this.SetTouchPads(true);
    }
    void SetTouchPads(bool enable)
    {
        foreach (GraphicRaycaster pad in this.Master.TouchPads)
        {
            pad.enabled = enable;
        }
    }
    void SetScreen(bool showMainMenu, bool maskBattle)
    {
        UITutorial master = this.Master;
        // The pads stay off until a scenario calls EnableTouchPads.
        this.SetTouchPads(false);
        float menuY = showMainMenu ? 0f : HiddenMainMenuY;
        this.Bind.LobbyAreaRect.anchorMin = this.Bind.LobbyAreaRect.anchorMin.FromY(menuY);
        master.UpperScreenMask.gameObject.SetActive(maskBattle);
        master.FloorTutorial.SetActive(maskBattle);
        master.IntroAni.gameObject.SetActive(false);
        master.LockGauge.gameObject.SetActive(false);
        master.LockDescriptWindow.gameObject.SetActive(false);
        master.Arrow.gameObject.SetActive(false);
        master.ArrowHold.gameObject.SetActive(false);
        master.ArrowMove.Stop();
        master.ArrowMove.gameObject.SetActive(false);
        master.Circle.gameObject.SetActive(false);
        // Faker starts disabled; the Film methods enable it only after adding their own listener.
        master.Faker.enabled = false;
    }
}
