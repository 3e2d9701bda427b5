/*
 * One purchase row where the player picks a quantity from 0 to 100. The price is the unit price
 * times that quantity, e.g. Bomb at 200 times 3 gives 600. The quantity text is grey at 0 and
 * coloured above it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MTPowerUpBuyer : MonoBehaviour
{
	public MTPowerUp.Type type;
	public Text textPrice;
	public Text textCurAmount;
	public Text textBuyAmount;
	public int buyAmount; 

	protected Color ColorMin = new Color(0.5882353f, 0.5882353f, 0.5882353f);
	protected Color ColorNew = new Color(0.01960784f, 0.254902f, 0.3607843f);

	public int price
	{
		get 
		{
			return MTPowerUp.Price(type) * buyAmount;
		}
	}

	void Start()
	{
		textPrice.text = MTPowerUp.Price(type).ToString(); // power up's price unchanged.
		UpdateAmountText();
	}

	void UpdateAmountText()
	{
		textCurAmount.text = string.Format("x {0}", Game.player.PowerUpAmount(type));
		textBuyAmount.text = buyAmount.ToString();

		textBuyAmount.color = (buyAmount > 0) ? ColorNew : ColorMin;
	}

	public void ResetAmount()
	{
		buyAmount = 0;
		UpdateAmountText();
	}

	public void OnSubButton()
	{
		if (buyAmount > 0)
		{
			buyAmount -= 1;
		}
		UpdateAmountText();
	}

	public void OnAddButton()
	{
		if (buyAmount < 100)
		{
			buyAmount += 1;
		}
        UpdateAmountText();
	}

}
