// Stand-in for the UM_InAppPurchaseManager billing service: no store here, so it always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppPurchaseManager
{
    static readonly UM_InAppPurchaseManager _instance = new UM_InAppPurchaseManager();

    public static UM_InAppPurchaseManager instance
    {
        get { return _instance; }
    }

    public bool IsInited { get; private set; }

    static HashSet<string> purchased = new HashSet<string>();

    public void Init()
    {
        IsInited = true;
    }

    /// <summary>
    /// Nothing is bought unless a test marked the product; the store, not the game, keeps it.
    /// </summary>
    public bool IsProductPurchased(string productId)
    {
        return purchased.Contains(productId);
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
        purchased.Add(productId);
    }
}
