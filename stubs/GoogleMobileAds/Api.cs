// Stand-in for googleads-mobile-unity 3.x (GoogleMobileAds.Api): no ad is ever loaded; LoadAd answers OnAdFailedToLoad.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        // Test devices only matter to a real ad server.
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance { get { return instance; } }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdCompleted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            // The failure is raised synchronously inside LoadAd, before it returns; the real SDK
            // requests an ad over the network and raises its load events later.
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: ads are not served here (ad unit " + adUnitId + ")." });
        }

        public bool IsLoaded()
        {
            return false;
        }

        public void Show()
        {
        }
    }
}
