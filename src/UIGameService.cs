using System;
using UnityEngine.EventSystems;

// The lobby's leaderboard and achievement buttons: a click plays the button animation, its end opens the game service UI.
public class UIGameService
{
    public void Initialize()
    {
        SubScene_Lobby lobby = GameHost.Bind.Lobby;
        Allanex.Service.GameService gameService = App.Instance.GameService;

        bindButton(lobby.GSLeaderBoard, lobby.GSLeaderBoardEvent, gameService.ShowLearderboardUI);
        bindButton(lobby.GSAchievement, lobby.GSAchievementEvent, gameService.ShowAchievementUI);
    }

    private void bindButton(EventTrigger trigger, UIAnimationEvent animationEvent, Action showUI)
    {
        // Assigned, not added, so this action replaces any earlier OnFinish handler.
        animationEvent.OnFinish = showUI;

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener(data =>
        {
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick");
            animationEvent.Play();
        });
        // Each call to Initialize appends another click entry, so a repeat call would make a click
        // play twice.
        trigger.triggers.Add(entry);
    }
}
