using System.Collections.Generic;
using BrideRia;
using UnityEngine;

/// <summary>
/// The store table (Resources/Store.csv), the store dialog and paid purchases.
/// </summary>
public class StoreManager : BrideRia.MonoBehaviour
{
    public GameObject storeDlgPrefab;

    private CSVDataManager<StoreItem, string> table;

    public override void OnAwake()
    {
        base.OnAwake();
        table = new CSVDataManager<StoreItem, string>();
        table.Load("Store");
    }

    /// <summary>
    /// The items of one group, in table order.
    /// </summary>
    public List<StoreItem> GetItemsByGroup(int group)
    {
        return table.items.FindAll(item => item.group == group);
    }

    public void ShowStoreDlg()
    {
        UI.ShowDialog(storeDlgPrefab);
    }

    /// <summary>
    /// done gets the item and the billing error, null or empty when paid.
    /// </summary>
    public void BuyProduct(StoreItem item, System.Action<StoreItem, string> done)
    {
        Billing.Store.Purchase(item.key, error =>
        {
            done(item, error);
        });
    }
}
