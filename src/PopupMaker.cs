/*
 * Shows the network failure popup with retry and ignore callbacks, first dismissing the blocker
 * when asked.
 */
using System;

public static class PopupMaker
{
    public static void ShowRetryConnectPopup(Action onRetry, Action onIgnore, bool dismissBlocker)
    {
        UIService ui = App.Instance.UI;
        if (dismissBlocker)
        {
            ui.DismissBlocker();
        }
        ui.ShowNetworkFailPopup(onRetry, onIgnore);
    }
}
