/*
 * Closes the tutorial. It steers the player to main-menu tab 0 if needed, enables level-up on two
 * lobby entries and shows the lock explanation window. It then grants currency and brings up the
 * reward popup, the game service and rewarded video. Each step waits for a window or a real-time
 * delay. Its next episode is LastEpisode, so UITutorial ends the tutorial when Film returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Allanex.Service;

public class UIScenarioReturnToLobby : UIScenarioLearn
{
    LobbyRuler ruler;
    public UIScenarioReturnToLobby()
    {
    }
    public override void Ready()
    {
        this.EpisodeTitle = eTutorial.ReturnToLobby;
        this.NextEpisode = eTutorial.LastEpisode;
        this.BeforReturnToLobbyInit();
        this.ruler = GameHost.LobbyRuler;
        this.Faker.onClick.RemoveAllListeners();
    }
    public override IEnumerator Film()
    {
        int index = 0;
        UITabMenu mainMenu = GameHost.Bind.Lobby.MainMenu;
        // If tab 0 is already selected, the guide is skipped.
        if (mainMenu.IsSelectedTabIndex(index) == false)
        {
            Vector3 originPosition = mainMenu.GetButtonIndex(index).transform.position;
            this.Circle.transform.position = originPosition;
            yield return this.AppearMainMenuGuide();
            // A one-shot handler. The first Faker click activates tab 0, hides the guide and
            // removes itself. The wait below ends once the tab reports selected.
            this.Faker.onClick.AddListener(() =>
            {
                this.Faker.enabled = false;
                mainMenu.RequestActiveTab(index);
                this.Circle.gameObject.SetActive(false);
                this.Arrow.gameObject.SetActive(false);
                this.Faker.onClick.RemoveAllListeners();
            });
            while (mainMenu.IsSelectedTabIndex(index) == false) yield return null;
        }

        // Both lines index the dictionary directly, so both keys must be present.
        GameHost.LobbyRuler.LevelBeast.ItemDic[1000010].LevelUp.enabled = true;
        GameHost.LobbyRuler.LevelBeast.ItemDic[1000020].LevelUp.enabled = true;
        yield return new WaitForSecondsRealtime(0.2f);
        this.Master.LockDescriptWindow.ShowWindow();
        while (this.Master.LockDescriptWindow.IsWindowOpen == true) yield return null;
        yield return new WaitForSecondsRealtime(0.33f);

        // Candy is increased, while Gold and Meat are overwritten with fixed amounts.
        UserProperty.Candy.Value += 100;
        UserProperty.Gold.Value = 100d;
        UserProperty.Meat.Value = 2000;
        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(99999998));
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BuyGold");
        this.EnableTouchPads();
        this.ruler.RequestBeastTouchEnable();
        yield return null;

        yield return new WaitForSecondsRealtime(2f);
        {
            // If the event flag is already set, the wait below is skipped. Otherwise it lasts
            // until the reward call invokes its callback.
            bool isWindowOpen = !UserProperty.Event_EggMeat_181214;

            UserProperty.EventReward181214(()=> { isWindowOpen = false; }, true);
            while (isWindowOpen == true) yield return null;
            yield return new WaitForSecondsRealtime(0.5f);
            // Game service setup and its check run only when a network is available, after a
            // further 1.2 s. Rewarded video is initialized either way.
            if (PhoneInfo.IsEnableNetwork)
            {
                yield return new WaitForSecondsRealtime(1.2f);
                {
                    GameService client = App.Instance.GameService;
                    client.Initialize();

                    CheckDependedGameService checker = GameHost.Bind.GameServiceChecker;
                    checker.CheckGameService();
                }
            }
            yield return null;
            App.Instance.ADs.InitializeRewardVideo();
        }
    }
    IEnumerator AppearMainMenuGuide()
    {
        // The circle shrinks to 40 and fades in, then the arrow appears one unit above it. Faker
        // is enabled last so it can take the click handler Film adds next.
        this.Circle.sizeDelta = Vector2.one * 40f;
        yield return this.FadeInTarget(this.CircleImg);
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowGuideArrow");
        Vector3 arrowPosition = this.Circle.transform.position;
        arrowPosition.y += 1f;
        this.Arrow.position = arrowPosition;
        this.Arrow.gameObject.SetActive(true);
        this.Faker.enabled = true;
        yield break;
    }
}
