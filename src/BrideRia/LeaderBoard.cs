using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace BrideRia
{
	/// <summary>
	/// Posts to and reads one Game Center leaderboard.
	/// </summary>
	public class LeaderBoard : MonoBehaviour
	{
		public string boardID = "LeaderboardDrop";

		/// <summary>
		/// done may be null.
		/// </summary>
		public void PostScore(int score, System.Action<bool> done)
		{
			Social.ReportScore(score, boardID, success =>
			{
				Debug.LogFormat("Post score {0} to {1}: {2}", score, boardID, success);
				if (done != null)
				{
					done(success);
				}
			});
		}

		public void LoadTopRanks(System.Action<IScore[]> done)
		{
			Social.LoadScores(boardID, done);
		}
	}
}
