/*
 * Walks the player through confirmation popups before a cloud transfer. Upload asks twice and
 * download asks three times. On each popup the left button or the back key dismisses the blocker
 * and ends the chain. On the earlier steps the right button dismisses the blocker and opens the
 * next popup. The last step calls the lobby's CloudExecuter to start the transfer.
 */
using System;
using UnityEngine;

/// <summary>
/// 클라우드 업로드/다운로드 팝업창 
/// </summary>
public class UIOptionCloudPopup
{
    private static Action cancelEvent;
    private static Action backEvent;

    /// <summary>
    /// This makes App inside the class mean App.Instance.
    /// </summary>
    private App App { get => App.Instance; }

    public void ShowPopupFirstCloudUpload()
    {
        // Each popup method calls CallBlocker(false) before showing its window, and the buttons
        // call DismissBlocker to end it.
        App.UI.CallBlocker(false);

        var temp1 = App.Lang.Word(82000940);
        var temp2 = App.Lang.Word(82000911);
        // Word 82000940 is inserted into the {0} slot of the first message. The cloud service's
        // quota error message uses the same word.
        temp2 = string.Format(temp2, temp1);

        var upload = new UIWindowInfo
        {
            Title = App.Lang.Word(82000910),
            Content = temp2,

            UseMargin = false,
            MBActive = false,

            LBActive = true,
            LBttnText = App.Lang.Word(13),
            LBttnAction = () =>
            {
                App.UI.DismissBlocker();
            },

            RBActive = true,
            RBttnText = App.Lang.Word(82000910),
            RBttnAction = () =>
            {
                App.UI.DismissBlocker();
                ShowPopupSecondCloudUpload();
            },

            WidthSize = 155,
            HeightSize = 120,
        };
        // The back key acts as the left cancel button.
        upload.BackAction = () => upload.LBttnAction();
        App.UI.ShowPopupWindow(upload);
    }

    private void ShowPopupSecondCloudUpload()
    {
        App.UI.CallBlocker(false);

        var upload = new UIWindowInfo
        {
            Title = App.Lang.Word(82000912),
            Content = App.Lang.Word(82000913),

            UseMargin = false,
            MBActive = false,

            LBActive = true,
            LBttnText = App.Lang.Word(13),
            LBttnAction = () =>
            {
                App.UI.DismissBlocker();
            },

            RBActive = true,
            RBttnText = App.Lang.Word(82000914),
            RBttnAction = () =>
            {
                // The last step does not dismiss the blocker. UploadCloudData starts the
                // coroutine, which raises its own blocker.
                GameHost.Bind.Lobby.CloudExecuter.UploadCloudData();
            },

            WidthSize = 170,
            HeightSize = 135,
        };
        upload.BackAction = () => upload.LBttnAction();
        App.UI.ShowPopupWindow(upload);
    }

    public void ShowPopupFirstCloudDownload()
    {
        App.UI.CallBlocker(false);

        var temp1 = App.Lang.Word(82000940);
        var temp2 = App.Lang.Word(82000961);
        // The first download message also has word 82000940 inserted into its template.
        temp2 = string.Format(temp2, temp1);

        var download = new UIWindowInfo
        {
            Title = App.Lang.Word(82000960),
            Content = temp2,

            UseMargin = false,
            MBActive = false,

            LBActive = true,
            LBttnText = App.Lang.Word(13),
            LBttnAction = () =>
            {
                App.UI.DismissBlocker();
            },

            RBActive = true,
            RBttnText = App.Lang.Word(82000960),
            RBttnAction = () =>
            {
                App.UI.DismissBlocker();
                // The second and third download steps are shown only after this right button is
                // pressed, so a download needs three confirmations.
                ShowPopupSecondCloudDownload();
            },

            WidthSize = 170,
            HeightSize = 130,
        };
        download.BackAction = () => download.LBttnAction();
        App.UI.ShowPopupWindow(download);
    }

    private void ShowPopupSecondCloudDownload()
    {
        App.UI.CallBlocker(false);

        var download = new UIWindowInfo
        {
            Title = App.Lang.Word(82000962),
            Content = App.Lang.Word(82000963),

            UseMargin = false,
            MBActive = false,

            LBActive = true,
            LBttnText = App.Lang.Word(13),
            LBttnAction = () =>
            {
                App.UI.DismissBlocker();
            },

            RBActive = true,
            RBttnText = App.Lang.Word(82000964),
            RBttnAction = () =>
            {
                App.UI.DismissBlocker();
                ShowPopupThirdCloudDownload();
            },

            WidthSize = 165,
            HeightSize = 110,
        };
        download.BackAction = () => download.LBttnAction();
        App.UI.ShowPopupWindow(download);
    }

    private void ShowPopupThirdCloudDownload()
    {
        App.UI.CallBlocker(false);

        var download = new UIWindowInfo
        {
            Title = App.Lang.Word(82000965),
            Content = App.Lang.Word(82000966),

            UseMargin = false,
            MBActive = false,

            LBActive = true,
            LBttnText = App.Lang.Word(13),
            LBttnAction = () =>
            {
                App.UI.DismissBlocker();
            },

            RBActive = true,
            RBttnText = App.Lang.Word(82000967),
            RBttnAction = () =>
            {
                // As with upload, the blocker is left up here and DownloadCloudData starts the
                // download coroutine.
                GameHost.Bind.Lobby.CloudExecuter.DownloadCloudData();
            },

            WidthSize = 170,
            HeightSize = 150,
        };
        download.BackAction = () => download.LBttnAction();
        App.UI.ShowPopupWindow(download);
    }
}
