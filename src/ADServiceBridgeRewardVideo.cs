/*
 * Adapts the Google Mobile Ads rewarded video singleton to an ADServiceRewardVideo owner.
 * Initialize must run first: it stores the owner, initializes MobileAds with
 * App.Instance.ADs.AppID and subscribes every ad event, and the later calls use the rewardBasedAd
 * it sets. Each event handler only forwards to a matching owner method, so load, open, reward and
 * close notices flow straight from the SDK to the owner.
 */
using System;
using GoogleMobileAds.Api;

public class ADServiceBridgeRewardVideo
{
    private RewardBasedVideoAd rewardBasedAd;
    private ADServiceRewardVideo owner;

    public ADServiceBridgeRewardVideo()
    {
    }

    /// <summary>
    /// Handlers are added with +=, so calling this again attaches a second set and every event then
    /// reaches the owner twice.
    /// </summary>
    public void Initialize(ADServiceRewardVideo _owner)
    {
        owner = _owner;

        MobileAds.Initialize(App.Instance.ADs.AppID);

        this.rewardBasedAd = RewardBasedVideoAd.Instance;
        this.rewardBasedAd.OnAdLoaded          += HandleRewardBasedVideoLoaded;
        this.rewardBasedAd.OnAdFailedToLoad    += HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedAd.OnAdOpening         += HandleRewardBasedVideoOpened;
        this.rewardBasedAd.OnAdStarted         += HandleRewardBasedVideoStarted;
        this.rewardBasedAd.OnAdCompleted       += HandleRewardBasedVideoCompleted;
        this.rewardBasedAd.OnAdRewarded        += HandleRewardBasedVideoRewarded;
        this.rewardBasedAd.OnAdClosed          += HandleRewardBasedVideoClosed;
        this.rewardBasedAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    public void RequestLoadRewardVideo()
    {
        // The request registers one test device id before building, and the ad unit comes from
        // App.Instance.ADs.RewardVideoID.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("D9C764FE6DF03C08E8EB7DCA51B6A052")
            .Build();

        this.rewardBasedAd.LoadAd(request, App.Instance.ADs.RewardVideoID);
    }

    public bool IsLoaded()
    {
        return this.rewardBasedAd.IsLoaded();
    }

    public void Show()
    {
        this.rewardBasedAd.Show();
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        owner.OnLoadedRewardAD();
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        owner.OnLoadFailRewardAD(args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        owner.OnOpenRewardAD();
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        owner.OnStartRewardAD();
    }

    public void HandleRewardBasedVideoCompleted(object sender, EventArgs args)
    {
        owner.HandleRewardBasedAdComplete();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        // The int cast truncates the amount, so a reward of 2.9 reaches the owner as 2.
        int amount = (int)args.Amount;
        owner.HandleRewardBasedAdRewarded(type, amount);
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        owner.HandleRewardBasedAdClosed();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        owner.HandleRewardBasedLeaveApplication();
    }
}
