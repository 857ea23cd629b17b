/*
 * Holds the products on sale and the purchase bookkeeping a platform store subclass builds on.
 * StartPurchasing checks that the store can sell and looks up the product by its game code; the
 * subclass then asks its store and calls PurchaseSuccessful or PurchaseFailed with the answer. A
 * success is matched back by store code and raises onSuccessfulPurchaseEvent with the game code
 * and gain. The first instance becomes the static manager and survives scene loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Base of the store managers: the products on sale and the purchase flow a platform store
/// completes. One persistent instance.
/// </summary>
public abstract class StoreKitCustomManager : MonoBehaviour_CustomBase {
	public enum CONSO_TYPE {
		consommable,
		nonConsommable
	}

	[Serializable]
	public class PRODUCT {
		public string code;
		public string storeCode;
		public CONSO_TYPE conso;
		public int gain;
		public GoogleSkuInfo skuInfo;
		public GooglePurchase googlePurchaseProduct;
	}

	public static StoreKitCustomManager manager { get; protected set; }

	public List<PRODUCT> products = new List<PRODUCT>();

	/// <summary>
	/// One entry per product in list order, duplicates kept, as a new array on each read.
	/// </summary>
	public string[] storeCodes {
		get { return products.Select(prod => prod.storeCode).ToArray(); }
	}

	public delegate void OnSuccessfulPurchase(string productCode, int gain);
	public event OnSuccessfulPurchase onSuccessfulPurchaseEvent;

	public virtual void Awake() {
		if (manager == null) {
			manager = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Debug.LogError("More than one StoreKitCustomManager, destroying this one.");
			Destroy(this);
		}
	}

	/// <summary>
	/// Always true in this base; a subclass overrides it to refuse purchases.
	/// </summary>
	public virtual bool canBuy {
		get { return true; }
	}

	public PRODUCT GetProdFromCode(string productCode) {
		// The first product with that code wins; null when none matches.
		return products.FirstOrDefault(prod => prod.code == productCode);
	}

	public PRODUCT GetProdFromStoreCode(string storeCode) {
		return products.FirstOrDefault(prod => prod.storeCode == storeCode);
	}

	/// <summary>
	/// The product to buy, or null when the code is unknown or the store cannot sell now.
	/// </summary>
	public virtual PRODUCT StartPurchasing(string productCode) {
		if (!canBuy) {
			Debug.LogWarning("The store cannot sell now, purchase of " + productCode + " refused.");
			return null;
		}
		PRODUCT prod = GetProdFromCode(productCode);
		if (prod == null) {
			Debug.LogWarning("Unknown product code : " + productCode);
		}
		return prod;
	}

	public abstract void RestoreAllTransactions();

	protected void PurchaseSuccessful(string storeCode, string receipt) {
		PRODUCT prod = GetProdFromStoreCode(storeCode);
		// A store code missing from products raises no event, so no gain is handed out.
		if (prod == null) {
			Debug.LogWarning("Purchase of an unknown store code : " + storeCode);
		} else if (onSuccessfulPurchaseEvent != null) {
			onSuccessfulPurchaseEvent(prod.code, prod.gain);
		}
	}

	protected void PurchaseFailed(string productCode, string error) {
		Debug.LogWarning("Purchase failed" + (string.IsNullOrEmpty(productCode) ? string.Empty : " for " + productCode) + " : " + error);
	}
}
