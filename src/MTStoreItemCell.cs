/*
 * Store cell bound by SetupStoreItem; an item whose key contains "AD" is paid for by a rewarded
 * video instead of a purchase. The video path credits the stored item once the callback's error is
 * null or empty. The purchase path credits the object handed back by the store manager. Each path
 * shows an award tip for the item's value.
 */
using BrideRia;
using UnityEngine;
using UnityEngine.UI;

public class MTStoreItemCell : UnityEngine.MonoBehaviour
{
	public StoreItem storeItem;
	public Text textAmount;
	public Text textPrice;
	public Image imgBtnBG;
	public Image imgWatchAD;
	public Sprite spriteADBG;
	public GameObject awardTipsPrefab;

	public void SetupStoreItem(StoreItem item)
	{
		storeItem = item;
		textAmount.text = storeItem.value.ToString();
		textPrice.text = storeItem.displayPrice;
		// AD items keep the watch-ad icon and hide the price; other items hide the icon.
		if (storeItem.key.Contains ("AD")) 
		{
			imgBtnBG.sprite = spriteADBG;
			textPrice.enabled = false;
		} 
		else {
			imgWatchAD.gameObject.SetActive (false);
		}
	}
	public void OnClick()
	{
		if (storeItem == null)
		{
			Debug.LogWarning("TODO: store item can't be null for one store item cell");
			return;
		}

		if (storeItem.key.Contains("AD"))
		{
            Dialog loading = UI.ShowIndicator(null);
            Game.adManager.ShowVideo(
                (error, amount) => 
                {
                    loading.Close();
                    if (string.IsNullOrEmpty(error))
                    {
                        Game.player.BuyStoreItem(storeItem);
                        MTAwardTips.ShowTips(awardTipsPrefab, storeItem.value, true);
                    }
                    else
                    {
                        var tips = Game.languageManager.GetTextValue("Store_NO_AD");
                        UI.ShowTips(tips);
                    }
                });
		}
		else
		{
			var indicator = UI.ShowIndicator (null);
			Game.storeManager.BuyProduct (storeItem, (obj, err) =>
				{
					indicator.Close ();
					// A null error and an empty error both count as success.
					if (err != null && !err.Equals (string.Empty))
					{
						Debug.Log (err);
						UI.ShowAlert(Game.languageManager.GetTextValue("Purchase_Failed"));
						return;
					}

					Game.player.BuyStoreItem (obj);
					MTAwardTips.ShowTips (awardTipsPrefab, storeItem.value, true);
				});
		}
	}
}
