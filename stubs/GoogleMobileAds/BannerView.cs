// Stand-in for Google Mobile Ads' BannerView: a banner that loads at the next frame and only keeps a visible flag.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private bool loading;
        private bool loaded;
        private bool destroyed;

        public string AdUnitId { get; private set; }
        public AdSize Size { get; private set; }
        public AdPosition Position { get; private set; }

        // Whether the banner is shown (Show/Hide); nothing is drawn or printed.
        public bool Visible { get; private set; }

        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            AdUnitId = adUnitId;
            Size = size;
            Position = position;
            Visible = true;
        }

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

        public void Show()
        {
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
            Visible = false;
        }
    }
}
