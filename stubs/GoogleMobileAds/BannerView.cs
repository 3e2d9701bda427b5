// Stand-in for Google Mobile Ads' BannerView: a banner that loads at the next frame and only keeps a visible flag.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class BannerView : AdClient
    {
        // Whether the banner is shown; nothing is drawn or printed.
        public bool Visible { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }
    }
}
