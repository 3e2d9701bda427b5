// Stand-in for Google Mobile Ads' InterstitialAd: loads at the next frame; Show closes at once and needs a new load.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd : AdClient
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        // Plays the ad: it is used up, then OnAdClosed is raised. Does nothing when not loaded.
        public void Show()
        {
            if (Use())
            {
                Raise(OnAdClosed, EventArgs.Empty);
            }
        }
    }
}
