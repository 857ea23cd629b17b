using UnityEngine;

/// <summary>
/// A screen zone for the banner, as a normalized screen rectangle: while enabled it asks AdManager
/// for a banner there.
/// </summary>
public class AdBannerZone : MonoBehaviour_CustomBase {
	public AdManager.BannerAdType preferredBannerType = AdManager.BannerAdType.BEST_FIT;
	public AdManager.BannerAdPositionLayout bannerAdPositionLayout = AdManager.BannerAdPositionLayout.BOTTOM_CENTER;
	public Rect normalizedScreenRect = new Rect(0f, 0f, 1f, 0.1f);

	public Vector2 GetPixelSize() {
		return new Vector2(normalizedScreenRect.width * Screen.width, normalizedScreenRect.height * Screen.height);
	}

	public Vector2 GetPixelOffset() {
		return new Vector2(normalizedScreenRect.x * Screen.width, normalizedScreenRect.y * Screen.height);
	}

	protected void OnEnable() {
		if (AdManager.manager != null) {
			AdManager.manager.DisplayBannerAd(this);
		}
	}

	protected void OnDisable() {
		if (AdManager.manager != null) {
			AdManager.manager.HideBannerAd(this);
		}
	}
}
