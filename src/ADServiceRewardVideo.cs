/*
 * Holds the state of one rewarded video format: ADServiceBridgeRewardVideo calls its On and Handle
 * methods as ad events arrive, and ShowRewardBasedAd takes a callback for an eRewardVideoResult.
 */
using System;
using System.Collections;

public class ADServiceRewardVideo : ADServiceFormat
{
    private const int soldOutFailJudge = 4;
    /// <summary>
    /// Static, so one count is shared by every instance rather than kept per format.
    /// </summary>
    private static int loadFailCount = 0;

    private bool isOpenAD = false;
    private bool isReserved;

    private ADServiceComponent.eRewardVideoResult playResult;

    private ADServiceBridgeRewardVideo rewardAD;

    public ADServiceRewardVideo()
    {
    }

    public void Initialize()
    {
    }

    public void RequestRewardVideo()
    {
    }

    public void ReadyVideoTape()
    {
    }

    public IEnumerator ShowRewardBasedAd(Action<ADServiceComponent.eRewardVideoResult> onComplete)
    {
        // yield break ends the coroutine on its first step without invoking onComplete.
        yield break;
    }

    public void OnLoadFailRewardAD(string errorMsg)
    {
    }

    public void OnLoadedRewardAD()
    {
    }

    public void PlayRewardAD()
    {
    }

    public void OnOpenRewardAD()
    {
    }

    public void OnStartRewardAD()
    {
    }

    public void HandleRewardBasedAdComplete()
    {
    }

    public void HandleRewardBasedAdRewarded(string item, int amount)
    {
    }

    public void HandleRewardBasedAdClosed()
    {
    }

    public void HandleRewardBasedLeaveApplication()
    {
    }

    public void SetReturnToGame()
    {
    }
}
