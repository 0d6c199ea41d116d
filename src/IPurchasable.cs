/// <summary>
/// Whatever waits for a purchase made through GamePayment; OnPaymentFinished is called only when
/// the product was bought.
/// </summary>
public interface IPurchasable
{
    void OnPaymentFinished();
}
