// The engine's part: builds the two levels from the real classes as their scenes would, with
// every reference field the scripts use filled. Art is a blank placeholder: clips carry only a
// length and the events that call the relay methods, audio clips and chip prefabs are empty.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Host calls the registered builders when a level loads, and each builder creates its objects and
/// wires references the way the scripts expect.
/// </summary>
public static class Scenes
{
	public const string MainMenuLevel = "MainMenu";
	public const string TableLevel = "UltimateHoldemPoker";
	/// <summary>
	/// ChipValues become the table's chip configurations, each named "chip_" plus its value;
	/// BetFloors go to the game manager as they are.
	/// </summary>
	public static readonly float[] ChipValues = { 1, 5, 25, 100, 500, 1000, 5000, 25000, 100000 };
	public static readonly int[] BetFloors = { 1000, 5000, 25000, 100000, 500000 };
	/// <summary>
	/// Card names are read by index: the board card fields, their deal places and the GUI sprite
	/// cards all follow this order.
	/// </summary>
	public static readonly string[] CardNames = { "Dealer_1", "Dealer_2", "Hole_1", "Hole_2", "Flop_1", "Flop_2", "Flop_3", "Turn", "River" };

	/// <summary>Adds the IMGUI debug overlay to the table.</summary>
	public static bool debugOverlay;
	/// <summary>Where GameParameters asks for the activation; null keeps its default.</summary>
	public static string portalURL;
	/// <summary>
	/// Guards the objects that outlive a level load, so returning to the main menu does not build
	/// them twice. Register clears it, and Game.Start calls Register right after Host.Reset.
	/// </summary>
	static bool persistentBuilt;
	/// <summary>
	/// Set by the persistent build and read by InAppScreen, so the main menu must be built before
	/// any in-app screen.
	/// </summary>
	static StoreKitCustomManager store;

	public static void Register()
	{
		persistentBuilt = false;
		Host.RegisterLevel(MainMenuLevel, BuildMainMenu);
		Host.RegisterLevel(TableLevel, BuildTable);
	}

	#region Helpers
	/// <summary>
	/// The parent is set before SetActive; active false creates the node disabled, as the hidden
	/// screens below are.
	/// </summary>
	public static GameObject Node(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Node(name, parent, active).AddComponent<T>();
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static GameObject Button(string name, Transform parent, Action onClick, bool active = true)
	{
		GameObject go = Node(name, parent, active);
		go.AddComponent<ExampleButton>().onClick = onClick;
		return go;
	}

	/// <summary>
	/// Reaches private fields too, matched by exact name. A name with no such field makes GetField
	/// return null, and SetValue on it then throws.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// The audio source sits on the same object, with one clip named after the sound.
	/// </summary>
	static LocalizedRandomAudioClips Sound(string name, Transform parent)
	{
		LocalizedRandomAudioClips sound = Add<LocalizedRandomAudioClips>(name, parent);
		sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.defaultClips.Add(new AudioClip(name));
		return sound;
	}

	/// <summary>A placeholder clip: a length and "time:Event" pairs.</summary>
	static AnimationClip Clip(string name, float length, string events = "")
	{
		// "0.2:PlayVoice_Welcome" becomes an event at 0.2 s calling PlayVoice_Welcome.
		// DontRequireReceiver lets an event reach objects that lack the method without an error. A
		// pair without a colon throws.
		AnimationClip clip = new AnimationClip(name, length);
		foreach (string e in events.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = e.Split(':');
			clip.AddEvent(new AnimationEvent { time = float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture), functionName = parts[1], messageOptions = SendMessageOptions.DontRequireReceiver });
		}
		return clip;
	}
	#endregion

	#region Persistent objects
	static void BuildPersistentOnce()
	{
		if (persistentBuilt) return;
		persistentBuilt = true;
		Add<CasinoCreditsManager>("CasinoCreditsManager", null);

		store = Add<StoreKitANDROIDCustomManager>("StoreKitManager", null);
		// Each amount gives a product with code "CHIPS_1000" style, store code "chips_1000" style,
		// and that many chips as its gain.
		int[] packs = { 1000, 5000, 25000 };
		foreach (int gain in packs)
			store.products.Add(new StoreKitCustomManager.PRODUCT { code = "CHIPS_" + gain, storeCode = "chips_" + gain, conso = StoreKitCustomManager.CONSO_TYPE.consommable, gain = gain });

		// Both ad components share one root object.
		GameObject ads = Node("AdManager", null);
		ads.AddComponent<AdProviderSamsungAdHub>();
		ads.AddComponent<AdManager>();

		GameParameters parameters = Add<GameParameters>("GameParameters", null);
		parameters.applicationNameOnServer = "UltimateHoldemPoker";
		parameters.debug = debugOverlay;
		// Only a given URL replaces the default base URL.
		if (portalURL != null) parameters.baseURL = portalURL;
	}
	#endregion

	#region Shared screens
	static GameObject Banner(Transform parent)
	{
		// Inactive until shown; it covers the full width and 0.08 of the screen height from the
		// origin.
		AdBannerZone zone = Add<AdBannerZone>("adBanner", parent, false);
		zone.normalizedScreenRect = new Rect(0f, 0f, 1f, 0.08f);
		return zone.gameObject;
	}

	static UltimateHoldemPoker_ChipsInAppScreen InAppScreen(Transform parent)
	{
		UltimateHoldemPoker_ChipsInAppScreen screen = Add<UltimateHoldemPoker_ChipsInAppScreen>("inAppScreen", parent, false);
		screen.stacklabel = Label("stacklabel", screen.transform);
		screen.moneySound = Sound("moneySound", screen.transform);
		// One purchase object per product, named by its code so "click CHIPS_5000" buys that pack.
		foreach (StoreKitCustomManager.PRODUCT product in store.products)
		{
			SimpleInAppPurchaseAction action = Add<SimpleInAppPurchaseAction>(product.code, screen.transform);
			action.productCode = product.code;
			action.gameObject.AddComponent<ExampleButton>().onClick = action.PurchaseProduct;
		}
		Button("ScreenDispose", screen.transform, screen.ScreenDispose);
		return screen;
	}

	static UltimateHoldemPoker_HelpScreen HelpScreen(Transform parent)
	{
		UltimateHoldemPoker_HelpScreen help = Add<UltimateHoldemPoker_HelpScreen>("helpScreen", parent, false);
		// Three pages, each with a label showing its number; the two page buttons are stored on
		// the screen as well as made clickable.
		help.pages = new GameObject[3];
		for (int i = 0; i < help.pages.Length; i++)
		{
			help.pages[i] = Node("page" + (i + 1), help.transform);
			Label("pageLabel", help.pages[i].transform, (i + 1).ToString());
		}
		help.previousPageButton = Button("GoToPreviousPage", help.transform, help.GoToPreviousPage);
		help.nextPageButton = Button("GoToNextPage", help.transform, help.GoToNextPage);
		Button("ScreenDispose", help.transform, help.ScreenDispose);
		return help;
	}
	#endregion

	#region Main menu
	public static void BuildMainMenu()
	{
		// The first main menu build also creates the persistent objects the in-app screen needs.
		BuildPersistentOnce();
		Transform root = Node("MainMenu", null).transform;
		UltimateHoldemPoker_MainMenu_GuiManager gui = Add<UltimateHoldemPoker_MainMenu_GuiManager>("guiManager", root);
		// The scene the start button loads is the table level.
		gui.mainSceneName = TableLevel;
		gui.bannerAd = Banner(root);

		// Every screen starts inactive; the menu's manager shows and hides them.
		gui.titleScreen = Node("titleScreen", root, false);
		Transform title = gui.titleScreen.transform;
		gui.titleScreen_YourStacklabeL = Label("titleScreen_YourStacklabeL", title);
		gui.titleScreen_YourBestStackLabel = Label("titleScreen_YourBestStackLabel", title);
		gui.titleScreen_SlotMachineInfosLabel = Label("titleScreen_SlotMachineInfosLabel", title);
		gui.slotMachine = Add<SlotMachine>("slotMachine", title);
		Button("TitleScreen_StartGame", title, gui.TitleScreen_StartGame);
		Button("OpenInAppScreen", title, gui.OpenInAppScreen);
		Button("OpenHelpScreen", title, gui.OpenHelpScreen);
		Button("OpenOptionsScreen", title, gui.OpenOptionsScreen);
		Button("MoreGames", title, gui.MoreGames);

		gui.inAppScreen = InAppScreen(root);
		gui.helpScreen = HelpScreen(root);
		gui.optionsScreen = Add<GuiScreenWithPages>("optionsScreen", root, false);
		Button("ScreenDispose", gui.optionsScreen.transform, gui.optionsScreen.ScreenDispose);

		gui.moreGamesScreen = Node("moreGamesScreen", root, false);
		Transform more = gui.moreGamesScreen.transform;
		Button("OpenGame_BlackJackVegas", more, gui.OpenGame_BlackJackVegas);
		Button("OpenGame_BeachRoulette", more, gui.OpenGame_BeachRoulette);
		Button("OpenGame_RouletteDeluxe", more, gui.OpenGame_RouletteDeluxe);
		Button("OpenGame_JokerPoker", more, gui.OpenGame_JokerPoker);
		Button("MoreGamesScreen_Dispose", more, gui.MoreGamesScreen_Dispose);

		gui.loadingScreen = Node("loadingScreen", root, false);
		gui.leavingAppScreen = Node("leavingAppScreen", root, false);
		Button("LeavingAppScreen_Confirm", gui.leavingAppScreen.transform, gui.LeavingAppScreen_Confirm);
		Button("LeavingAppScreen_Cancel", gui.leavingAppScreen.transform, gui.LeavingAppScreen_Cancel);
	}
	#endregion

	#region Table
	public static void BuildTable()
	{
		Transform root = Node("UltimateHoldemPoker", null).transform;
		Transform table = Node("table", root).transform;

		ChipsManager chips = Add<ChipsManager>("chipsManager", table);
		// Twelve piles, each stored in the chips manager field of the same name as its object.
		foreach (string pile in new[] { "InApp_1", "InApp_2", "InApp_3", "Trips", "Ante", "Blind", "Play", "AntePush", "TripsGain", "AnteGain", "BlindGain", "PlayGain" })
			Set(chips, "pileOfChips_" + pile, Add<PileOfChips>("pileOfChips_" + pile, table));

		GameObjectPoolManager pool = Add<GameObjectPoolManager>("gameObjectPoolManager", root);
		// The pool prefabs are inactive children of the pool; their codes are the effect codes the
		// animations manager spawns.
		foreach (string code in new[] { "chipsEffect", "inAppChipsEffect" })
			pool.prefabs.Add(new GameObjectPoolManager.PooledPrefab { code = code, prefab = Node(code + "Prefab", pool.transform, false) });

		BuildDealer(root, table);
		BuildGui(root);

		if (debugOverlay)
		{
			// Five fake cards, listed as suits and values in the same order.
			UltimateHoldemPoker_GuiManager_Debug overlay = Add<UltimateHoldemPoker_GuiManager_Debug>("guiManagerDebug", root);
			overlay.fakeCardsColorToCheck = new List<CardLogic.CardColor> { CardLogic.CardColor.PIQUE, CardLogic.CardColor.COEUR, CardLogic.CardColor.TREFLE, CardLogic.CardColor.PIQUE, CardLogic.CardColor.CARREAU };
			overlay.fakeCardsValueToCheck = new List<CardLogic.CardValue> { CardLogic.CardValue.ROI, CardLogic.CardValue.ROI, CardLogic.CardValue.ROI, CardLogic.CardValue.SEPT, CardLogic.CardValue.SEPT };
		}

		// Created last, so that the managers above subscribe before its Start.
		UltimateHoldemPoker_GameManager game = Add<UltimateHoldemPoker_GameManager>("gameManager", root);
		// One configuration per chip value, created last so the managers above are already in
		// place.
		game.chipsConfigurationsForBetIntervals = ChipValues.Select(v => new CasinoCreditsManager.ChipConfiguration(v, "chip_" + v, null)).ToList();
		game.betFloors = BetFloors;
		// The editor's context-menu command.
		typeof(UltimateHoldemPoker_GameManager).GetMethod("BuildBetIntervalsFromChipsConfigurationsForBetIntervals", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game, null);
	}

	static void BuildDealer(Transform root, Transform table)
	{
		UltimateHoldemPoker_AnimationsManager anims = Add<UltimateHoldemPoker_AnimationsManager>("animationsManager", root);
		// The card holder sits on the table; the deck is a child of it, laid flat at its own
		// position.
		anims.cardsParent = Node("cardsParent", table).transform;
		anims.cardsDeckTransform = Node("cardsDeckTransform", anims.cardsParent).transform;
		anims.cardsDeckTransform.localPosition = new Vector3(-3f, 0.2f, 2f);
		anims.cardsDeckTransform.localEulerAngles = new Vector3(90f, 0f, 0f);

		GameObject dealer = Node("dealer", root);
		dealer.transform.localPosition = new Vector3(0f, 0f, 3f);
		// The dealer has the relay and the shadow has the fake relay. Both animations are listed,
		// so the clips play on both.
		dealer.AddComponent<UltimateHoldemPoker_Animations_Relay>();
		GameObject dealerShadow = Node("dealerShadow", root);
		dealerShadow.AddComponent<UltimateHoldemPoker_Animations_Relay_Fake>();
		anims.dealerAnimationComponents = new List<Animation> { dealer.AddComponent<Animation>(), dealerShadow.AddComponent<Animation>() };
		anims.dealerHandTransform = Node("dealerHandTransform", dealer.transform).transform;
		anims.dealerHandContentTransform = Node("dealerHandContentTransform", anims.dealerHandTransform).transform;
		anims.hole1RevealParent = Node("hole1RevealParent", table).transform;
		anims.hole2RevealParent = Node("hole2RevealParent", table).transform;

		// Three materials shared by every board card.
		Material front1 = new Material("cards_ace_to_seven"), front2 = new Material("cards_eight_to_joker"), back = new Material("cards_back");
		// Index-aligned with CardNames: the dealer's cards at z 1.5, the hole cards at z -1.5, and
		// flop, turn and river in a row on z 0 from x -2 to 2.
		Vector3[] places = { new Vector3(-0.7f, 0, 1.5f), new Vector3(0.7f, 0, 1.5f), new Vector3(-0.7f, 0, -1.5f), new Vector3(0.7f, 0, -1.5f),
			new Vector3(-2f, 0, 0), new Vector3(-1f, 0, 0), new Vector3(0, 0, 0), new Vector3(1f, 0, 0), new Vector3(2f, 0, 0) };
		for (int i = 0; i < CardNames.Length; i++)
		{
			// The animations manager field is "cardBoard_" plus the card name, and its deal and
			// reveal places add "_DealPlace" and "_RevealPlace".
			string field = "cardBoard_" + CardNames[i];
			AnimatedMeshCard card = Add<AnimatedMeshCard>(field, anims.cardsParent);
			card.tweenPosition = card.gameObject.AddComponent<TweenPosition>();
			card.tweenRotation = card.gameObject.AddComponent<TweenRotation>();
			// Both tweens start disabled.
			card.tweenPosition.enabled = card.tweenRotation.enabled = false;
			card.cardMaterial1 = front1;
			card.cardMaterial2 = front2;
			card.cardMaterialBack = back;
			card.cardFrontMeshFilter = Add<MeshFilter>("front", card.transform);
			card.cardFrontMeshRenderer = card.cardFrontMeshFilter.gameObject.AddComponent<MeshRenderer>();
			card.cardBackMeshFilter = Add<MeshFilter>("back", card.transform);
			card.cardBackMeshRenderer = card.cardBackMeshFilter.gameObject.AddComponent<MeshRenderer>();
			Set(anims, field, card);
			Transform dealPlace = Node(field + "_DealPlace", anims.cardsParent).transform;
			dealPlace.localPosition = places[i];
			dealPlace.localEulerAngles = new Vector3(90f, 0f, 0f);
			Transform revealPlace = Node(field + "_RevealPlace", anims.cardsParent).transform;
			// The reveal place sits 0.01 above the deal place and is turned to 270 instead of 90
			// degrees, so the card lies the other way up.
			revealPlace.localPosition = places[i] + new Vector3(0f, 0.01f, 0f);
			revealPlace.localEulerAngles = new Vector3(270f, 0f, 0f);
			Set(anims, field + "_DealPlace", dealPlace);
			Set(anims, field + "_RevealPlace", revealPlace);
		}

		// Each card takes three events: take at t, slide sound at t + 0.1, place at t + 0.2, with
		// t advancing by 0.35. Flop_1 uses about 0.2, 0.3, 0.4; Dealer_2, the ninth, starts near
		// 3.0 and is placed near 3.2, before the reveals in the initial dealing clip begin at 3.6.
		string deal = "";
		float t = 0.2f;
		foreach (string card in new[] { "Flop_1", "Flop_2", "Flop_3", "Turn", "River", "Hole_1", "Hole_2", "Dealer_1", "Dealer_2" })
		{
			deal += string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0}:Animation_Deal_Take_{3} {1}:PlaySound_CardSlide {2}:Animation_Deal_Place_{3}", t, t + 0.1f, t + 0.2f, card);
			t += 0.35f;
		}
		// Each clip carries a length and events named after the relay methods they call.
		anims.dealerAnimation_Wellcome = Clip("welcome", 2f, "0.2:PlayVoice_Welcome");
		anims.dealerAnimation_WeightedIdles = new List<UltimateHoldemPoker_AnimationsManager.WeightedAnimationClip> {
			new UltimateHoldemPoker_AnimationsManager.WeightedAnimationClip { animationClip = Clip("idle_look", 3f), weight = 3f },
			new UltimateHoldemPoker_AnimationsManager.WeightedAnimationClip { animationClip = Clip("idle_cough", 3f, "1.5:PlayVoice_Cough"), weight = 1f } };
		anims.dealerAnimation_InitialDealing = Clip("initialDealing", 5f, deal + " 3.6:Animation_Reveal_Take_Hole_1 3.9:Animation_Reveal_Place_Hole_1 3.9:PlaySound_CardShowed 4.1:Animation_Reveal_Take_Hole_2 4.4:Animation_Reveal_Place_Hole_2 4.6:PlayVoice_YourTurn");
		anims.dealerAnimation_RevealFlop = Clip("revealFlop", 2f, "0.2:Animation_Reveal_Take_Flop_1 0.4:Animation_Reveal_Place_Flop_1 0.4:PlaySound_CardShowed 0.7:Animation_Reveal_Take_Flop_2 0.9:Animation_Reveal_Place_Flop_2 1.2:Animation_Reveal_Take_Flop_3 1.4:Animation_Reveal_Place_Flop_3");
		anims.dealerAnimation_RevealTurnAndRiver = Clip("revealTurnAndRiver", 1.6f, "0.2:Animation_Reveal_Take_Turn 0.4:Animation_Reveal_Place_Turn 0.4:PlaySound_CardShowed 0.8:Animation_Reveal_Take_River 1.0:Animation_Reveal_Place_River");
		anims.dealerAnimation_RevealDealerHand = Clip("revealDealerHand", 1.6f, "0.2:Animation_Reveal_Take_Dealer_1 0.4:Animation_Reveal_Place_Dealer_1 0.4:PlaySound_CardShowed 0.8:Animation_Reveal_Take_Dealer_2 1.0:Animation_Reveal_Place_Dealer_2");
		anims.dealerAnimation_GainsAnteAndPlay = Clip("gainsAnteAndPlay", 2f, "0.4:SpawnChipsForGain_Ante 0.4:PlaySound_Chips 0.8:SpawnChipsForGain_Play");
		anims.dealerAnimation_GainsPushAndPlay = Clip("gainsPushAndPlay", 2f, "0.3:TakeChipsForPush_Ante 0.6:PlaceChipsForPush_Ante 0.6:PlaySound_Chips 0.9:SpawnChipsForGain_Play");
		anims.dealerAnimation_GainsOnlyPush = Clip("gainsOnlyPush", 2f, "0.3:TakeChipsForPush_Ante 0.6:PlaceChipsForPush_Ante 0.6:PlaySound_Chips");
		anims.dealerAnimation_GainsBlind = Clip("gainsBlind", 2f, "0.5:SpawnChipsForGain_Blind 0.5:PlaySound_Chips");
		anims.dealerAnimation_GainsTrips = Clip("gainsTrips", 2f, "0.5:SpawnChipsForGain_Trips 0.5:PlaySound_Chips");
		anims.dealerAnimation_WellDone = Clip("wellDone", 2f, "0.3:PlayVoice_WellDone");
		anims.dealerAnimation_GiveInAppChips = Clip("giveInAppChips", 2.5f, "0.5:SpawnChipsForInApp_2 1.0:SpawnChipsForInApp_3 1.5:SpawnChipsForInApp_1 1.5:PlaySound_Cashing");
		// These codes must match the pool prefabs' codes.
		anims.spawnGainChipsEffectCodes = new[] { "chipsEffect" };
		anims.spawnInAppChipsEffectCodes = new[] { "inAppChipsEffect" };
		anims.inAppEffectsSpawnLocation = Node("inAppEffectsSpawnLocation", table).transform;

		Transform sounds = Node("sounds", root).transform;
		// Each sound is stored in the animations manager field with the same name.
		foreach (string sound in new[] { "sounds_cardSlide", "sounds_cardShowed", "sounds_chips", "sounds_cashing", "voices_welcome", "voices_cough", "voices_yourTurn", "voices_wellDone" })
			Set(anims, sound, Sound(sound, sounds));
	}

	static void BuildGui(Transform root)
	{
		UltimateHoldemPoker_GuiManager gui = Add<UltimateHoldemPoker_GuiManager>("guiManager", root);
		Transform g = gui.transform;
		gui.mainMenuSceneName = MainMenuLevel;
		gui.adBanner = Banner(g);
		gui.creditsDisplay = Node("creditsDisplay", g, false);
		gui.credits_Label = Label("credits_Label", gui.creditsDisplay.transform);
		// The buttons start hidden; the table's manager enables them as the hand moves on.
		gui.creditsRackButton = Button("creditsRackButton", g, gui.OpenInAppScreen, false);
		gui.rackHighlightHaloEffect = Node("rackHighlightHaloEffect", g, false);
		gui.optionsButton = Button("optionsButton", g, gui.OpenOptionsScreen, false);

		gui.dailyRefillScreen = Add<GuiScreenWithPages>("dailyRefillScreen", g, false);
		gui.dailyRefillLabel = Label("dailyRefillLabel", gui.dailyRefillScreen.transform);
		Button("ScreenDispose", gui.dailyRefillScreen.transform, gui.dailyRefillScreen.ScreenDispose);

		Transform bets = Node("betLabels", g).transform;
		gui.tripsBet_Label = Label("tripsBet_Label", bets);
		gui.anteBet_Label = Label("anteBet_Label", bets);
		gui.blindBet_Label = Label("blindBet_Label", bets);
		gui.playBet_Label = Label("playBet_Label", bets);

		gui.cardSpriteParent = Node("cardSpriteParent", g, false);
		// Sprite cards rest at y -200 with x from -320 to 320, 80 apart. Each starts 400 lower, at
		// its from position.
		for (int i = 0; i < CardNames.Length; i++)
		{
			AnimatedSpriteCard card = Add<AnimatedSpriteCard>("cardSprite_" + CardNames[i], gui.cardSpriteParent.transform);
			card.sprite = card.gameObject.AddComponent<UISprite>();
			card.sprite.spriteName = AnimatedSpriteCard.BACK_SPRITE_NAME;
			card.permaLerpTo = card.gameObject.AddComponent<PermaLerpTo>();
			card.positionTo = new Vector3(-320f + 80f * i, -200f, 0f);
			card.positionFrom = card.positionTo + new Vector3(0f, -400f, 0f);
			card.transform.localPosition = card.positionFrom;
			Set(gui, "cardSprite_" + CardNames[i], card);
		}

		gui.inAppScreen = InAppScreen(g);
		gui.helpScreen = HelpScreen(g);
		gui.optionsScreen = Add<GuiScreenWithPages>("optionsScreen", g, false);
		Button("OpenHelpScreen", gui.optionsScreen.transform, gui.OpenHelpScreen);
		Button("OptionsScreen_BackToMainMenu", gui.optionsScreen.transform, gui.OptionsScreen_BackToMainMenu);
		Button("ScreenDispose", gui.optionsScreen.transform, gui.optionsScreen.ScreenDispose);

		gui.screen_WaitingForInitialBet = Node("screen_WaitingForInitialBet", g, false);
		Transform betting = gui.screen_WaitingForInitialBet.transform;
		gui.screen_WaitingForInitialBet_Tutorial = Node("screen_WaitingForInitialBet_Tutorial", betting, false);
		// Five draggable chips at x -100, 0, 100, 200 and 300 on y -300, each with a collider, a
		// bet label and a sprite, stored in fields dragableChip1 to dragableChip5.
		for (int i = 1; i <= 5; i++)
		{
			UltimateHoldemPoker_ChipWithGui chip = Add<UltimateHoldemPoker_ChipWithGui>("dragableChip" + i, betting);
			chip.gameObject.AddComponent<BoxCollider>();
			chip.transform.localPosition = new Vector3(-200f + 100f * i, -300f, 0f);
			chip.betLabel = Label("betLabel", chip.transform);
			chip.betSprite = Add<UISprite>("betSprite", chip.transform);
			Set(gui, "dragableChip" + i, chip);
		}
		gui.panel_ButtonCancel = Button("panel_ButtonCancel", betting, gui.WaitingForInitialBet_CancelButtonPressed, false);
		gui.panel_ButtonDeal = Button("panel_ButtonDeal", betting, gui.WaitingForInitialBet_DealButtonPressed, false);
		// These three message objects are the zones the drop command names as targets.
		gui.anteBet_NGuiEvents = Add<NGuiMessageDelegate>("anteBet_NGuiEvents", betting);
		gui.blindBet_NGuiEvents = Add<NGuiMessageDelegate>("blindBet_NGuiEvents", betting);
		gui.tripsBet_NGuiEvents = Add<NGuiMessageDelegate>("tripsBet_NGuiEvents", betting);

		gui.screen_WaitingForInitialBet_Warning = Node("screen_WaitingForInitialBet_Warning", g, false);
		gui.screen_WaitingForInitialBet_Warning_Label = Label("screen_WaitingForInitialBet_Warning_Label", gui.screen_WaitingForInitialBet_Warning.transform);
		Button("WaitingForInitialBet_Warning_Done", gui.screen_WaitingForInitialBet_Warning.transform, gui.WaitingForInitialBet_Warning_Done);

		// Pass and abandon call the same handler.
		gui.passButton = Button("passButton", g, gui.PassOrAbandon, false);
		gui.abandonButton = Button("abandonButton", g, gui.PassOrAbandon, false);
		gui.betX4Button = Button("betX4Button", g, gui.FirstBet_x4, false);
		gui.betX3Button = Button("betX3Button", g, gui.FirstBet_x3, false);
		gui.betX2Button = Button("betX2Button", g, gui.SecondBet_x2, false);
		gui.betX1Button = Button("betX1Button", g, gui.FinalBet_x1, false);
		gui.skipButton = Button("skipButton", g, gui.SkipAnimation, false);

		gui.handResults = Node("handResults", g, false);
		gui.playerHandResult = Label("playerHandResult", gui.handResults.transform);
		gui.dealerHandResult = Label("dealerHandResult", gui.handResults.transform);
		gui.gainsDisplay = Node("gainsDisplay", g, false);
		gui.gainsDisplay_WinText = Label("gainsDisplay_WinText", gui.gainsDisplay.transform, "You win").gameObject;
		gui.gainsDisplay_DrawText = Label("gainsDisplay_DrawText", gui.gainsDisplay.transform, "Draw").gameObject;
		gui.gainsDisplay_LoseText = Label("gainsDisplay_LoseText", gui.gainsDisplay.transform, "You lose").gameObject;
		gui.gainsDisplay_Amount = Label("gainsDisplay_Amount", gui.gainsDisplay.transform);
		gui.continueButton = Button("continueButton", g, gui.HandResult_NextScreen, false);
		gui.playAgainButton = Button("playAgainButton", g, gui.EndGame_PlayAgain, false);

		gui.gainResults = Node("gainResults", g, false);
		// Eight labels, a bet and a gain for each of the four bets, each stored in the field of
		// the same name.
		foreach (string bet in new[] { "Trips", "Ante", "Blind", "Play" })
			foreach (string column in new[] { "_Bet", "_Gain" })
				Set(gui, "gainResult_" + bet + column, Label("gainResult_" + bet + column, gui.gainResults.transform));
		gui.gainsResultDisplay = Node("gainsResultDisplay", g, false);
		gui.gainsResultDisplay_WinText = Label("gainsResultDisplay_WinText", gui.gainsResultDisplay.transform, "You win").gameObject;
		gui.gainsResultDisplay_DrawText = Label("gainsResultDisplay_DrawText", gui.gainsResultDisplay.transform, "Draw").gameObject;
		gui.gainsResultDisplay_LoseText = Label("gainsResultDisplay_LoseText", gui.gainsResultDisplay.transform, "You lose").gameObject;
		gui.gainsResultDisplay_Amount = Label("gainsResultDisplay_Amount", gui.gainsResultDisplay.transform);
	}
	#endregion
}
