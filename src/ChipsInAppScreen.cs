/*
 * Screen that, while enabled, listens for successful store purchases and adds the purchased amount
 * to the casino credits when the product is consumable. Subscribing in OnEnable and unsubscribing
 * in OnDisable keeps one handler per enable, so a purchase is credited once.
 */
using UnityEngine;

public class ChipsInAppScreen : GuiScreenWithPages
{
	protected override void OnEnable ()
	{
		base.OnEnable ();
		// If no manager exists at enable time, no handler is added and purchases made while this
		// screen is open are not credited here.
		if(StoreKitCustomManager.manager != null)
		{
			StoreKitCustomManager.manager.onSuccessfulPurchaseEvent += OnChipsPurchaseSucceed;
		}
	}
	
	protected virtual void OnDisable ()
	{
		if(StoreKitCustomManager.manager != null)
		{
			StoreKitCustomManager.manager.onSuccessfulPurchaseEvent -= OnChipsPurchaseSucceed;
		}
	}
	
	protected virtual void OnChipsPurchaseSucceed (string productCode, int gain)
	{
		if(StoreKitCustomManager.manager != null)
		{
			StoreKitCustomManager.PRODUCT prod = StoreKitCustomManager.manager.GetProdFromCode( productCode );
			if(prod != null)
			{
				// Only consumables add chips; anything else is logged and gives nothing.
				if(prod.conso == StoreKitCustomManager.CONSO_TYPE.consommable)
				{
					CasinoCreditsManager.manager.credits += gain;
				}
				else
				{
					Debug.LogWarning("The user has bought a product non-consommable with productCode : "+productCode+" and gain : "+gain+". This should not append in chips purchase.");
				}
			}
			else
			{
				Debug.LogWarning("The user has bought a null product with productCode : "+productCode+" and gain : "+gain);
			}
		}
	}
}
