using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// ADManager ignores Type and Amount; its callers receive 1 after a rewarded video, and 0 with an error when it is closed first.
    /// </summary>
    public class Reward : System.EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        /// <summary>
        /// ADManager never forwards this; callers receive only "error".
        /// </summary>
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : System.EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
