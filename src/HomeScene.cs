/*
 * Home menu that shows the player's rank on the drop and pop leaderboards under a localized label,
 * and routes the mode, tutorial, store and rank buttons. Either mode button sends a first-time
 * player to the tutorial scene with the matching entry type; otherwise it sets Game.model and
 * loads PlayScene.
 */
using BrideRia;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class HomeScene : BaseScene
{
	public GameObject buyPuPrefab;
    public GameObject canvas;

    public Text textDropRank;
    public Text textPopRank;

	public string rankText = "世界排名:";

	public override void OnStart()
	{
		base.OnStart();

		rankText = Game.languageManager.GetTextValue("HomeTextWorldRank");

        UpdateRankText();
        // Plain assignment replaces any earlier handler. OnDestroy clears it, so that later
        // leaderboard changes do not write to this scene's destroyed labels.
        Game.gcManager.actionOnLeaderboardChanged = () =>
        {
            UpdateRankText();
        };

        Game.adManager.ShowBanner(false);
	}

	void OnDestroy()
	{
		// Opened directly, the scene is left before any manager exists.
		if (Game.gcManager != null)
		{
			Game.gcManager.actionOnLeaderboardChanged = null;
		}
	}

	public void OnDropModelButton()
	{
		if (Game.player.isFirstGame)
		{
			TutScene.enterType = TutScene.EnterType.FirstGameDropModel;
			UnityEngine.SceneManagement.SceneManager.LoadScene("TutScene");
			return;
		}

		Game.model = Game.Model.Drop;
		UnityEngine.SceneManagement.SceneManager.LoadScene(typeof(PlayScene).Name);
	}

	public void OnPopModelButton()
	{
		if (Game.player.isFirstGame)
		{
			TutScene.enterType = TutScene.EnterType.FirstGamePopModel;
			UnityEngine.SceneManagement.SceneManager.LoadScene("TutScene");
			return;
		}

		Game.model = Game.Model.Pop;
		UnityEngine.SceneManagement.SceneManager.LoadScene(typeof(PlayScene).Name);
	}

	public void OnMoreGameButon()
	{
		Game.promoteManager.PopoutNext();
	}

	public void OnShareButton()
	{
		UI.ShowAlert("TODO: Enter share scene");
	}

	public void OnSoundButton()
	{
		UI.ShowAlert("TODO: Control sound");
	}

	public void OnRankButton()
	{
		Game.gcManager.ShowLeaderboardUI ();
	}

	public void OnStoreButton()
	{
		Game.storeManager.ShowStoreDlg();
	}

	public void OnTutButton()
	{
		TutScene.enterType = TutScene.EnterType.NormalTut;
		UnityEngine.SceneManagement.SceneManager.LoadScene("TutScene");
	}

	public void OnBuyPowerUpsButton()
	{
		UI.ShowDialog(buyPuPrefab, canvas);
	}

    void UpdateRankText()
    {
        // Ranks below 1 show as "--": rank 0 gives the label followed by "--", and rank 12 gives
        // the label followed by 12.
        textDropRank.text = rankText + (Game.gcManager.GetRank("LeaderboardDrop") < 1 ? "--" : Game.gcManager.GetRank("LeaderboardDrop").ToString());
        textPopRank.text = rankText + (Game.gcManager.GetRank("LeaderboardPop") < 1 ? "--" : Game.gcManager.GetRank("LeaderboardPop").ToString());
    }
}
