// Stand-in for the UM_InAppPurchaseManager billing service: no store here, so it always answers unpaid.
using System;
using UnityEngine;

public class UM_InAppPurchaseManager
{
    static readonly UM_InAppPurchaseManager _instance = new UM_InAppPurchaseManager();

    public static UM_InAppPurchaseManager instance
    {
        get { return _instance; }
    }

    public bool IsInited { get; private set; }

    public void Init()
    {
        IsInited = true;
    }

    /// <summary>
    /// Nothing is bought unless a test marked the product (kept in PlayerPrefs, so it lasts across restarts
    /// and PlayerPrefs.DeleteAll forgets it).
    /// </summary>
    public bool IsProductPurchased(string productId)
    {
        return PlayerPrefs.GetInt(PurchasedKey(productId), 0) == 1;
    }

    public void Purchase(string productId, Action<string, bool> onResult)
    {
        bool bought = IsProductPurchased(productId);
        Debug.Log("Purchase of " + productId + (bought ? ": bought" : ": failed, unpaid"));
        if (onResult != null)
        {
            onResult(productId, bought);
        }
    }

    /// <summary>
    /// Only tests call this: marks the product bought.
    /// </summary>
    public void SetPurchasedForTest(string productId)
    {
        PlayerPrefs.SetInt(PurchasedKey(productId), 1);
    }

    static string PurchasedKey(string productId)
    {
        return "UM_purchased_" + productId;
    }
}
