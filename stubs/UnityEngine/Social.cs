// Stand-in for UnityEngine.Social (Game Center): a synchronous, in-memory leaderboard for one local player.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static LocalUser user = new LocalUser();
        // board id -> (user id -> best score)
        private static Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        // Keeps the local user's best score on the board.
        public static void ReportScore(long score, string board, System.Action<bool> callback)
        {
            Dictionary<string, long> scores;
            if (!boards.TryGetValue(board, out scores))
            {
                scores = boards[board] = new Dictionary<string, long>();
            }
            long best;
            if (!scores.TryGetValue(user.id, out best) || score > best)
            {
                scores[user.id] = score;
            }
            if (callback != null)
            {
                callback(true);
            }
        }

        // Calls back with the board's scores, highest first (rank 1); empty for an unknown board.
        public static void LoadScores(string board, System.Action<IScore[]> callback)
        {
            Dictionary<string, long> scores;
            if (!boards.TryGetValue(board, out scores))
            {
                scores = new Dictionary<string, long>();
            }
            int rank = 0;
            callback(scores.OrderByDescending(pair => pair.Value)
                .Select(pair => (IScore)new Score { leaderboardID = board, userID = pair.Key, value = pair.Value, rank = ++rank })
                .ToArray());
        }

        /// <summary>
        /// Only writes a log line in this stub, where Unity asks the active social platform to open
        /// its leaderboard view.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard UI opened");
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public string id
            {
                get { return "local"; }
            }

            /// <summary>
            /// Always succeeds at once and sets authenticated in this stub, while in Unity the
            /// result comes from the active platform and can be false.
            /// </summary>
            public void Authenticate(System.Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        private class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
            public string userID { get; set; }
            public int rank { get; set; }

            public override string ToString()
            {
                return leaderboardID + " #" + rank + " " + userID + " " + value;
            }
        }
    }
}
