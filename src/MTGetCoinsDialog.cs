/*
 * Fills a content container on Start, creating one cell for each store item in group 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class MTGetCoinsDialog : MonoBehaviour {
    public RectTransform content;
    public GameObject itemCellPrefab;

	void Start () {
        List<StoreItem> items = Game.storeManager.GetItemsByGroup(1);
        foreach (var item in items)
        {
            var goCell = GameObject.Instantiate(itemCellPrefab);
            MTStoreItemCell cell = goCell.GetComponent<MTStoreItemCell>();
            cell.SetupStoreItem(item);
            goCell.transform.SetParent(content);
            RectTransform rt = goCell.GetComponent<RectTransform>();
            // SetParent keeps world scale by default, so the scale is reset to 1 after reparenting
            // to avoid a distorted cell.
            rt.localScale = new Vector3(1, 1, 1);
        }
	}
	
	void Update () {
		
	}
}
