/*
 * Keeps a label in step with the player's coin count. It polls every frame and rewrites the text
 * only when the value differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MTCoinsText : MonoBehaviour {
    public Text coinsText;

    private int coins;

    void Start () {
        coins = Game.player.coins;
        UpdateText();
	}
	
	void Update () {
        if (coins != Game.player.coins) {
            coins = Game.player.coins;
            UpdateText();
		}
	}

    private void UpdateText()
    {
        coinsText.text = coins.ToString();
    }

}
