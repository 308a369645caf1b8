/*
 * Brings up App's IAPSystem and does not move on until it connects or the player chooses to skip
 * it. After Initialize and a first Connect, the coroutine waits out the connection attempt. While
 * still disconnected, it shows a retry popup and waits for a button: retry runs another Connect
 * and wait, and ignore ends the loop. Either way, it finally says on OnFinishIAPCheckBroadcater.
 */
using MIC = Broadcaster.MIC;
using Allanex.Service;
using System;
using System.Collections;
using UnityEngine;

public class CheckDependedIAP : MonoBehaviour
{
    private MIC onIAPCheckFinishMIC = new MIC();
    public Broadcaster OnFinishIAPCheckBroadcater
    {
        get { return onIAPCheckFinishMIC.Broadcaster; }
    }

    private bool ignoreIAPInit = false;
    private bool retryIAPInit = false;

    public void CheckIAPService(Action<string> onRecoveryIAP)
    {
        StartCoroutine(checkIAPService(onRecoveryIAP));
    }

    IEnumerator checkIAPService(Action<string> onRecoveryIAP)
    {
        IAPSystem iapSystem = App.Instance.IAPSystem;

        iapSystem.Initialize(onRecoveryIAP);

        // IAP 연결 시도
        iapSystem.Connect();
        yield return StartCoroutine(waitIAPConnectProgress());

        while (iapSystem.IsConnected == false && ignoreIAPInit == false)
        {
            // Real-time waiting keeps the delay working when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(0.75f);

            // The flag is cleared before each popup, so waitPopupButtonResult waits for a new
            // press. ignoreIAPInit is never reset, so once it is set it ends the loop.
            retryIAPInit = false;
            PopupMaker.ShowRetryConnectPopup(onRetryConnect, onIgnoreIAPInit, true);

            yield return StartCoroutine(waitPopupButtonResult());

            if (retryIAPInit)
            {
                iapSystem.Connect();
                yield return StartCoroutine(waitIAPConnectProgress());
            }
        }

        onIAPCheckFinishMIC.Say();
    }

    IEnumerator waitIAPConnectProgress()
    {
        var iapSystem = App.Instance.IAPSystem;

        int connectProgressNumber = 10;
        while (iapSystem.IsConnectingInProgress == true)
        {
            connectProgressNumber++;
            if (connectProgressNumber > 10)
                connectProgressNumber = 0;
            yield return null;
        }
    }

    IEnumerator waitPopupButtonResult()
    {
        while (retryIAPInit == false && ignoreIAPInit == false)
            yield return null;
    }

    private void onRetryConnect()
    {
        retryIAPInit = true;
    }
    private void onIgnoreIAPInit()
    {
        ignoreIAPInit = true;
    }
}
