/*
 * Covers in-app purchases, the ad banner and interstitial handling, the portal activation request
 * and the debug overlay. The ad provider's private state is read and driven by reflection through
 * Field and Call. The portal test runs against a local PortalServer and switches network
 * reachability for its duration.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StoreAdsPortalOverlayTests : GameTest
{
	/// <summary>
	/// Walks from the runtime type up through each base type with DeclaredOnly, because a query on
	/// a derived type does not return private fields declared in its bases. Returns null when no
	/// type declares the field.
	/// </summary>
	static object Field(object target, string name)
	{
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
		}
		return null;
	}

	/// <summary>
	/// Invokes a parameterless non-public instance method looked up on the runtime type.
	/// </summary>
	static void Call(object target, string method) { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null); }

	[Fact]
	public void A_pack_is_unpaid_by_default_and_credited_and_animated_when_paid()
	{
		StartGame();
		ToBetting();
		Assert.Contains("inAppScreen/stacklabel: Your stack: 100", Do("click creditsRackButton"));
		// Purchases are unpaid unless testPaysPurchases is set, so the 1000 pack leaves 100 and
		// reports a failure.
		Do("click CHIPS_1000");
		Assert.Equal(100f, CasinoCreditsManager.manager.credits);
		Assert.Contains("warning: Purchase failed : unpaid: chips_1000", reports);

		GoogleIAB.testPaysPurchases = true;
		Assert.Contains("inAppScreen/stacklabel: Your stack: 1100", Do("click CHIPS_1000"));
		// A paid pack credits 1000 at once and also queues 1000 for the chips animation.
		Assert.Equal(1000f, UltimateHoldemPoker_AnimationsManager.creditsToAnimate);
		Assert.Contains("sound: moneySound", reports);
		// Closing the shop starts the animation state. After 2.5 seconds the in-app pile has
		// spawned and the queue is back to 0.
		Do("click inAppScreen/ScreenDispose");
		Assert.Equal(UltimateHoldemPoker_GuiManager.GuiState.IN_APP_CHIPS_ANIMATION, UltimateHoldemPoker_GuiManager.manager.guiState);
		Do("wait 2.5");
		Assert.True(ChipsManager.manager.pileOfChips_InApp_1.HasChipsSpawned());
		Assert.Equal(0f, UltimateHoldemPoker_AnimationsManager.creditsToAnimate);

		// Once products[1] is marked non-consumable, buying CHIPS_5000 is not credited: the
		// balance stays at 1100 and a warning is reported.
		StoreKitCustomManager.manager.products[1].conso = StoreKitCustomManager.CONSO_TYPE.nonConsommable;
		Do("click creditsRackButton", "click CHIPS_5000");
		Assert.Equal(1100f, CasinoCreditsManager.manager.credits);
		Assert.Contains(reports, r => r.StartsWith("warning: The user has bought a product non-consommable with productCode : CHIPS_5000"));
	}

	[Fact]
	public void The_banner_follows_the_screens_and_the_provider_fits_its_format_to_the_zone()
	{
		StartGame();
		AdProviderSamsungAdHub provider = AdManager.manager.GetComponent<AdProviderSamsungAdHub>();
		// The title's zone spans the screen's width.
		Assert.Equal(AdProviderNeatPlug.BannerAdType.Universal_SmartBanner, Field(provider, "lastBannerTypeLoaded"));
		// The banner is hidden on help and options, shown on the title and betting screens, and
		// the provider's display flag follows.
		Assert.DoesNotContain("ad banner", Do("click OpenHelpScreen"));
		Assert.False((bool)Field(provider, "shouldDisplayBanner"));
		Assert.Contains("ad banner", Do("click helpScreen/ScreenDispose"));
		Assert.Contains("ad banner", ToBetting());
		Assert.DoesNotContain("ad banner", Do("key escape"));

		// At 1024×768 the normalized rects are 320×50, 310×260 and 1024×40 pixels. They fit the
		// 320x50 banner, the 300x250 rectangle and the smart banner in turn.
		Screen.width = 1024;
		Screen.height = 768;
		AdBannerZone zone = Scenes.Add<AdBannerZone>("zone", null, false);
		Rect[] rects = { new Rect(0, 0, 320f / 1024, 50f / 768), new Rect(0, 0, 310f / 1024, 260f / 768), new Rect(0, 0, 1, 40f / 768) };
		AdProviderNeatPlug.BannerAdType[] fits = { AdProviderNeatPlug.BannerAdType.Universal_Banner_320x50, AdProviderNeatPlug.BannerAdType.Tablets_IAB_MRect_300x250, AdProviderNeatPlug.BannerAdType.Universal_SmartBanner };
		for (int i = 0; i < rects.Length; i++)
		{
			zone.normalizedScreenRect = rects[i];
			// The zone is added inactive, so each activation loads a banner for the rect then in
			// force.
			zone.gameObject.SetActive(true);
			Assert.Equal(fits[i], Field(provider, "lastBannerTypeLoaded"));
			zone.gameObject.SetActive(false);
		}
		// A preferred type overrides the fit: the skyscraper loads although the zone is still only
		// 40 pixels high.
		zone.preferredBannerType = AdManager.BannerAdType.Tablets_IAB_SkyScraper_160x600;
		zone.gameObject.SetActive(true);
		Assert.Equal(AdProviderNeatPlug.BannerAdType.Tablets_IAB_SkyScraper_160x600, Field(provider, "lastBannerTypeLoaded"));

		// The interstitial reloads after a dismissal (LOADING), and a failure leaves it
		// NOT_LOADED.
		Assert.Equal("LOADING", Field(provider, "interstitialState").ToString());
		Call(provider, "OnReceiveAdInterstitial");
		Assert.Equal("LOADED", Field(provider, "interstitialState").ToString());
		Call(provider, "OnDismissScreenInterstitial");
		Assert.Equal("LOADING", Field(provider, "interstitialState").ToString());
		provider.GetType().GetMethod("OnFailedToReceiveAdInterstitial", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(provider, new object[] { "no fill" });
		Assert.Equal("NOT_LOADED", Field(provider, "interstitialState").ToString());

		// Without preloading, an interstitial cancelled while it loads is not shown.
		CountingProvider counting = Scenes.Add<CountingProvider>("interstitial", null);
		counting.preloadInterstitial = false;
		counting.DisplayInterstitialAd();
		counting.CancelInterstitialAd();
		Call(counting, "OnReceiveAdInterstitial");
		Assert.Equal(0, counting.shown);
		counting.DisplayInterstitialAd();
		Call(counting, "OnReceiveAdInterstitial");
		Assert.Equal(1, counting.shown);
	}

	/// <summary>
	/// Overrides only the show step so that interstitial displays can be counted.
	/// </summary>
	class CountingProvider : AdProviderSamsungAdHub
	{
		public int shown;
		protected override void ShowInterstitialAd_Derived() { shown++; }
	}

	/// <summary>
	/// Adds a GameParameters in debug mode under the table's application name. A null url keeps its
	/// default base URL.
	/// </summary>
	GameParameters Portal(string url)
	{
		GameParameters parameters = Scenes.Add<GameParameters>("GameParameters", null);
		parameters.debug = true;
		parameters.applicationNameOnServer = "UltimateHoldemPoker";
		if (url != null) parameters.baseURL = url;
		return parameters;
	}

	[Fact]
	public void The_portal_check_asks_the_stand_in_portal_and_reads_its_answer_or_reports_no_network()
	{
		// On a fresh host with no network, the check reports that there is no access within 0.5
		// seconds.
		Host.Reset();
		Portal(null);
		Host.Run(0.5f);
		Assert.Contains(reports, r => r.EndsWith("No network access"));

		using (PortalServer portal = new PortalServer())
		{
			// Reachability is raised so the request is sent, and the finally block lowers it again
			// so that later tests see no network.
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			try
			{
				Portal(portal.url);
				Host.Run(0.2f);
				// The request carries the action, application name, version, platform and language
				// as query parameters.
				Assert.Contains(reports, r => r.EndsWith(" : " + portal.url + "?Action=ActivateApp&g=UltimateHoldemPoker&V=V1.0&pf=UNKNOWN&c=UNKNOWN_UltimateHoldemPoker_V1.0_AAAMMM&lg=EN"));
				// The answer is read and its ActivateApp node is found.
				Assert.Contains(reports, r => r.Contains("GameParameters request NO ERROR: <GARLEZO><ActivateApp>"));
				Assert.DoesNotContain(reports, r => r.Contains("no ActivateApp node found"));

				// An unknown page on the same server is reported as a 404 error.
				Portal(portal.url.Replace("access.asp", "unknown.asp"));
				Host.Run(0.2f);
				Assert.Contains(reports, r => r.EndsWith("GameParameters request ERROR: error = 404 Not Found"));
			}
			finally { Application.internetReachability = NetworkReachability.NotReachable; }
		}
	}

	[Fact]
	public void The_debug_overlay_shows_the_table_and_plays_a_hand()
	{
		// In debug mode the gui commands press overlay buttons by their labels.
		StartGame(debug: true);
		ToBetting();
		// A pair of aces against a dealer who does not qualify, the same case as the first
		// settlement row.
		RigCards(new[] { "AS_COEUR", "AS_PIQUE" }, new[] { "DEUX_TREFLE", "SEPT_CARREAU", "NEUF_PIQUE", "VALET_COEUR", "ROI_TREFLE" }, new[] { "TROIS_PIQUE", "QUATRE_COEUR" });
		string screen = Do("gui 5 on Ante & Blind");
		Assert.Contains("gui: Ante and Blind Bet : 5", screen);
		Assert.Contains("gui: holeCards (2):", Do("gui Deal", "wait 5"));
		// Betting four times the ante settles as in that row: 20 gained and 120 credits.
		screen = Do("gui x4", "wait 6");
		Assert.Contains("gui: GameState : END_GAME", screen);
		Assert.Contains("gui: Player Hand : ONE_PAIR", screen);
		Assert.Contains("gui: Gain Total : 20", screen);
		Assert.Contains("gui: Credits : 120", screen);
		// After play again, the Add 100 Credits button raises the shown credits to 220.
		Assert.Contains("gui: Credits : 220", Do("gui Play again", "gui Add 100 Credits"));
		Do("gui Analyse fake hand");
		Assert.Contains("log: Analyse : FULL_HOUSE", reports);
	}
}
