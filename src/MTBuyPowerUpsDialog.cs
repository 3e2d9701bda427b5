/*
 * Dialog that buys three power-ups at once. Each frame it sums the prices of the three buyer
 * widgets and refreshes the total, button and background only when that sum changes. If the player
 * has enough coins, buying calls MTPlayer.BuyPowerUp for each type and resets the widgets.
 * Otherwise the store opens.
 */
using BrideRia;
using UnityEngine;
using UnityEngine.UI;

public class MTBuyPowerUpsDialog : Dialog {

    public MTPowerUpBuyer puDouble;
    public MTPowerUpBuyer puBomb;
    public MTPowerUpBuyer puFreeze;
    public Text textPrice;
    public Button btnBuy;
    public Image imgBtnBG;
    public Sprite sprBtnGreen;
    public Sprite sprBtnRed;
    public int price;

    public override void OnStart () {
        base.OnStart();
        // Starting at 0 makes any nonzero sum trigger a refresh on the first update.
        price = 0;
        UpdatePriceShow();
    }
	
	public override void OnUpdate () {
        base.OnUpdate();
        int p = puDouble.price + puBomb.price + puFreeze.price;
        if (price != p) {
            this.price = p;
            this.UpdatePriceShow();
        } 
	}

    private void UpdatePriceShow()
    {
        btnBuy.enabled = price > 0;
        textPrice.text = price.ToString();
        // Red means the total exceeds the player's coins. The background is only recomputed when
        // the price changes, not when coins change.
        imgBtnBG.sprite = price > Game.player.coins ? this.sprBtnRed : this.sprBtnGreen;
    }

    public void OnGetCoinsButton()
    {
        Game.storeManager.ShowStoreDlg();
    }

    public void OnBuyButton()
    {
        if (price == 0)
        {
            return;
        }
        if (price > Game.player.coins)
        {
            Game.storeManager.ShowStoreDlg();
        } else {
            Game.player.BuyPowerUp(puDouble.type, puDouble.buyAmount);
            Game.player.BuyPowerUp(puBomb.type, puBomb.buyAmount);
            Game.player.BuyPowerUp(puFreeze.type, puFreeze.buyAmount);
            puDouble.ResetAmount();
            puBomb.ResetAmount();
            puFreeze.ResetAmount();
        }
    }
        
}
