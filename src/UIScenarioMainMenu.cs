/*
 * Plays the main-menu reveal. After half a second it eases the lobby area's bottom anchor toward 0
 * for 1.5 seconds, keeping the creator position in step, then turns touch input back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Standard;

public class UIScenarioMainMenu : UIScenario
{
    LobbyRuler ruler;
    public UIScenarioMainMenu()
    {
    }
    public override void Ready()
    {
        this.EpisodeTitle = eTutorial.MainMenu;
        this.NextEpisode = eTutorial.LearnBeastLevelUp;
        this.BeforMainMenuInit();
        this.ruler = GameHost.LobbyRuler;
        this.ruler.RequestBeastTouchEnable();
    }
    public override IEnumerator Film()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        float appearY = 0f;
        float bindY = this.Bind.LobbyAreaRect.anchorMin.y;
        float elapsed = 0f;
        float rate = 0f;
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowMainMenu");
        while (elapsed < 1.5f)
        {
            elapsed += Time.unscaledDeltaTime;
            // The rate grows with elapsed time and is capped at 1. At 60 fps with 0.5 s gone it is
            // about 0.0167 × 5.5 ≈ 0.09 of the remaining distance per frame.
            rate = Time.unscaledDeltaTime * (5f + elapsed);
            rate = Mathf.Min(rate, 1f);
            bindY = Mathf.Lerp(bindY, appearY, rate);
            this.Bind.LobbyAreaRect.anchorMin = this.Bind.LobbyAreaRect.anchorMin.FromY(bindY);
            this.SetCreatorPos();
            yield return null;
        }
        // The easing only approaches 0, so the anchor is snapped to exactly 0 afterward.
        this.Bind.LobbyAreaRect.anchorMin = this.Bind.LobbyAreaRect.anchorMin.FromY(0f);
        yield return null;
        this.EnableTouchPads();
        this.ruler.RequestBeastTouchEnable();
    }
}
