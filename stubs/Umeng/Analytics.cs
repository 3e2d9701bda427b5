// Stand-in for the Umeng analytics SDK: every call is only printed.
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.LogFormat("Umeng: StartWithAppKeyAndChannelId {0} {1}", appKey, channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Debug.LogFormat("Umeng: SetLogEnabled {0}", value);
        }
    }

    public class GA : Analytics
    {
        public static void StartLevel(string level)
        {
            Debug.LogFormat("Umeng: StartLevel {0}", level);
        }

        public static void FinishLevel(string level)
        {
            Debug.LogFormat("Umeng: FinishLevel {0}", level);
        }
    }
}
