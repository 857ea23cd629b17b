using UnityEngine;

/// <summary>
/// Starts a store purchase of productCode, and does nothing when no store manager exists.
/// </summary>
public class SimpleInAppPurchaseAction: MonoBehaviour_CustomBase {
	public string productCode = string.Empty;
	
	public void PurchaseProduct()
	{
		if(StoreKitCustomManager.manager != null)
		{
			StoreKitCustomManager.manager.StartPurchasing(productCode);
		}
	}
}
