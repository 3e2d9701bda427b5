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
    /// Left empty, so the placeholder rank stays as shown.
    /// </summary>
    void RequestRank()
    {
    }

}
