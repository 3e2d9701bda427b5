// Stand-in for Google Mobile Ads' RewardBasedVideoAd: a singleton video that loads at the next frame and pays on Show, unless a test has the player close it first.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : AdClient
    {
        // Reset by the host between runs, so created on first use.
        private static RewardBasedVideoAd instance;

        // Reset to false by the host between runs. Only a test's own call sets it: the player then
        // closes each video before it pays.
        private static bool skipped;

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

        public static void SetSkippedForTests(bool skipped)
        {
            RewardBasedVideoAd.skipped = skipped;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        // Plays the whole video at once: OnAdStarted, OnAdRewarded ("coins", 1) unless skipped, OnAdClosed.
        // The video is used up. Does nothing when not loaded.
        public void Show()
        {
            if (Use())
            {
                Raise(OnAdStarted, EventArgs.Empty);
                if (!skipped)
                {
                    Raise(OnAdRewarded, new Reward { Type = "coins", Amount = 1 });
                }
                Raise(OnAdClosed, EventArgs.Empty);
            }
        }
    }
}
