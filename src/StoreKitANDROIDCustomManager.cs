/*
 * Connects the store manager to Google in-app billing on Android. Start subscribes to the plugin's
 * static events and calls GoogleIAB.init; billing support then starts an inventory query whose
 * result attaches SKU info and existing purchases to matching products. A purchase of a consumable
 * is consumed before PurchaseSuccessful is called, while a non-consumable succeeds at once.
 * Failures call PurchaseFailed with an empty product code. OnDestroy removes every handler that
 * Start added.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StoreKitANDROIDCustomManager : StoreKitCustomManager
{
	public enum STEP
	{
		wait,
		ok,
		nok
	}
	
	/// <summary>
	/// Billing readiness: wait until the plugin answers, ok once billing is supported or the
	/// inventory loads, nok on either failure.
	/// </summary>
	[HideInInspector]
	public STEP step;
	public string key;
	
	public override bool canBuy
	{
		get
		{
			// True as soon as billing is reported supported, even before the inventory query
			// returns.
			return step == STEP.ok;
		}
	}
	
	public override void Awake()
	{
		base.Awake();
	}
	
	void Start()
	{
		// listen to all events
		step = STEP.wait;
		
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		GoogleIAB.init(key);

	}
	
	#region StoreKitAndroid Event
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skuInfos ) {
		Debug.Log( "Android In App Inventory Query SUCCEEDED... " );
		string printMsg = "Inventory\n";
		for (int i = 0; i < skuInfos.Count; i++)
		{
			GoogleSkuInfo skuInfo = skuInfos[i];
			printMsg += "ID = " +skuInfo.productId+
				" title = "+skuInfo.title+
					" Descr = "+skuInfo.description+
					" Price = "+ skuInfo.price+
					" type = "+skuInfo.type+
				"\n";
			// Matched on storeCode; SKUs with no matching product are only logged.
			PRODUCT existingProduct = products.FirstOrDefault(arg => arg.storeCode == skuInfo.productId);
			if(existingProduct != null)
			{
				existingProduct.skuInfo = skuInfo;
			}
		}
		
		// Purchases the account already owns are attached to their products, which are matched by
		// store code.
		for (int i = 0; i < purchases.Count; i++)
		{			
			GooglePurchase purchase = purchases[i];
			PRODUCT existingProduct = products.FirstOrDefault(arg => arg.storeCode == purchase.productId);
			if(existingProduct != null)
			{
				existingProduct.googlePurchaseProduct = purchase;
			}
		}
		
		Debug.Log (printMsg);

		step = STEP.ok;
	}
	
	void queryInventoryFailedEvent( string error ) {
		Debug.Log( "Android In App Inventory Query FAILED... error = " + error );
		step = STEP.nok;
	}
	
	void billingSupportedEvent () {
		Debug.Log( "Android Billing Is Supported ... " );
		step = STEP.ok;
		
		// lets get our inventory and see whats it has!
		string[] storeCodesStr = storeCodes;
		string GOOG_ID = "Querying Inventory\n";
		foreach(string s in storeCodesStr)
		{
			GOOG_ID += s+"\n";
		}
		Debug.Log( GOOG_ID );
		GoogleIAB.queryInventory( storeCodesStr );
	}
	
	void billingNotSupportedEvent( string error ) {
		Debug.Log( "Android Billing Is Not Supported error = " + error );
	
		step = STEP.nok;
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase ) {
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		
		// Product/item successfully purchased!
		PRODUCT prod = GetProdFromStoreCode(purchase.productId);
		// Consumables are consumed first and credited in consumePurchaseSucceededEvent;
		// non-consumables are credited here.
		switch(prod.conso)
		{
			case CONSO_TYPE.consommable:
				GoogleIAB.consumeProduct( purchase.productId );
				break;
			case CONSO_TYPE.nonConsommable:
				PurchaseSuccessful( purchase.productId, string.Empty );
				break;
		}
	}
	
	void purchaseFailedEvent( string error ) {
		Debug.Log( "purchaseFailedEvent: " + error );
		// display error to the user
		PurchaseFailed( string.Empty, error );
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase ) {
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
				
		// Product/item successfully purchased and consumed
		 
		//ok do what we purchased here!
		PurchaseSuccessful( purchase.productId, string.Empty );
	}
	
	void consumePurchaseFailedEvent(string error) {
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		// display error
		PurchaseFailed( string.Empty, error );
	}
	#endregion
	
	#region StoreKit
	public override void RestoreAllTransactions ()
	{
	}
	
	public override PRODUCT StartPurchasing(string productCode)
	{
		// The base call resolves the product; the plugin purchase starts only when it returns one,
		// using the store code rather than productCode.
		PRODUCT prod = base.StartPurchasing( productCode );
		if(prod != null)
		{
			Debug.Log("Android purchaseProduct productCode = "+prod.storeCode);
			GoogleIAB.purchaseProduct( prod.storeCode );
		}
		return prod;
	}	
	#endregion
	
	void OnDestroy()
	{
		// The events are static, so these removals are needed to stop them calling into this
		// destroyed object.
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

		CancelInvoke();
	}
}
