// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready, and every shown ad is watched to the end.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        // The ad "plays" until the next frame, then reports Finished.
        public static void Show(string placementId, ShowOptions options)
        {
            if (options == null || options.resultCallback == null)
            {
                return;
            }
            System.Action<ShowResult> callback = options.resultCallback;
            Engine.Post(() => callback(ShowResult.Finished));
        }
    }
}
