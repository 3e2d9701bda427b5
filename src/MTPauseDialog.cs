/*
 * Pause menu dialog. Home and replay load scenes, continue runs the resume callback and then
 * closes, and another button opens the power-up shop dialog. The ad button appears half a second
 * after start. Watching a video shows a loading indicator until the ad manager answers, then
 * either grants a random reward and saves the player, or shows a localized failure tip.
 */
using System;
using BrideRia;
using UnityEngine;
using UnityEngine.UI;

public class MTPauseDialog : Dialog {
    public Action ActionResumeGame;
    public GameObject goADButton;
    public MTAwardTips awardTips;
    public GameObject buyPuPrefab;
    public GameObject canvas;
    public GameObject goAward;
    public Image imgAward;
    public Text textAward;
	public Sprite sprCoins;
    public Sprite sprDouble;
    public Sprite sprBomb;
    public Sprite sprFreeze;

    public override void OnStart () {
        base.OnStart();
        if (goADButton != null)
        {
            Invoke("AnimADButton", 0.5f);
        }
    }

    private void AnimADButton()
    {
        goADButton.SetActive(true);
    }

    public void OnHomeButton()
    {
        Game.LoadScene(Scene.HomeScene);
    }

    public void OnReplayButton()
    {
        Game.LoadScene(Scene.PlayScene);
    }

    public void OnContinueButton()
    {
        if (ActionResumeGame != null)
        {
            ActionResumeGame();
        }
        Close();
    }

    public void OnBuyPowerUpButton()
    {
        UI.ShowDialog(buyPuPrefab, canvas);
    }

    public void OnWatchADButton()
    {
    Dialog loading = UI.ShowIndicator();
    // A null or empty error means success. The reward is rolled by MTADAwardGenerator, not taken
    // from the callback's amount.
    Game.adManager.ShowVideo((error, amount)=> {
        loading.Close();
        if (string.IsNullOrEmpty(error))
        {
            // With the button hidden, this dialog offers no way to start another video.
            goADButton.SetActive(false);
            WatchADAward();
        }
        else
        {
            string strFailed = Game.languageManager.GetTextValue("Store_NO_AD");
            UI.ShowTips(strFailed);
        }
    });
    }

    void WatchADAward()
    {
        // Without an award panel, no reward is rolled or granted.
        if (goAward == null)
        {
            return ;
        }
        goAward.SetActive(true);

        MTADAwardGenerator.Type type;
        int amount;
        MTADAwardGenerator.GenerateAward(out type, out amount);

        if (type == MTADAwardGenerator.Type.Coins)
        {
            imgAward.sprite = sprCoins;
            Game.player.coins += amount;

        } else if (type == MTADAwardGenerator.Type.PuDoubleScore)
        {
            imgAward.sprite = sprDouble;
            // Power-up awards add one to the matching counter, matching their amount of 1, so the
            // label reads "+1".
            Game.player.itemDoubleAmount += 1;

        } else if (type == MTADAwardGenerator.Type.PuBomb)
        {
            imgAward.sprite = sprBomb;
            Game.player.itemBombAmount += 1;

        } else if (type == MTADAwardGenerator.Type.PuFreezeTime)
        {
            imgAward.sprite = sprFreeze;
            Game.player.itemClockAmount += 1;
        }
        textAward.text = string.Format("+{0}", amount);
        // Saved at once so the reward persists if the player then leaves the scene.
        Game.player.Save();
    }
    
}
