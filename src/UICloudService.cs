/*
 * Runs the cloud upload and cloud download as coroutines over App.CloudService. Both pause the
 * game and raise the blocker. Both then initialize the service and wait 0.5 s, then up to about 2
 * more seconds of real time while initialization is still running. If the service did not
 * initialize, both show a NO_INITIALIZED popup. Upload saves locally, sends the cloud save string
 * and syncs, then waits until the success callback or the error callback sets isFinished. Download
 * polls the cloud for data and loads it, or shows a popup that dismisses the blocker and cancels
 * the download.
 */
using VoxelBusters.NativePlugins;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.Utility;

/// <summary>
/// 클라우드 업로드/다운로드 컨트롤러
/// </summary>
public class UICloudService : MonoBehaviour
{
    /// <summary>
    /// This makes App inside the class mean App.Instance, so App.UI reads as App.Instance.UI.
    /// </summary>
    private App App { get => App.Instance; }

    public void UploadCloudData()
    {
        StartCoroutine(uploadToCloudUserProperty());
    }

    public void DownloadCloudData()
    {
        StartCoroutine(downloadToCloudUserProperty());
    }

    private IEnumerator uploadToCloudUserProperty()
    {
        App.RequestPauseGame();
        App.UI.CallBlocker(true);

        // The callbacks are registered before syncing starts. Whichever callback fires sets this
        // flag, and the loop after SynchroniseManually waits on it.
        bool isFinished = false;
        App.CloudService.Initialize(null);
        App.CloudService.SetSynchroniseCallback(
            (isSuccess) =>
            {
                isFinished = true;

                if (isSuccess)
                {
                    // Only this success popup's button dismisses the blocker and resumes the game.
                    // The failure popups below only resume the game.
                    App.UI.ShowOneButtonPopup(
                        App.Lang.Word(82000921),
                        App.Lang.Word(82000922),
                        App.Lang.Word(10), 
                        () => { App.UI.DismissBlocker(); App.RequestResumeGame(); }, 
                        false, 160, 100);

                    App.RequestWaitBackkey += 1;
                    App.UI.CallBlocker(false);
                }
                else
                {
                    App.UI.ShowOneButtonPopup(
                        App.Lang.Word(82000930),
                        App.Lang.Word(82000932),
                        App.Lang.Word(10),
                        () => { App.RequestResumeGame(); }, false, 160, 110);
                }
            }, 
            (errorCode, msg) => 
            {
                isFinished = true;

                // The error reason chooses the message. SERVER gets a fixed text, QUOTA_VIOLATION
                // gets a template with word 82000940 inserted, and any other reason gets a
                // template with the service's message inserted.
                if (errorCode == eCloudDataStoreValueChangeReason.SERVER)
                {
                    App.UI.ShowOneButtonPopup(
                        App.Lang.Word(82000930),
                        App.Lang.Word(82000934),
                        App.Lang.Word(10),
                        () => { App.RequestResumeGame(); }, false, 170, 110);
                }
                else if (errorCode == eCloudDataStoreValueChangeReason.QUOTA_VIOLATION)
                {
                    string temp1 = App.Lang.Word(82000940);
                    string temp2 = App.Lang.Word(82000935);
                    temp2 = string.Format(temp2, temp1);

                    App.UI.ShowOneButtonPopup(
                        App.Lang.Word(82000930),
                        temp2,
                        App.Lang.Word(10),
                        () => { App.RequestResumeGame(); }, 
                        false, 170, 130);
                }
                else
                {
                    string temp2 = App.Lang.Word(82000936);
                    temp2 = string.Format(temp2, msg);

                    App.UI.ShowOneButtonPopup(
                        App.Lang.Word(82000930),
                        temp2,
                        App.Lang.Word(10),
                        () => { App.RequestResumeGame(); }, 
                        false, 170, 130);
                }
            });

        float waitInit = 0f;
        // Real-time waits keep working while the game is paused. The worst case before
        // IsInitialize is checked is about 2.5 s plus one frame.
        yield return new WaitForSecondsRealtime(0.5f);

        while (App.CloudService.IsInitProcess && waitInit < 2f)
        {
            waitInit += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }

        if (App.CloudService.IsInitialize)
        {
            // The save is written first so that the meta string sent to the cloud reflects the
            // current state.
            UserProperty.SaveData(true);

            string dataForCloud = UserProperty.GetSaveDataMetaForCloud();

            App.CloudService.SetDataToCloudServices(dataForCloud);
            App.CloudService.SynchroniseManually();

            // There is no timeout here. The coroutine keeps waiting until one of the two callbacks
            // fires.
            while (isFinished == false)
            {
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSecondsRealtime(0.5f);
        }
        else
        {
            App.UI.ShowOneButtonPopup(
                    App.Lang.Word(82000930),
                    App.Lang.Word(82000936).Fill("NO_INITIALIZED"),
                    App.Lang.Word(10),
                    () =>
                    {
                        App.UI.DismissBlocker();
                        App.RequestResumeGame();
                    },
                    false, 170, 130);
        }
    }

    private IEnumerator downloadToCloudUserProperty()
    {
        App.RequestPauseGame();
        UserProperty.SetDisableSave();
        App.UI.CallBlocker(true);

        App.CloudService.Initialize(null);

        yield return new WaitForSecondsRealtime(0.5f);
        float waitInit = 0f;

        while (App.CloudService.IsInitProcess && waitInit < 2f)
        {
            waitInit += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }

        if (App.CloudService.IsInitialize)
        {
            string loadData = "WaitForCloudData";
            string defaultData = loadData;
            string serverData = string.Empty;

            // Each of passes 0 to 5 reads once and then waits 1 s, and the loop breaks as soon as
            // it gets a non-empty result. If six reads in a row come back empty, pass 6 shows the
            // timeout popup and ends the coroutine.
            for (int timeoutCheck = 0; timeoutCheck < 7; ++timeoutCheck)
            {
                if (timeoutCheck >= 6)
                {
                    App.UI.ShowOneButtonPopup(
                        App.Lang.Word(82000980),
                        App.Lang.Word(82000982),
                        App.Lang.Word(10),
                        () =>
                        {
                            App.UI.DismissBlocker();
                            UserProperty.OnCancelCloudDownload();
                        }, 
                        false, 160, 120);

                    yield break;
                }

                serverData = App.CloudService.ReadDataFromCloudServices();
                yield return new WaitForSecondsRealtime(1f);

                if (string.IsNullOrEmpty(serverData) == false)
                    break;
            }

            // serverData is never empty here. The service's "Empty" string means there is no cloud
            // save, and that leads to the popup below.
            if (serverData != "Empty")
            {
                // After a 0.5 s pause, the cloud string is handed to UserProperty to load.
                yield return new WaitForSecondsRealtime(0.5f);
                loadData = serverData;

                UserProperty.LoadUserPropertyFromCloud(loadData);
            }
            else
            {
                App.UI.ShowOneButtonPopup(
                    App.Lang.Word(82000980),
                    App.Lang.Word(82000981),
                    App.Lang.Word(10),
                    () =>
                    {
                        App.UI.DismissBlocker();
                        UserProperty.OnCancelCloudDownload();
                    }, 
                    false, 160, 120);
            }
                
        }
        else
        {
            App.UI.ShowOneButtonPopup(
                    App.Lang.Word(82000980),
                    App.Lang.Word(82000936).Fill("NO_INITIALIZED"),
                    App.Lang.Word(10),
                    () =>
                    {
                        App.UI.DismissBlocker();
                        UserProperty.OnCancelCloudDownload();
                    }, 
                    false, 170, 130);
        }
    }
}
