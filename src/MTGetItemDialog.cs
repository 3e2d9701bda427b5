/*
 * Purchase dialog for one power-up type and quantity. SetupInfo stores both and fills in the icon,
 * the "x N" amount, the price and a localized description. price is recomputed as MTPowerUp.Price
 * times amount on every read. Buying spends coins through MTPlayer when affordable, otherwise it
 * opens the store and keeps this dialog open. Buying and exiting both close the wrapped Dialog,
 * then run actionComplete.
 */
using System;
using BrideRia;
using UnityEngine;
using UnityEngine.UI;

public class MTGetItemDialog : UnityEngine.MonoBehaviour {
    public Action actionComplete;
    public Dialog dlg;
    public MTPowerUp.Type type;
    public int amount;
    public Image imgIcon;
    public Text textAmount;
    public Text textPrice;
    public Text textDesc;
    public Image imgBtnBG;
    public Sprite btnBGNoMoney;

    public int price
    {
        get
        {
            // Example: a unit price of 30 with amount 4 gives 120.
            return MTPowerUp.Price(type) * amount;
        }
    }

	
	void Start () {
        // This check runs only in Start, so type and amount should already be set. Coins gained
        // later do not restore the normal background.
        if (Game.player.coins < price)
        {
            imgBtnBG.sprite = btnBGNoMoney;
        }
	}

    public void SetupInfo(MTPowerUp.Type type, int amount)
    {
        this.type = type;
        this.amount = amount;
        this.imgIcon.sprite = GetSpriteByType();
        textAmount.text = string.Format("x {0}", this.amount.ToString());
        textPrice.text = price.ToString();
        textDesc.text = getItemDescText(type);
    }

    private string getItemDescText(MTPowerUp.Type type) {
        string langId = string.Empty;
        switch (type)
        {
            case MTPowerUp.Type.DoubleScore:
                langId = "Item_Double_Desc";
                break;
            case MTPowerUp.Type.Bomb:
                langId = "Item_Bomb_Desc";
                break;
            case MTPowerUp.Type.PauseTime:
                langId = "Item_Time_Desc";
                break;
            default:
                break;  
        }
        // An unmatched type leaves langId empty, and that is still passed to the language manager.
        return BrideRia.Game.languageManager.GetTextValue(langId);
    }

    private Sprite GetSpriteByType()
    {
        string resPath = string.Empty;
        switch (type)
        {
            case MTPowerUp.Type.DoubleScore:
                resPath = "Sprites/Buttons/bt_item_double";
                break;
            case MTPowerUp.Type.Bomb:
                resPath = "Sprites/Buttons/bt_item_bomb";
                break;
            case MTPowerUp.Type.PauseTime:
                resPath = "Sprites/Buttons/bt_item_clock";
                break;
            default:
                break;
        }
        Texture2D tex = Resources.Load(resPath) as Texture2D;
        if (tex == null)
        {
            return null;
        }
        // Builds a sprite covering the whole texture with a centered pivot. A missing texture
        // gives a null icon.
        return Sprite.Create(tex, new Rect(new Vector2(0, 0), new Vector2( tex.width, tex.height)), new Vector2(0.5f, 0.5f));
    }

    public void OnBuyButton()
    {
        if (Game.player.coins < price)
        {
            Game.storeManager.ShowStoreDlg();
        } else {
            Game.player.BuyPowerUp(type, amount);
            Close();
        }
    }
    public void OnExitButton()
    {
        Close();
    }

    private void Close()
    {
        dlg.Close();
        // Runs after closing, so the callback sees the dialog already closed.
        if (actionComplete != null)
        {
            actionComplete();
        }
    }

}
