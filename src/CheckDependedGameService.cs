/*
 * Runs the game-service connect step and signals when it ends. CheckGameService starts a coroutine
 * that asks App's GameService to connect with the title-page flag set. It then polls every frame
 * until the connect callback fires and then says on OnFinishGameServiceCheckBroadcater. Success
 * and failure both count as finished.
 */
using MIC = Broadcaster.MIC;
using System.Collections;
using UnityEngine;

public class CheckDependedGameService : MonoBehaviour
{
    private MIC onGameServiceCheckFinishMIC = new MIC();
    public Broadcaster OnFinishGameServiceCheckBroadcater
    {
        get { return onGameServiceCheckFinishMIC.Broadcaster; }
    }
    private MIC onAllProcessedPassMIC = new MIC();
    public Broadcaster OnAllProcessedPassBroadcater
    {
        get { return onAllProcessedPassMIC.Broadcaster; }
    }

    private bool isGameServiceProcessComplete = false;

    public void CheckGameService()
    {
        StartCoroutine(checkGameService());
    }

    IEnumerator checkGameService()
    {
        var gameService = App.Instance.GameService;
        gameService.Connect(onConnectFinish, true);

        while (isGameServiceProcessComplete == false)
            yield return null;

        onGameServiceCheckFinishMIC.Say();
    }

    private void onConnectFinish(bool isConnectSuccess)
    {
        isGameServiceProcessComplete = true;
    }
}
