/*
 * Wraps an ad plugin behind IAdProvider by keeping two small state machines, one for banners and
 * one for interstitials, and leaving every plugin call to a subclass through the abstract
 * *_Derived methods. Public calls (DisplayInterstitialAd, CancelInterstitialAd, DisplayBannerAd,
 * HideBannerAd) set a "should display" flag and start or reuse a load. The protected On* handlers,
 * callable from subclasses, move the state to LOADED or NOT_LOADED, show the ad if a display is
 * still pending, and report results through the base class's OnBannerAd_*, OnIntersticialAd_* and
 * OnAd_Clicked calls. The flags and states are shared between the public calls and the handlers,
 * so either may run first.
 */
using UnityEngine;
using System;
public abstract class AdProviderNeatPlug : IAdProvider
{
	/// <summary>
	/// Provider-side banner sizes; NONE is what the mapping returns for an AdManager type with no
	/// counterpart, and it makes DisplayBannerAd choose a size by aspect ratio.
	/// </summary>
	public enum BannerAdType
	{
		Universal_SmartBanner = 0,
		NONE = 1,
		Universal_Banner_320x50 = 2,
		Tablets_IAB_MRect_300x250 = 3,
		Tablets_IAB_Banner_468x60 = 4,
		Tablets_IAB_LeaderBoard_728x90 = 5,
		Tablets_IAB_SkyScraper_160x600 = 6
	}
	/// <summary>
	/// NOT_LOADED goes to LOADING in LoadInterstitialAd_Internal and to LOADED in
	/// OnReceiveAdInterstitial; a failure or a dismissal puts it back to NOT_LOADED.
	/// </summary>
	protected enum InterstitialState
	{
		NOT_LOADED,
		LOADING,
		LOADED
	}
	protected enum BannerState
	{
		NOT_LOADED,
		LOADING,
		LOADED
	}
	/// <summary>
	/// Pending display request: DisplayInterstitialAd sets it, while CancelInterstitialAd and the
	/// presentation handler clear it, so a load that finishes after a cancel is kept but not shown.
	/// </summary>
	protected bool shouldDisplayInterstitial;
	protected InterstitialState interstitialState;
	/// <summary>
	/// Set by DisplayBannerAd and cleared by HideBannerAd; OnReceiveAd shows the banner only while
	/// it is true.
	/// </summary>
	protected bool shouldDisplayBanner;
	protected BannerState bannerState;
	public bool debug;
	
	/// <summary>
	/// DisplayBannerAd skips any type for which this returns false when it picks a size by ratio.
	/// </summary>
	protected abstract bool IsBannerAdTypeAvailable(BannerAdType bannerAdType);
	protected abstract void LoadInterstitialAd_Derived(bool hide = false);
	protected abstract void ShowInterstitialAd_Derived();
	protected abstract void Init_Derived();
	protected abstract void SubscribeToPluginsEvents();
	protected abstract void UnsubscribeToPluginsEvents();
	protected abstract void LoadBannerAd_Derived(BannerAdType adType, AdManager.BannerAdPositionLayout layout, int offsetX = 0, int offsetY = 0, bool hide = false);
	protected abstract void ShowBannerAd_Derived();
	protected abstract void HideBannerAd_Derived();
	/// <summary>
	/// Returning false makes DisplayBannerAd fall back to a full reload at the new layout and
	/// offset.
	/// </summary>
	protected abstract bool RepositionBannerAd_Derived(AdManager.BannerAdPositionLayout layout, int offsetX = 0, int offsetY = 0);
	/// <summary>
	/// When true, Init and each dismissal start a hidden load so a later display can show at once;
	/// when false, each display starts a visible load of its own.
	/// </summary>
	public bool preloadInterstitial = true;
	/// <summary>
	/// Type of the latest load request, compared with the requested type to choose between
	/// repositioning and reloading.
	/// </summary>
	protected BannerAdType lastBannerTypeLoaded = BannerAdType.Universal_Banner_320x50;
	
	/// <summary>
	/// Maps by matching name; any other value maps to NONE.
	/// </summary>
	public static BannerAdType GetNeatplugPreferredAdBannerType(AdManager.BannerAdType bannerAdType)
	{
		switch(bannerAdType)
		{
			case AdManager.BannerAdType.Universal_SmartBanner:
				return BannerAdType.Universal_SmartBanner;
			case AdManager.BannerAdType.Universal_Banner_320x50:
				return BannerAdType.Universal_Banner_320x50;
			case AdManager.BannerAdType.Tablets_IAB_MRect_300x250:
				return BannerAdType.Tablets_IAB_MRect_300x250;
			case AdManager.BannerAdType.Tablets_IAB_Banner_468x60:
				return BannerAdType.Tablets_IAB_Banner_468x60;
			case AdManager.BannerAdType.Tablets_IAB_LeaderBoard_728x90:
				return BannerAdType.Tablets_IAB_LeaderBoard_728x90;
			case AdManager.BannerAdType.Tablets_IAB_SkyScraper_160x600:
				return BannerAdType.Tablets_IAB_SkyScraper_160x600;
			default :
				return BannerAdType.NONE;
		}
	}
	
	/// <summary>
	/// Nominal width in the same units as GetHeightForBannerAdType; smart banner and NONE both give
	/// 1000, and the ratio search never measures the smart banner.
	/// </summary>
	public float GetWidthForBannerAdType(BannerAdType bannerAdType)
	{
		switch(bannerAdType)
		{
			case BannerAdType.Universal_SmartBanner:
				return 1000f;
			case BannerAdType.Universal_Banner_320x50:
				return 320f;
			case BannerAdType.Tablets_IAB_MRect_300x250:
				return 300f;
			case BannerAdType.Tablets_IAB_Banner_468x60:
				return 468f;
			case BannerAdType.Tablets_IAB_LeaderBoard_728x90:
				return 728f;
			case BannerAdType.Tablets_IAB_SkyScraper_160x600:
				return 160f;
			default :
				return 1000f;
		}
	}
	
	public float GetHeightForBannerAdType(BannerAdType bannerAdType)
	{
		switch(bannerAdType)
		{
			case BannerAdType.Universal_SmartBanner:
				return 1000f;
			case BannerAdType.Universal_Banner_320x50:
				return 50f;
			case BannerAdType.Tablets_IAB_MRect_300x250:
				return 250f;
			case BannerAdType.Tablets_IAB_Banner_468x60:
				return 60f;
			case BannerAdType.Tablets_IAB_LeaderBoard_728x90:
				return 90f;
			case BannerAdType.Tablets_IAB_SkyScraper_160x600:
				return 600f;
			default :
				return 1000f;
		}
	}

	/// <summary>
	/// When preloading, LoadInterstitialAd_Derived runs before Init_Derived, so a subclass must
	/// accept a load call before its own init.
	/// </summary>
	public override void Init()
	{
		base.Init();

		if(preloadInterstitial)
		{
			LoadInterstitialAd_Internal(true);
		}
		
		Init_Derived();
	}
	
	/// <summary>
	/// Paired with OnDisable so plugin hooks are added and removed the same number of times.
	/// </summary>
	void OnEnable()
	{
		SubscribeToPluginsEvents();
	}
	
	void OnDisable()
	{
		UnsubscribeToPluginsEvents();
	}

	/// <summary>
	/// The state is set before the derived call, so a LOADED or NOT_LOADED set by a handler that
	/// fires inside that call is not overwritten.
	/// </summary>
	void LoadInterstitialAd_Internal(bool hide=false)
	{
		interstitialState = InterstitialState.LOADING;
		LoadInterstitialAd_Derived(hide);
	}
	
	void LoadBannerAd_Internal(BannerAdType adType, AdManager.BannerAdPositionLayout layout, int offsetX=0, int offsetY=0, bool hide=false)
	{
		bannerState = BannerState.LOADING;
		// Recorded before loading so DisplayBannerAd can tell whether the current load already has
		// the wanted size.
		lastBannerTypeLoaded = adType;
		LoadBannerAd_Derived(adType, layout, offsetX, offsetY, hide);
	}
	
	/// <summary>
	/// With preloading, NOT_LOADED starts a hidden load, LOADING waits for OnReceiveAdInterstitial
	/// to show it (the flag is already set), and LOADED shows now; without preloading every call
	/// starts a new visible load.
	/// </summary>
	public sealed override void DisplayInterstitialAd ()
	{
		shouldDisplayInterstitial = true;
		
		if(preloadInterstitial)
		{
			switch(interstitialState)
			{
				case InterstitialState.NOT_LOADED:
					LoadInterstitialAd_Internal(true);
					break;
				case InterstitialState.LOADING:
					break;
				case InterstitialState.LOADED:
					ShowInterstitialAd_Derived();
					break;
			}
		}
		else
		{
			LoadInterstitialAd_Internal();
		}
	}
	
	/// <summary>
	/// Only clears the flag; a load in progress still completes and, when preloading, stays cached
	/// for the next display.
	/// </summary>
	public sealed override void CancelInterstitialAd ()
	{
		shouldDisplayInterstitial = false;
	}
	
	public sealed override void DisplayBannerAd ()
	{
		// Nothing happens when AdManager has no recorded request.
		if(AdManager.manager.lastAdRequestFrom != null)
		{
			BannerAdType bannerType = GetNeatplugPreferredAdBannerType(AdManager.manager.lastAdRequestFrom.preferredBannerType);
			
			if(debug)Debug.Log(this.GetType()+".DisplayBannerAd AdManager.manager.lastAdRequestFrom.preferredBannerType : "+AdManager.manager.lastAdRequestFrom.preferredBannerType+"\nbannertype : "+bannerType);
			
			// Picks the available fixed size that is strictly smaller than the rect in both
			// dimensions and closest in aspect ratio, starting from 320x50; e.g. an 800x100 rect
			// (ratio 8) gives 320x50 distance 1.6, then 468x60 distance 0.2, then 728x90 distance
			// about 0.09, so 728x90 wins.
			if(bannerType == BannerAdType.NONE)
			{
				Vector2 rectSize = AdManager.manager.lastAdRequestFrom.GetPixelSize();
				float rectRatio = rectSize.x / rectSize.y;
				
				if(debug)Debug.Log(this.GetType()+".DisplayBannerAd :\nrectSize : "+rectSize+"\nrectRatio : "+rectRatio);
				
				bannerType = BannerAdType.Universal_Banner_320x50;
				// The 1000 is overwritten at once, so 320x50 is the baseline even when it does not
				// fit inside the rect.
				float distanceToTargetRatio = 1000f;
				Vector2 bannersize = new Vector2(320f, 50f);
				float distanceToTargetRatioToTest = Mathf.Abs( rectRatio - ( bannersize.x / bannersize.y ) );
				distanceToTargetRatio = distanceToTargetRatioToTest;
				
				foreach(BannerAdType adType in Enum.GetValues(typeof(BannerAdType)))
				{
					if(IsBannerAdTypeAvailable(adType))
					{
						if(adType != BannerAdType.Universal_SmartBanner)
						{
							bannersize = new Vector2(GetWidthForBannerAdType(adType), GetHeightForBannerAdType(adType));
							distanceToTargetRatioToTest = Mathf.Abs( rectRatio - ( bannersize.x / bannersize.y ) );
							if(bannersize.x < rectSize.x && bannersize.y < rectSize.y && distanceToTargetRatio > distanceToTargetRatioToTest)
							{
								distanceToTargetRatio = distanceToTargetRatioToTest;
								bannerType = adType;
							}
							if(debug)
								Debug.Log(this.GetType()+".DisplayBannerAd "+adType.ToString()+" :\nnew bannertype : "+bannerType+"\nnew distanceToTargetRatioToTest : "+distanceToTargetRatioToTest+"\nratio : "+(bannersize.x / bannersize.y));
						}
					}
				}
				// The smart banner replaces the pick only when the rect spans the full screen
				// width or height and the best fixed size is more than 1 off in ratio; e.g. a
				// 1080x100 full-width rect (ratio 10.8) is best matched by 728x90 at distance
				// about 2.71, so the smart banner is chosen.
				if(IsBannerAdTypeAvailable(BannerAdType.Universal_SmartBanner))
				{
					//assume that smart banner fit if the screen width is the same as rect width
					if(rectSize.x == Screen.width || rectSize.y == Screen.height)
					{
						if(distanceToTargetRatio > 1f) //ignore if ratio diff is too big
						{
							bannerType = BannerAdType.Universal_SmartBanner;
						}
					}
				}
				if(debug)
					Debug.Log(this.GetType()+".DisplayBannerAd Universal_SmartBanner :\nnew bannertype : "+bannerType);
			}
			
			AdManager.BannerAdPositionLayout layoutType = AdManager.manager.lastAdRequestFrom.bannerAdPositionLayout;
			Vector2 offset = AdManager.manager.lastAdRequestFrom.GetPixelOffset();
			
			// Set before choosing a path so that whichever load or reposition finishes,
			// OnReceiveAd shows the banner.
			shouldDisplayBanner = true;
			// Same type and LOADED: reposition and show, or reload if repositioning fails. Same
			// type and LOADING: reposition and wait for OnReceiveAd, or reload. A different type
			// or NOT_LOADED: always reload. Offsets are rounded to whole pixels.
			if(bannerState == BannerState.LOADED && lastBannerTypeLoaded == bannerType)
			{
				if(RepositionBannerAd_Derived(layoutType, Mathf.RoundToInt(offset.x), Mathf.RoundToInt(offset.y)))
				{
					ShowBannerAd_Derived();
				}
				else
				{
					LoadBannerAd_Internal(bannerType, layoutType, Mathf.RoundToInt(offset.x), Mathf.RoundToInt(offset.y), false);
				}
			}
			else if(bannerState == BannerState.LOADING && lastBannerTypeLoaded == bannerType)
			{
				if(RepositionBannerAd_Derived(layoutType, Mathf.RoundToInt(offset.x), Mathf.RoundToInt(offset.y)))
				{
					//nothing to do wait for bannerState be LOADED
				}
				else
				{
					LoadBannerAd_Internal(bannerType, layoutType, Mathf.RoundToInt(offset.x), Mathf.RoundToInt(offset.y), false);
				}
			}
			else
			{
				LoadBannerAd_Internal(bannerType, layoutType, Mathf.RoundToInt(offset.x), Mathf.RoundToInt(offset.y), false);
			}
			
		}
	}
	
	/// <summary>
	/// The flag is cleared first so a load that completes later is not shown.
	/// </summary>
	public sealed override void HideBannerAd()
	{
		shouldDisplayBanner = false;
		HideBannerAd_Derived();
	}
	
	protected void OnReceiveAd()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnReceiveAd() Fired.");
		
		bannerState = BannerState.LOADED;
		if(shouldDisplayBanner)
			ShowBannerAd_Derived();
	}

	/// <summary>
	/// The banner state is left as it is; the failure is only reported.
	/// </summary>
	protected void OnFailedToReceiveAd(string err)
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnFailedToReceiveAd() Fired. Error: " + err);
		
		OnBannerAd_Fail();
	}

	protected void OnPresentScreen()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnPresentScreen() Fired.");
	}

	protected void OnAdShown()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnAdShown() Fired.");
		// Success is reported when the banner is shown, not when it loads.
		OnBannerAd_Success();
	}

	protected void OnAdHidden()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnAdHidden() Fired.");
	}

	protected void OnDismissScreen()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnDismissScreen() Fired.");
		
		OnBannerAd_Done();
	}

	protected void OnLeaveApplication()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnLeaveApplication() Fired.");
		// Leaving the application is reported as a click.
		OnAd_Clicked();
	}

	protected void OnReceiveAdInterstitial()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnReceiveAdInterstitial() Fired.");
		// Both branches below show the ad only if a display is still pending; otherwise the loaded
		// ad waits for the next DisplayInterstitialAd.
		interstitialState = InterstitialState.LOADED;
		if(preloadInterstitial)
		{
			if(shouldDisplayInterstitial)
			{
				ShowInterstitialAd_Derived();
			}
			else
			{
				//nothing, we're just preloading
			}
		}
		else if(shouldDisplayInterstitial)
		{
			ShowInterstitialAd_Derived();
		}
	}

	protected void OnFailedToReceiveAdInterstitial(string err)
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
		// Going back to NOT_LOADED makes the next preloaded display start a new load instead of
		// waiting on LOADING.
		interstitialState = InterstitialState.NOT_LOADED;
		OnIntersticialAd_Fail();
	}

	protected void OnPresentScreenInterstitial()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnPresentScreenInterstitial() Fired.");
		
		// Cleared on presentation so a later preload that completes is not shown on its own.
		shouldDisplayInterstitial = false;
		OnIntersticialAd_Success();
	}

	protected void OnDismissScreenInterstitial()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnDismissScreenInterstitial() Fired.");
		// The next hidden preload starts before the done report, so the next display may find the
		// ad ready.
		interstitialState = InterstitialState.NOT_LOADED;
		if(preloadInterstitial)
		{
			LoadInterstitialAd_Internal(true);
		}
		OnIntersticialAd_Done();
	}

	protected void OnLeaveApplicationInterstitial()
	{
		if(debug)
			Debug.Log (this.GetType () + " - OnLeaveApplicationInterstitial() Fired.");
		OnAd_Clicked();
	}
}
