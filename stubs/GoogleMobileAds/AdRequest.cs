// Stand-in for Google Mobile Ads' AdRequest, AdSize, AdPosition and CustomNativeTemplateAd: plain request and layout values.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        // A property, not a static field: the host resets static fields between runs.
        public static AdSize SmartBanner
        {
            get { return new AdSize(0, 0); }
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class CustomNativeTemplateAd
    {
    }
}
