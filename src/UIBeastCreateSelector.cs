/*
 * Lets the player switch the lobby creator between the default new beast and an upgraded one,
 * sliding SelectRect up or down to mark the choice. Initialize must run first: it reads the icon
 * size and places the rect, and StartSwitch ignores taps until it has run. StartSwitch flips
 * UserProperty.ActiveCreatorUpgrade, shows a splash naming the chosen beast and starts one of two
 * easing coroutines. The selector is hidden while the CreatorUpgrade level is zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UniRx;

public class UIBeastCreateSelector : MonoBehaviour
{
    public Button       SelectButton;
    public RectTransform SelectRect;
    public Image        UpgradeTargetIcon;
    public Image        UpgradeTargetBackground;

    public RectTransform SelectIconRect;
    public VerticalLayoutGroup LayoutGroup;

    /// <summary>
    /// Anchored y for the upgrade option; SwitchToUpgrade moves down toward it from the default
    /// position.
    /// </summary>
    private float upgradeIconPos;
    private float iconWidth;
    /// <summary>
    /// One icon height plus the layout spacing.
    /// </summary>
    private float defaultIconPos => iconWidth + LayoutGroup.spacing;

    private bool isInitialized;
    private bool isEnableSelector { get { return upgradeLv > 0; } }
    private int upgradeLv { get { return UserProperty.LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value; } }
    /// <summary>
    /// IDs step by 10 per level from the default: a default of 100 at level 2 gives 120.
    /// </summary>
    private int upgradeBeastID { get { int baseID = GameHost.GameDB.DefaultNewBeastID; return baseID + upgradeLv * 10; } }
    /// <summary>
    /// Falls back to the default ID at level zero, even if the saved flag is still on.
    /// </summary>
    private int currentBeastID { get { if (isEnableSelector && UserProperty.ActiveCreatorUpgrade) { return upgradeBeastID; } else { return GameHost.GameDB.DefaultNewBeastID; } } }

    public void Initialize()
    {
        // Read first because defaultIconPos depends on it.
        iconWidth = SelectIconRect.sizeDelta.y;

        if (UserProperty.ActiveCreatorUpgrade)
            SelectRect.anchoredPosition = Vector2.up * upgradeIconPos;
        else
            SelectRect.anchoredPosition = Vector2.up * defaultIconPos;

        SetUpgradeIcon();
        SetShowSelector();

        isInitialized = true;
    }

    //선택 시작. 버튼에서 호출
    public void StartSwitch()
    {
        if (GameHost.LobbyRuler.IsOnClickBeast)
            return;

        if(isInitialized == false)
        {
            return;
        }

        // Flipped before currentBeastID is read, so the splash names the newly chosen beast.
        UserProperty.ActiveCreatorUpgrade = !UserProperty.ActiveCreatorUpgrade;
        var splash = App.Instance.Lang.Word(99999900);
        splash = string.Format(splash, App.Instance.Lang.Word(currentBeastID));
        App.Instance.UI.ShowSplash(splash);

        // Stops a slide from an earlier tap so that only one coroutine moves the rect, and the new
        // slide starts from wherever that one stopped.
        StopAllCoroutines();
        if (UserProperty.ActiveCreatorUpgrade)
            StartCoroutine(SwitchToUpgrade());
        else
            StartCoroutine(SwitchToDefault());

    }

    public void SetShowSelector()
    {
        // Otherwise snaps to the saved choice without animating.
        if (isEnableSelector)
        {
            gameObject.SetActive(true);
            if (UserProperty.ActiveCreatorUpgrade)
                SelectRect.anchoredPosition = Vector2.up * upgradeIconPos;
            else
                SelectRect.anchoredPosition = Vector2.up * defaultIconPos;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetUpgradeIcon()
    {
        // Always shows the upgrade beast for the current level, whichever option is active.
        Sprite icon = App.Instance.BeastElements.GetLobbyBeastIconSprite(upgradeBeastID);
        UpgradeTargetIcon.sprite = icon;

        UpgradeTargetBackground.color = GameHost.GameDB.GetBeastGradeColor(upgradeBeastID);
    }

    IEnumerator SwitchToUpgrade()
    {
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOn");

        float y = SelectRect.anchoredPosition.y;
        float speed = 10f;

        float adj = 1f;
        // Eases in: adj grows by 250 per second and feeds speed. Mathf.Lerp clamps t at 1, so once
        // unscaledDeltaTime * speed reaches 1 (speed 60 at 60 fps) the rect lands on the target
        // and the loop ends.
        while (y > upgradeIconPos)
        {
            speed += Time.unscaledDeltaTime * adj;
            adj += Time.unscaledDeltaTime * 250f;

            var pos = Mathf.Lerp(SelectRect.anchoredPosition.y, upgradeIconPos, Time.unscaledDeltaTime * speed);
            SelectRect.anchoredPosition = Vector2.up * pos;
            y = SelectRect.anchoredPosition.y;

            yield return null;
        }

        SelectRect.anchoredPosition = Vector2.up * upgradeIconPos;
    }

    IEnumerator SwitchToDefault()
    {
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOff");

        float y = SelectRect.anchoredPosition.y;
        float speed = 10f;
        float adj = 1f;
        // Mirror of SwitchToUpgrade, moving up until y reaches defaultIconPos.
        while (y < defaultIconPos)
        {
            speed += Time.unscaledDeltaTime * adj;
            adj += Time.unscaledDeltaTime * 250f;

            var pos = Mathf.Lerp(SelectRect.anchoredPosition.y, defaultIconPos, Time.unscaledDeltaTime * speed);
            SelectRect.anchoredPosition = Vector2.up * pos;
            y = SelectRect.anchoredPosition.y;

            yield return null;
        }

        SelectRect.anchoredPosition = Vector2.up * defaultIconPos;
    }

}
