/*
 * Unity component holding a public product ID constant; its Start and Update are empty.
 */
using UnityEngine;

public class GamePurchase : MonoBehaviour
{
    public const string NON_CONSUMABLE_PRODUCT_ID = "NonConsumableExample";
    
    void Start()
    {
    }

    private void Update()
    {
    }
}
