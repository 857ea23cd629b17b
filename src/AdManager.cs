using UnityEngine;

/// <summary>
/// The ads' single entry point: inits the ad provider on its object and passes it the banner
/// requests of the banner zones. One persistent instance.
/// </summary>
public class AdManager : MonoBehaviour_CustomBase {
	public enum BannerAdType {
		Universal_SmartBanner,
		Universal_Banner_320x50,
		Tablets_IAB_MRect_300x250,
		Tablets_IAB_Banner_468x60,
		Tablets_IAB_LeaderBoard_728x90,
		Tablets_IAB_SkyScraper_160x600,
		/// <summary>The provider picks the format that fits the zone.</summary>
		BEST_FIT
	}

	public enum BannerAdPositionLayout {
		TOP_LEFT,
		TOP_CENTER,
		TOP_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_CENTER,
		BOTTOM_RIGHT
	}

	public enum AdProviderType {
		ADMOB,
		SAMSUNGADHUB
	}

	public bool debug = false;
	public AdBannerZone lastAdRequestFrom { get; protected set; }
	protected IAdProvider adProvider;

	private static AdManager _manager;
	public static AdManager manager {
		get { return _manager; }
		private set { _manager = value; }
	}

	protected virtual void Awake() {
		if (manager == null) {
			manager = this;
			DontDestroyOnLoad(gameObject);
			adProvider = GetComponent<IAdProvider>();
			if (adProvider != null) {
				adProvider.Init();
			} else {
				Debug.LogWarning("AdManager has no IAdProvider on its object.");
			}
		} else {
			Debug.LogError("More than one AdManager, destroying this one.");
			Destroy(this);
		}
	}

	public void DisplayBannerAd(AdBannerZone zone) {
		lastAdRequestFrom = zone;
		if (adProvider != null) {
			adProvider.DisplayBannerAd();
		}
	}

	/// <summary>
	/// Only the zone that asked for the banner shown hides it.
	/// </summary>
	public void HideBannerAd(AdBannerZone zone) {
		if (lastAdRequestFrom == zone && adProvider != null) {
			adProvider.HideBannerAd();
		}
	}

	public void OnAdProviderEvent(AdProviderType provider, string adEvent) {
		if (debug) {
			Debug.Log("AdManager " + provider + " : " + adEvent);
		}
	}
}
