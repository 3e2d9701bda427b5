/*
 * Debug IMGUI screen: one button posts a fixed score of 123 through the attached LeaderBoard
 * component, and the other loads top ranks and logs each entry.
 */
using BrideRia;
using UnityEngine;

public class LeaderBoardScene : BaseScene
{
	string msg = string.Empty;
	void OnGUI()
	{
		GUI.Label(new Rect(270, 50, 200, 80), msg);
		if (GUI.Button(new Rect(50, 50, 200, 80), "添加GameScore"))
		{
			LeaderBoard lb = this.GetComponent<LeaderBoard>();
			lb.PostScore(123, null);
		}
		if (GUI.Button(new Rect(50, 150, 200, 80), "Load"))
		{
			LeaderBoard lb = this.GetComponent<LeaderBoard>();
			lb.LoadTopRanks(scores => 
				{
					Debug.Log(scores);
					foreach (var item in scores)
					{
						Debug.Log(item);
					}
				});
		}
	}
}
