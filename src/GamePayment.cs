using UnityEngine;

/// <summary>
/// In-app purchases through UM_InAppPurchaseManager. Product IDs are level names, bird names,
/// slot payment IDs and "pmt_remove_ads".
/// </summary>
public class GamePayment : MonoBehaviour
{
    public void Init()
    {
        UM_InAppPurchaseManager.instance.Init();
    }

    public bool IsProductPurchased(string id)
    {
        return UM_InAppPurchaseManager.instance.IsProductPurchased(id);
    }

    /// <summary>
    /// The buyers hear of the purchase only when it succeeds.
    /// </summary>
    public void PurchaseProduct(string id, IPurchasable[] buyers)
    {
        UM_InAppPurchaseManager.instance.Purchase(id, delegate(string productId, bool bought)
        {
            if (!bought)
            {
                Debug.Log("Purchase of " + productId + " not completed.");
                return;
            }
            foreach (IPurchasable buyer in buyers)
                buyer.OnPaymentFinished();
        });
    }
}
