/*
 * Shows the end-of-game results from the static parameters, and falls back to the inspector's test
 * values when none were set. OnStart staggers three timed steps: the score count-up at 1s, the
 * gift at 2.5s and the button area at 3s. A positive coin award shows a gift panel. Tapping it
 * opens a larger gift, and after 1.5s the next finger-up runs the award, which credits and saves
 * the coins and then may offer a rewarded ad. A finished ad grants a generated coin or power-up
 * award.
 */
using BrideRia;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;



public class GameOverScene : BaseScene
{
	[System.Serializable]
	public class Parameters
	{
		public int score = 2000;
		public int bestScore = 3000;
		public int awardCoins = 200;
	}
	
	public Parameters testParameters;
	public static Parameters parameters;

	public GameObject GoBestScoreMark;
	public Text textScore;
	public Text textBest;
	public Text textEarnCoins;
	public GameObject goAwardCoins;
	public GameObject goAwardPowerUp;
	public GameObject panelGift;
	public GameObject goADButton;
	public GameObject goButtonArea;
	public GameObject panelBigGift;
	public Text textGiftCoins;
	public Image imgPuIcon;
	public Sprite sprDoubleScore;
	public Sprite sprBomb;
	public Sprite sprFreezeTime;

	public override void OnStart()
	{
		base.OnStart();
		if (parameters == null)
			parameters = testParameters;

 		Invoke("AniScore", 1f); // create since game over
		Invoke("AniGift", 2.5f);	// create since score counter finished
        Invoke("AniButtons", 3f);   // create since throw sheet up

		textGiftCoins.text = string.Format("+{0}", parameters.awardCoins); // set the award coins label
		Game.audioManager.StopBG();
	}

	void AniScore()
	{
		textBest.text = parameters.bestScore.ToString();

		NumberRolling scoreRolling = textScore.GetComponent<NumberRolling>();	// score number rolling effect
		NumberRolling bestRolling = textBest.GetComponent<NumberRolling>();	// best score number rolling effect

        AudioSource voice = textScore.GetComponent<AudioSource>();

        scoreRolling.startNumber = 0;
        scoreRolling.duration = 1f;

        // Only a strictly higher score counts as a new best. The count-up is split at the old
        // best, so the best label starts rolling when the score reaches it.
        if (parameters.score > parameters.bestScore)
        {
            scoreRolling.endNumber = parameters.bestScore;
			// This must run before the next line rescales the score duration, so that the two
			// phases share the original 1s. With score 4000 and best 3000, the first phase takes
			// 0.75s and the second 0.25s.
			bestRolling.duration = scoreRolling.duration * (1f - (float)parameters.bestScore / parameters.score);
            scoreRolling.duration *= (float)parameters.bestScore / parameters.score;
            scoreRolling.Run();
            scoreRolling.OnFinished = delegate ()
            {
				scoreRolling.startNumber = parameters.bestScore;
                scoreRolling.endNumber = parameters.score;
                scoreRolling.duration = bestRolling.duration;
				// Cleared before the second Run so that the end of the second phase does not start
				// this handler again.
				scoreRolling.OnFinished = null;
				scoreRolling.Run();

				bestRolling.startNumber = parameters.bestScore;
                bestRolling.endNumber = parameters.score;
                bestRolling.Run();
                bestRolling.OnFinished = delegate () 
                {
                    showBestMark();
                };
            };

        }
        else
        {
            scoreRolling.endNumber = parameters.score;
			scoreRolling.Run();
        }
        voice.Play();
	}

	void AniGift()
	{
		// With no coins to award, the gift panels are skipped and the award runs at once.
		if (parameters.awardCoins > 0)
		{
			panelGift.SetActive (true);
		} else {
			AniAwards ();
		}
	}
	void AniAwards()
	{
		// Unsubscribing first makes the award run once per finger-up subscription. When AniGift
		// calls this directly there is no handler, and the removal does nothing.
		LeanTouch.OnFingerUp -= OnFingerUp;
		panelBigGift.SetActive (false);

		goAwardCoins.SetActive (true);
		NumberRolling numberRoll = goAwardCoins.GetComponentInChildren<NumberRolling> ();
		numberRoll.startNumber = 0;
		numberRoll.endNumber = parameters.awardCoins;
		numberRoll.duration = 0.5f;
		numberRoll.Run ();

        Invoke("ShowAD", 0.5f);

		Game.player.coins += parameters.awardCoins;
		Game.player.Save ();
	}

	void ShowAD()
	{
        if (AD.IsReady)
        {
            goADButton.SetActive(true);
        }

	}

	void AniButtons()
	{
		goButtonArea.SetActive (true);
	}

	void showBestMark()
	{
		GoBestScoreMark.SetActive (true);
	}

	void AniShowBigGift()
	{
		panelBigGift.SetActive (true);
		// Touches on the big gift do nothing until ListenFingerUp subscribes 1.5s later.
		Invoke ("ListenFingerUp", 1.5f);
	}

	void ListenFingerUp()
	{
		LeanTouch.OnFingerUp += OnFingerUp;
	}

	public void OnGetAwardButton()
	{
		panelGift.SetActive (false);
		AniShowBigGift ();
	}
	
	public void OnWatchADButton()
	{
        // The button is hidden right after the request. A skipped or failed result shows it again,
        // while a finished one leaves it hidden after granting the award.
        AD.showAwardAD(result =>
        {
            switch (result)
            {
              case ShowResult.Finished:
                    WatchADAward();
                    break;

              case ShowResult.Skipped:
					// We do not give any reward if the user skips the ad.
					goADButton.SetActive (true);
                    break;

              case ShowResult.Failed:
					UI.ShowTips("Failed to watch AD");
					goADButton.SetActive (true);
                    break;
            }
        });
        goADButton.SetActive(false);
	}

	public void OnHomeButton()
	{
		Game.LoadScene (Scene.HomeScene);
		Game.audioManager.PlayBG();
	}

	public void OnReplayButton()
	{
		Game.LoadScene (Scene.PlayScene);
        Game.audioManager.PlayBG();
    }

	public void OnMoreGameButton()
	{
		Game.promoteManager.PopoutNext ();
	}

	public void OnFingerDown(LeanFinger finger)
	{

	}

	public void OnFingerUp(LeanFinger finger)
	{
		AniAwards ();
	}

	void WatchADAward()
	{
		MTADAwardGenerator.Type type;
		int value;

		MTADAwardGenerator.GenerateAward(out type, out value);
		if (type == MTADAwardGenerator.Type.Coins)
		{
			Game.player.coins += value;
			Game.player.Save();

			NumberRolling numberRoll = goAwardCoins.GetComponentInChildren<NumberRolling>();
			// Continues the coin counter from where the earlier award stopped: after a 200-coin
			// award and a 50-coin ad award, it rolls from 200 to 250 over 1s.
			numberRoll.startNumber = numberRoll.endNumber;
			numberRoll.endNumber += value;
			numberRoll.duration = 1;
			numberRoll.Run();

			Debug.Log("The ad was successfully shown.");
		}
		else
		{
			// Each power-up branch adds exactly one item of that kind and saves, while the label
			// shows the generated value.
			goAwardPowerUp.SetActive(true);

			if (type == MTADAwardGenerator.Type.PuDoubleScore)
			{
				imgPuIcon.sprite = sprDoubleScore;
				Game.player.itemDoubleAmount += 1;
			}
			else if (type == MTADAwardGenerator.Type.PuBomb)
			{
				imgPuIcon.sprite = sprBomb;
				Game.player.itemBombAmount += 1;
			}
			else if (type == MTADAwardGenerator.Type.PuFreezeTime)
			{
				imgPuIcon.sprite = sprFreezeTime;
				Game.player.itemClockAmount += 1;
			}

			Game.player.Save();
			goAwardPowerUp.GetComponent<Text>().text = string.Format("+{0}", value);
		}
		
	}
}
