/// <summary>
/// Receives a purchase's outcome, success or failure, by product id.
/// </summary>
public interface IGSSInAppPurchases {

	void PurchaseSuccessful (string id);

	void PurchaseFailed (string id);
}
