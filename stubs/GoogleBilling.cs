// Stand-in for the Google in-app billing plugin: billing is supported, the inventory holds no
// purchase, and a purchase fails as unpaid unless a test's own call has set the stand-in to pay.
// Events are raised at once, on the caller's thread.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId;
	public string orderId;
	public override string ToString() { return "<GooglePurchase> productId: " + productId + ", orderId: " + orderId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string description;
	public string price;
	public string type;
}

public static class GoogleIABManager
{
	// billingNotSupportedEvent and queryInventoryFailedEvent are subscribed to but never raised:
	// billing is always supported here.
#pragma warning disable CS0067
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0067

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void InventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void ConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

public static class GoogleIAB
{
	static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
	static int orders;

	/// <summary>Only a test sets this; while false every purchase fails as unpaid.</summary>
	public static bool testPaysPurchases;

	public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus) infos.Add(new GoogleSkuInfo { productId = sku, title = sku, description = string.Empty, price = string.Empty, type = "inapp" });
		GoogleIABManager.InventorySucceeded(new List<GooglePurchase>(owned.Values), infos);
	}

	public static void purchaseProduct(string sku)
	{
		if (!testPaysPurchases) { GoogleIABManager.PurchaseFailed("unpaid: " + sku); return; }
		GooglePurchase purchase = new GooglePurchase { productId = sku, orderId = "order-" + (++orders) };
		owned[sku] = purchase;
		GoogleIABManager.PurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase;
		if (!owned.TryGetValue(sku, out purchase)) { GoogleIABManager.ConsumeFailed("not owned: " + sku); return; }
		owned.Remove(sku);
		GoogleIABManager.ConsumeSucceeded(purchase);
	}
}
