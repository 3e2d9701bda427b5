/*
 * Runs a round: a ready-go mark appears at 0.1s, and at 2.5s it is destroyed, the board loads its
 * tiles, and the score labels subscribe to the board's statistic events. A null mark therefore
 * signals that play has started, which OnPauseButton checks before pausing the board and opening
 * the pause dialog.
 */
using BrideRia;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
public class PlayScene : BaseScene
{
	public MTBoard board;
	public Canvas canvas;
	public Text textScore;
	public Text textBestScore;
	public GameObject pausePrefab;
    public GameObject pauseADPrefab;
    public GameObject goMarkReadyGo;
  	public GameObject comboPrefab;
	public GameObject flyScorePrefab;

	private string txtBest = "Best:";

	public override void OnStart()
	{
		base.OnStart();
		txtBest = Game.languageManager.GetTextValue("Text_Best:");
        Invoke("EnterStateReady", 0.1f);   // show ready go
        Invoke("EnterStatePlay", 2.5f);		// left state ready, play game

        // Fills the labels before play starts, while no handler is subscribed yet.
        OnStatisticChanged(0, 0);
        Game.adManager.ShowBanner(true);
	}

	void OnDestroy()
	{
		// Removing a handler that was never added does nothing, so leaving before play starts is
		// covered.
		board.gameStat.EventStatisticChanged -= OnStatisticChanged;
	}

	void OnStatisticChanged(int addScore, int combo)
	{
		textScore.text = board.gameStat.score.ToString();
		textBestScore.text = txtBest + board.gameStat.bestScore.ToString();

        if (combo > 0)
        {
            GameObject comboGo = Instantiate<GameObject>(comboPrefab);
            comboGo.SetActive(true);
            Combo comboCmpt = comboGo.GetComponent<Combo>();
            // The effect gets combo minus one: a combo of 1 calls ShowCombo(0).
            comboCmpt.ShowCombo(combo-1);
        }
       
	}

    void EnterStateReady()  // Enter 3,2,1,GO!
    {
        goMarkReadyGo.SetActive(true);
    }

	void EnterStatePlay()
	{
        Destroy(goMarkReadyGo);
        goMarkReadyGo = null;

		board.LoadTiles ();
        board.gameStat.EventStatisticChanged += OnStatisticChanged;
        OnStatisticChanged(0, 0);
	}

	public void OnPauseButton()
	{
        if (goMarkReadyGo != null)
            return;

		board.PauseGame();
		var dialog = UI.ShowDialog(pauseADPrefab, null);
		var dlgPause = dialog as MTPauseDialog;
		dlgPause.ActionResumeGame = () => 
		{
			board.ResumeGame();
		};
	}

	public void OnRemoveDeadTilesButton()
	{
		if (board.RemoveAllDeadTiles())
		{
			UI.ShowTips("Remove Dead Tiles Success!");
		}
		else
		{
			UI.ShowTips("No Dead Tiles!");
		}


	}

    
}
