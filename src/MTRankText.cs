using UnityEngine;
using UnityEngine.UI;

public class MTRankText : MonoBehaviour {
    public enum BoardID {
        LeaderboardDrop,
        LeaderboardPop
    }

    public BoardID boardID;
	public Text textRank;
	public string rankText = "世界排名:";
	private bool haveGetRank;

	/// <summary>
	/// The localised label replaces the field default before "--" is shown as the placeholder rank.
	/// </summary>
	void Start () {
        rankText = BrideRia.Game.languageManager.GetTextValue("HomeTextWorldRank");
        textRank.text = rankText + "--";
		RequestRank();
	}

	void GetRank() {
	}

    /// <summary>
    /// Shows the board's rank from the leaderboard manager once it is 1 or more; until then the
    /// placeholder stays.
    /// </summary>
    void RequestRank()
    {
        int rank = Game.gcManager.GetRank(System.Enum.GetName(typeof(BoardID), boardID));
        if (rank >= 1)
            textRank.text = rankText + rank;
    }

}
