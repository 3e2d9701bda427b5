// Stand-in for UnityEngine.Social (Game Center): a synchronous, in-memory leaderboard for one local player.
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        // Reset by the host between runs, so created on first use.
        private static LocalUser user;
        // board id -> (user id -> best score)
        private static Dictionary<string, Dictionary<string, long>> boards;

        public static ILocalUser localUser
        {
            get
            {
                if (user == null)
                {
                    user = new LocalUser();
                }
                return user;
            }
        }

        // Keeps the local user's best score on the board.
        public static void ReportScore(long score, string board, System.Action<bool> callback)
        {
            if (board == null)
            {
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }
            if (boards == null)
            {
                boards = new Dictionary<string, Dictionary<string, long>>();
            }
            Dictionary<string, long> scores;
            if (!boards.TryGetValue(board, out scores))
            {
                scores = new Dictionary<string, long>();
                boards[board] = scores;
            }
            string userID = localUser.id;
            long best;
            if (!scores.TryGetValue(userID, out best) || score > best)
            {
                scores[userID] = score;
            }
            if (callback != null)
            {
                callback(true);
            }
        }

        // Calls back with the board's scores, highest first (rank 1); empty for an unknown board.
        public static void LoadScores(string board, System.Action<IScore[]> callback)
        {
            List<IScore> list = new List<IScore>();
            Dictionary<string, long> scores;
            if (boards != null && board != null && boards.TryGetValue(board, out scores))
            {
                foreach (KeyValuePair<string, long> pair in scores)
                {
                    list.Add(new Score(board, pair.Key, pair.Value));
                }
            }
            list.Sort((a, b) => a.value != b.value ? b.value.CompareTo(a.value) : string.CompareOrdinal(a.userID, b.userID));
            for (int i = 0; i < list.Count; i++)
            {
                ((Score)list[i]).rank = i + 1;
            }
            if (callback != null)
            {
                callback(list.ToArray());
            }
        }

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

            public string userName
            {
                get { return "Local Player"; }
            }

            public void Authenticate(System.Action<bool> callback)
            {
                authenticated = true;
                if (callback != null)
                {
                    callback(true);
                }
            }
        }

        private class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
            public string userID { get; private set; }
            public int rank { get; set; }

            public Score(string leaderboardID, string userID, long value)
            {
                this.leaderboardID = leaderboardID;
                this.userID = userID;
                this.value = value;
            }

            public override string ToString()
            {
                return leaderboardID + " #" + rank + " " + userID + " " + value;
            }
        }
    }
}
