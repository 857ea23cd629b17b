/*
 * Base for ad providers: AdManager calls the display and hide methods, and subclasses call the
 * protected On methods, which forward an event name and the provider type to AdManager. Events are
 * dropped while no AdManager exists.
 */
using UnityEngine;

/// <summary>
/// Base of the ad providers AdManager drives; the provider reports its ad events back to it.
/// </summary>
public abstract class IAdProvider : MonoBehaviour_CustomBase {
	/// <summary>
	/// A subclass overriding Init reports "Init" only if it calls this base.
	/// </summary>
	public virtual void Init() {
		Report("Init");
	}

	public abstract void DisplayInterstitialAd();
	public abstract void CancelInterstitialAd();
	public abstract void DisplayBannerAd();
	public abstract void HideBannerAd();
	protected abstract AdManager.AdProviderType GetAdProviderType();

	protected void OnBannerAd_Success() { Report("BannerAd_Success"); }
	protected void OnBannerAd_Fail() { Report("BannerAd_Fail"); }
	protected void OnBannerAd_Done() { Report("BannerAd_Done"); }
	protected void OnIntersticialAd_Success() { Report("IntersticialAd_Success"); }
	protected void OnIntersticialAd_Fail() { Report("IntersticialAd_Fail"); }
	protected void OnIntersticialAd_Done() { Report("IntersticialAd_Done"); }
	protected void OnAd_Clicked() { Report("Ad_Clicked"); }

	protected void Report(string adEvent) {
		if (AdManager.manager != null) {
			AdManager.manager.OnAdProviderEvent(GetAdProviderType(), adEvent);
		}
	}
}
