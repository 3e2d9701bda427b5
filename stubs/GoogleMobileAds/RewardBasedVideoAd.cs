// Stand-in for Google Mobile Ads' RewardBasedVideoAd: a singleton video that loads at the next frame and always pays on Show.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        // Reset by the host between runs, so created on first use.
        private static RewardBasedVideoAd instance;

        private bool loading;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        private RewardBasedVideoAd()
        {
        }

        // Marks the video loaded and raises OnAdLoaded at the next frame; loads never fail here.
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loading = true;
            AdEvents.Later(() =>
            {
                if (!loading)
                {
                    return;
                }
                loading = false;
                loaded = true;
                AdEvents.Raise(OnAdLoaded, this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Plays the whole video at once: OnAdStarted, OnAdRewarded ("coins", 1), OnAdClosed.
        // The video is used up. Does nothing when not loaded.
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            AdEvents.Raise(OnAdStarted, this, EventArgs.Empty);
            AdEvents.Raise(OnAdRewarded, this, new Reward { Type = "coins", Amount = 1 });
            AdEvents.Raise(OnAdClosed, this, EventArgs.Empty);
        }
    }
}
