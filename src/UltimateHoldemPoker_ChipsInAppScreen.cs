/*
 * A chip purchase screen that keeps a stack label in step with the casino credit total and adds
 * the gain of consumable purchases to it.
 */
using UnityEngine;

public class UltimateHoldemPoker_ChipsInAppScreen : ChipsInAppScreen {

	public LocalizedRandomAudioClips		moneySound;
	public UILabel							stacklabel;

	#region Common code for playing

	/// <summary>
	/// The label is filled once on enable and then kept current by the credit-changed event.
	/// OnDisable removes the same handler.
	/// </summary>
	protected override void OnEnable() {
		base.OnEnable();
		this.AdaptCreditLabel(CasinoCreditsManager.manager.credits, false);
		CasinoCreditsManager.onCasinoCreditChanged += AdaptCreditLabel;
	}

	protected override void OnDisable() {
		CasinoCreditsManager.onCasinoCreditChanged -= AdaptCreditLabel;
		base.OnDisable();
	}

	protected void AdaptCreditLabel(float newCreditValue, bool isGreater) {
		if (this.stacklabel != null) {
			// The XXX placeholder is replaced with up to one decimal: 1250 shows as "1250" and
			// 12.55 as "12.6".
			this.stacklabel.text = Localization.Get("YOUR_STACK").Replace("XXX", newCreditValue.ToString("0.#"));
		}
	}

	protected override void OnChipsPurchaseSucceed(string productCode, int gain) {
		if (this.moneySound != null) {
			this.moneySound.Play();
		}
		
		if (StoreKitCustomManager.manager != null) {
			StoreKitCustomManager.PRODUCT iProd = StoreKitCustomManager.manager.GetProdFromCode(productCode);
			if (iProd != null) {
				// Only consumable products add the gain, both to the credits and to the pending
				// animation count. Other products and unknown codes only log a warning, and
				// nothing is credited when StoreKitCustomManager.manager is null, although the
				// sound still plays.
				if (iProd.conso == StoreKitCustomManager.CONSO_TYPE.consommable) {
					CasinoCreditsManager.manager.credits += gain;
					UltimateHoldemPoker_AnimationsManager.creditsToAnimate += gain;
				} else {
					Debug.LogWarning("The user has bought a product non-consommable with productCode : " + productCode + " and gain : " + gain + ". This should not append in chips purchase.");
				}
			} else {
				Debug.LogWarning("The user has bought a null product with productCode : " + productCode + " and gain : " + gain);
			}	
		}
	}
	
	#endregion

}
