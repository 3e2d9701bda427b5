using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace BrideRia
{
	/// <summary>
	/// Game Center: signs the local player in and caches the player's rank on each leaderboard.
	/// </summary>
	public class GCManager : MonoBehaviour
	{
		/// <summary>
		/// Raised whenever a board's rank has been (re)loaded.
		/// </summary>
		public System.Action actionOnLeaderboardChanged;

		private Dictionary<string, int> ranks = new Dictionary<string, int>();

		public override void OnStart()
		{
			base.OnStart();
			Social.localUser.Authenticate(success =>
			{
				Debug.LogFormat("GameCenter authenticated: {0}", success);
			});
		}

		/// <summary>
		/// The cached rank, 0 while none is known. The first ask for a board starts its load.
		/// </summary>
		public int GetRank(string board)
		{
			int rank;
			if (ranks.TryGetValue(board, out rank))
			{
				return rank;
			}
			// Marked as asked before loading: the load may answer at once and the change handler
			// asks again.
			ranks[board] = 0;
			LoadRank(board);
			return ranks[board];
		}

		public void ReportScore(string board, int score)
		{
			Social.ReportScore(score, board, success =>
			{
				Debug.LogFormat("Report score {0} to {1}: {2}", score, board, success);
				LoadRank(board);
			});
		}

		public void ShowLeaderboardUI()
		{
			Social.ShowLeaderboardUI();
		}

		private void LoadRank(string board)
		{
			Social.LoadScores(board, scores =>
			{
				int rank = 0;
				if (scores != null)
				{
					foreach (IScore score in scores)
					{
						if (score.userID == Social.localUser.id)
						{
							rank = score.rank;
						}
					}
				}
				ranks[board] = rank;
				if (actionOnLeaderboardChanged != null)
				{
					actionOnLeaderboardChanged();
				}
			});
		}
	}
}
