/*
 * Fills in the plugin hooks of AdProviderNeatPlug with empty bodies and reports every banner size
 * as available, so the base class's ratio search can pick any type. With these bodies nothing is
 * loaded or shown, and because repositioning returns false, DisplayBannerAd always reloads. The
 * provider type is reported as ADMOB.
 */
using UnityEngine;

public class AdProviderNeatPlugTemplate : AdProviderNeatPlug
{
	protected override bool IsBannerAdTypeAvailable (BannerAdType bannerAdType)
	{
		switch(bannerAdType)
		{
			case BannerAdType.Universal_SmartBanner:
				return true;
			case BannerAdType.Universal_Banner_320x50:
				return true;
			case BannerAdType.Tablets_IAB_MRect_300x250:
				return true;
			case BannerAdType.Tablets_IAB_Banner_468x60:
				return true;
			case BannerAdType.Tablets_IAB_LeaderBoard_728x90:
				return true;
			case BannerAdType.Tablets_IAB_SkyScraper_160x600:
				return true;
			default :
				return false;
		}
	}

	protected override void LoadInterstitialAd_Derived (bool hide = false)
	{
		
	}

	protected override void ShowInterstitialAd_Derived ()
	{
		
	}

	protected override void Init_Derived ()
	{
		
	}

	protected override void SubscribeToPluginsEvents ()
	{
		
	}

	protected override void UnsubscribeToPluginsEvents ()
	{
		
	}

	protected override void LoadBannerAd_Derived (BannerAdType adType, AdManager.BannerAdPositionLayout layout, int offsetX = 0, int offsetY = 0, bool hide = false)
	{
		
	}

	protected override void ShowBannerAd_Derived ()
	{
		
	}

	protected override void HideBannerAd_Derived ()
	{
		
	}

	protected override bool RepositionBannerAd_Derived (AdManager.BannerAdPositionLayout layout, int offsetX = 0, int offsetY = 0)
	{
		// False sends every DisplayBannerAd to the reload path.
		return false;
	}

	protected override AdManager.AdProviderType GetAdProviderType ()
	{
		return AdManager.AdProviderType.ADMOB;
	}
}
