/*
 * Fills typed fields from one store table row, a Hashtable of column name to cell text; the key
 * also serves as the billing product id.
 */
using System.Collections;
using BrideRia;

/// <summary>
/// One row of Resources/Store.csv.
/// </summary>
public class StoreItem : ICSVDataObject<string>
{
    public string key;
    public int group;
    public int value;
    public string valueType;
    public string displayPrice;

    public void LoadFromRow(Hashtable row)
    {
        key = (string)row["key"];
        // int.Parse throws when the cell is missing or is not a whole number.
        group = int.Parse((string)row["group"]);
        value = int.Parse((string)row["value"]);
        valueType = (string)row["valueType"];
        displayPrice = (string)row["displayPrice"];
    }

    public string GetKey()
    {
        return key;
    }
}
