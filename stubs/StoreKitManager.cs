// Stands in for the StoreKit in-app purchase plugin (the iOS App Store): its manager object, which the
// shop creates under the name StoreKitManager and asks for the product list and for purchases. No store
// is reached here: the product list comes back, and a purchase is always answered unpaid (failed).
// Only a test's own call may set another answer.
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
	// The shop's method that receives the store's answer to a purchase.
	public string purchaseAnswer = "onPurchaseFailed";

	public virtual void requestProductData(GameObject shop)
	{
		shop.SendMessage("itemListRetrieved");
	}

	public virtual void purchaseProduct(GameObject shop)
	{
		shop.SendMessage(purchaseAnswer);
	}
}
