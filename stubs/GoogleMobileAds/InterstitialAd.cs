// Stand-in for Google Mobile Ads' InterstitialAd: loads at the next frame; Show closes at once and needs a new load.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool loading;
        private bool loaded;
        private bool destroyed;

        public string AdUnitId { get; private set; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        // Marks the ad loaded and raises OnAdLoaded at the next frame.
        public void LoadAd(AdRequest request)
        {
            loading = true;
            AdEvents.Later(() =>
            {
                if (!loading || destroyed)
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

        // Plays the ad: it is used up, then OnAdClosed is raised. Does nothing when not loaded.
        public void Show()
        {
            if (!loaded || destroyed)
            {
                return;
            }
            loaded = false;
            AdEvents.Raise(OnAdClosed, this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            loading = false;
            loaded = false;
        }
    }
}
