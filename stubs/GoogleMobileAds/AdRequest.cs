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
        public static AdSize SmartBanner = new AdSize();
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
