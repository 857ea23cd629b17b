/*
 * Drives the table screen of an Ultimate Texas Hold'em style game: it follows the game manager's
 * state and turns each state into one GUI state that decides which panels, buttons, cards and ad
 * banner are visible. Game-state changes arrive through onGameStateChange into
 * AdaptToNewGameState, which may start a card animation and then sets guiState. The guiState
 * setter hides everything and re-shows only what the new state needs. Overlay screens (in-app,
 * help, options) replace the table view and, when closed, rebuild the GUI state from the game
 * manager's current state. Chip drops, bet buttons and skip buttons call back into the game
 * manager, and the animation helpers move, reveal and highlight the nine card sprites.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kept as a single instance reached through the static manager property; Awake enforces that, and
/// Start must run after the game manager's own manager is set because it reads its state at once.
/// </summary>
public class UltimateHoldemPoker_GuiManager : MonoBehaviour_CustomBase
{
    /// <summary>
    /// Scene loaded by OptionsScreen_BackToMainMenu; it is passed to Application.LoadLevel as is.
    /// </summary>
    public string mainMenuSceneName = string.Empty;

	/// <summary>
	/// GUI states are finer than the game states: the overlays (IN_APP, HELP, OPTIONS,
	/// IN_APP_CHIPS_ANIMATION), the warning variant of the initial bet and the split between
	/// GAINS_ANIMATION and GAINS_DISPLAY exist only on this side.
	/// </summary>
	public enum GuiState
	{
		NONE,
		IN_APP,
		HELP,
		OPTIONS,
		IN_APP_CHIPS_ANIMATION,
		WAITING_FOR_INITIAL_BET,
		WAITING_FOR_INITIAL_BET_WARNING,
		INITIAL_DEALING,
		WAITING_FOR_FIRST_BET,
		REVEAL_FLOP,
		WAITING_FOR_SECOND_BET,
		REVEAL_TURN_AND_RIVER,
		WAITING_FOR_FINAL_BET,
		FINAL_REVEAL,
		GAINS_ANIMATION,
		GAINS_DISPLAY,
		END_GAME,
	}
	
	/// <summary>
	/// Backing field of the static manager property, set once in Awake by the first instance to
	/// wake.
	/// </summary>
	private static UltimateHoldemPoker_GuiManager _manager;
	
	/// <summary>
	/// Starts at NONE, the enum's default value, so the first assignment of NONE in Start does not
	/// count as a change and runs no Hide; the scene's own active flags stay as authored until a
	/// real state arrives.
	/// </summary>
	private GuiState _guiState;


	/// <summary>
	/// Shown for every in-game GUI state and hidden for NONE and the three overlays; the guiState
	/// setter toggles it only when its active flag must change.
	/// </summary>
	public GameObject adBanner;
	public GameObject skipButton;
	public GameObject continueButton;
	public GameObject playAgainButton;
	public GameObject creditsDisplay;
	public GameObject creditsRackButton;
	public GameObject optionsButton;
	
	/// <summary>
	/// Turned on when credits are under the refill threshold while waiting for the initial bet, and
	/// always on in the result states.
	/// </summary>
	public GameObject rackHighlightHaloEffect;

	
	public float delayPerCard = 0.65f;
	
	
	// -----------------------------------------
	// DAILY REFILL SCREEN
	// -----------------------------------------
	
	public GuiScreenWithPages dailyRefillScreen;
	public UILabel dailyRefillLabel;
	
	
	// -----------------------------------------
	// LABELs
	// -----------------------------------------

	public UILabel 		credits_Label;
	public UILabel 		tripsBet_Label;
	public UILabel 		anteBet_Label;
	public UILabel 		blindBet_Label;
	public UILabel 		playBet_Label;
	
	
	
	// -----------------------------------------
	// CARD SPRITES
	// -----------------------------------------
	
	public GameObject cardSpriteParent;
		
	/// <summary>
	/// The nine card sprites are filled from the game manager's card lists in SetGraphicCardValues:
	/// two dealer cards, two hole cards, three flop cards, turn and river.
	/// </summary>
	public AnimatedGuiCard cardSprite_Dealer_1;
	public AnimatedGuiCard cardSprite_Dealer_2;
	public AnimatedGuiCard cardSprite_Hole_1;
	public AnimatedGuiCard cardSprite_Hole_2;
	public AnimatedGuiCard cardSprite_Flop_1;
	public AnimatedGuiCard cardSprite_Flop_2;
	public AnimatedGuiCard cardSprite_Flop_3;
	public AnimatedGuiCard cardSprite_Turn;
	public AnimatedGuiCard cardSprite_River;
	
	

	// -----------------------------------------
    // IN-APP SCREEN
	// -----------------------------------------
 	
	public ChipsInAppScreen inAppScreen;
    /// <summary>
    /// Each initialized flag makes the matching Show method subscribe to the screen's dispose event
    /// only the first time, so repeated opening does not stack handlers.
    /// </summary>
    protected bool inAppScreenInitialized = false;
	

	// -----------------------------------------
    // HELP SCREEN
	// -----------------------------------------
 	

	public UltimateHoldemPoker_HelpScreen helpScreen;
    protected bool helpScreenInitialized = false;
	


	// -----------------------------------------
    // OPTIONS SCREEN
	// -----------------------------------------
 	
	public GuiScreenWithPages optionsScreen;
    protected bool optionsScreenInitialized = false;
	
	
	

	// -----------------------------------------
    // WAITING FOR INITIAL BET SCREEN
	// -----------------------------------------
 	
	public GameObject screen_WaitingForInitialBet_Tutorial;
	public GameObject screen_WaitingForInitialBet_Warning;
	public UILabel screen_WaitingForInitialBet_Warning_Label;
	
	public GameObject screen_WaitingForInitialBet;

    /// <summary>
    /// Only the first four chips have their visibility driven by affordability in
    /// UpdateValueLabels; the fifth is configured like the others but then hidden in
    /// WaitingForInitialBet_Show.
    /// </summary>
    public UltimateHoldemPoker_ChipWithGui dragableChip1;
    public UltimateHoldemPoker_ChipWithGui dragableChip2;
    public UltimateHoldemPoker_ChipWithGui dragableChip3;
    public UltimateHoldemPoker_ChipWithGui dragableChip4;
    public UltimateHoldemPoker_ChipWithGui dragableChip5;
	
	public GameObject panel_ButtonCancel;
	public GameObject panel_ButtonDeal;
	
	/// <summary>
	/// Drop targets for dragged chips; ante and blind both route to the same handler because the
	/// two bets always carry one shared amount.
	/// </summary>
	public NGuiMessageDelegate anteBet_NGuiEvents;
	public NGuiMessageDelegate blindBet_NGuiEvents;
	public NGuiMessageDelegate tripsBet_NGuiEvents;

    /// <summary>
    /// Guards the one-time subscription of the three drop handlers.
    /// </summary>
    protected bool WaitingForInitialBet_Initialized = false;

	
	
	
	// -----------------------------------
	// BUTTONs 
	// -----------------------------------
	
	public GameObject passButton;
	public GameObject abandonButton;
	
	public GameObject betX4Button;
	public GameObject betX3Button;
	public GameObject betX2Button;
	public GameObject betX1Button;
		




	// -----------------------------------
	// HAND RESULT 
	// -----------------------------------
	
	public GameObject handResults;	
	public UILabel playerHandResult;
	public UILabel dealerHandResult;
	
	public GameObject gainsDisplay;
	
	public GameObject gainsDisplay_WinText;
	
	public GameObject gainsDisplay_DrawText;
	
	public GameObject gainsDisplay_LoseText;
	
	public UILabel gainsDisplay_Amount;
	
	




	// -----------------------------------
	// GAIN RESULT 
	// -----------------------------------
	
	public GameObject gainResults;

	
	public UILabel gainResult_Trips_Bet;
	public UILabel gainResult_Trips_Gain;
	
	public UILabel gainResult_Ante_Bet;
	public UILabel gainResult_Ante_Gain;
	
	public UILabel gainResult_Blind_Bet;
	public UILabel gainResult_Blind_Gain;
	
	public UILabel gainResult_Play_Bet;
	public UILabel gainResult_Play_Gain;
	
	

	public GameObject gainsResultDisplay;
	
	public GameObject gainsResultDisplay_WinText;
	
	public GameObject gainsResultDisplay_DrawText;
	
	public GameObject gainsResultDisplay_LoseText;
	
	public UILabel gainsResultDisplay_Amount;
		
    /// <summary>
    /// Registers this instance as the manager, or removes this component when one is already
    /// registered, so only the first instance to wake handles events.
    /// </summary>
    protected virtual void Awake()
    {
        if (_manager == null)
        {
			manager = this;
        }
        else
        {
            Debug.LogError("More than one UltimateHoldemPoker_GuiManager, destroying this one.");
            // Destroy(this) removes only this component, not its GameObject; the return stops any
            // later setup in derived overrides.
            Destroy(this);
            return;
        }
    }
    
    /// <summary>
    /// Global access point used by other scripts; the setter is private so only Awake assigns it.
    /// </summary>
    public static UltimateHoldemPoker_GuiManager manager
    {
        get
        {
            return _manager;
        }
        
        private set
        {
            _manager = value;
        }
    }
	
	/// <summary>
	/// Syncs the GUI with the game state already in place before subscribing to changes, so no
	/// state is missed between scene load and the first event.
	/// </summary>
	protected void Start() 
	{
		AdaptToNewGameState(UltimateHoldemPoker_GameManager.manager.gameState);
		// Every later game-state change goes through AdaptToNewGameState; the handler stays
		// subscribed for the life of this object.
		UltimateHoldemPoker_GameManager.manager.onGameStateChange += AdaptToNewGameState;
		
		InitDailyRefillScreen();
		InitCreditAndBetLabels();
    }

	/// <summary>
	/// Escape acts as a back key: it closes the in-app screen, steps from help back to options,
	/// does nothing while options are open, and opens options from any in-game state.
	/// </summary>
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			switch (_guiState)
			{
				case GuiState.NONE:
					
					break;
					
				case GuiState.IN_APP:
					
					InAppScreen_Dispose();
					
					break;
					
				// HelpScreen_Dispose returns to OPTIONS, not to the game, matching help being
				// reached from the options screen.
				case GuiState.HELP:
					
					HelpScreen_Dispose();
					
					break;
					
				// Escape is ignored while options are open; closing them goes through the screen's
				// own dispose event.
				case GuiState.OPTIONS:
					
					
					break;
					
				// All in-game states, animations included, share one branch that opens options on
				// top of the table.
				case GuiState.IN_APP_CHIPS_ANIMATION:
				case GuiState.WAITING_FOR_INITIAL_BET:
				case GuiState.WAITING_FOR_INITIAL_BET_WARNING:
				case GuiState.INITIAL_DEALING:
				case GuiState.WAITING_FOR_FIRST_BET:
				case GuiState.REVEAL_FLOP:
				case GuiState.WAITING_FOR_SECOND_BET:
				case GuiState.REVEAL_TURN_AND_RIVER:
				case GuiState.WAITING_FOR_FINAL_BET:
				case GuiState.FINAL_REVEAL:
				case GuiState.GAINS_ANIMATION:
				case GuiState.GAINS_DISPLAY:
				case GuiState.END_GAME:
					
					OpenOptionsScreen();
					
					break;
					
				default:
					Debug.LogWarning("Should not be in default state : " + _guiState.ToString());
					break;
			}
		}
	}
	
	/// <summary>
	/// Translates a game state into a GUI state; for reveal states the animation method runs before
	/// guiState is set, so card sprites are prepared before the setter activates their parent.
	/// </summary>
	private void AdaptToNewGameState(UltimateHoldemPoker_GameManager.GameState newGameState)
	{
		switch (newGameState)
		{
			case UltimateHoldemPoker_GameManager.GameState.NONE:
				
				guiState = GuiState.NONE;
				
				break;
				
			// Before showing the bet screen, a stack under the refill threshold sends the player
			// to the warning variant with the no-stack text; otherwise the normal bet screen
			// opens.
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET:
				
                // The null check on the label also decides the branch: without a warning label the
                // normal state is chosen even on a low stack.
                if (screen_WaitingForInitialBet_Warning_Label != null && CasinoCreditsManager.manager.credits < UltimateHoldemPoker_GameManager.creditValueUnderRefillIsAvailable)
                {
                    screen_WaitingForInitialBet_Warning_Label.text = Localization.Get("WARNING_NO_STACK");

                    guiState = GuiState.WAITING_FOR_INITIAL_BET_WARNING;
                }
                else
                {
				    guiState = GuiState.WAITING_FOR_INITIAL_BET;
                }
				
				break;
				
			// Card values are pushed into the sprites first, then ResetCardPositions hides them
			// off the table, ready for dealing.
			case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
			
				SetGraphicCardValues();
				InitialDealingAnimation();
				
				guiState = GuiState.INITIAL_DEALING;
			
				break;
			
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET:
				
				guiState = GuiState.WAITING_FOR_FIRST_BET;
				
				break;
								
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:

				RevealFlopAnimation();
				
				guiState = GuiState.REVEAL_FLOP;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET:
				
				guiState = GuiState.WAITING_FOR_SECOND_BET;
				
				break;
								
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:

				RevealTurnAndRiverAnimation();
				
				guiState = GuiState.REVEAL_TURN_AND_RIVER;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET:
				
				guiState = GuiState.WAITING_FOR_FINAL_BET;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:

				RevealFinalAnimation();
				
				guiState = GuiState.FINAL_REVEAL;
				
				break;
			
			// The game's GAINS state maps to GAINS_ANIMATION, where the winning cards are
			// highlighted before the results panel takes over.
			case UltimateHoldemPoker_GameManager.GameState.GAINS:
				
				GainsAnimation();
				
				guiState = GuiState.GAINS_ANIMATION;
				
				break;
			
			
				
			// END_GAME on the game side maps to GAINS_DISPLAY, not to the GUI's END_GAME, which is
			// reached only through HandResult_NextScreen.
			case UltimateHoldemPoker_GameManager.GameState.END_GAME:
				
				guiState = GuiState.GAINS_DISPLAY;
				
				break;
				
				
			default:
				Debug.LogWarning("Should not be in default state : " + newGameState.ToString());
				break;
		}
	}
	
	
	/// <summary>
	/// Current GUI state; reading it is free, while the private setter does all the visibility work
	/// described below.
	/// </summary>
	public GuiState guiState
	{
		get
		{
			return _guiState;
		}
		
		private set
		{
			// Assigning the same state again is a no-op, so nothing is hidden or re-shown and
			// one-shot setup in the Show methods does not rerun.
			if (value != _guiState)
			{	
				// The banner's state is taken before Hide runs; Hide leaves the banner alone, and
				// comparing against this value avoids calling SetActive when the flag already
				// matches.
				bool currentAdBannerValue 	= adBanner != null ? adBanner.activeSelf : false;
				bool targetAdBannerValue 	= false;
				
	
				// The field is set before Hide and the Show calls, so any method they call that
				// reads _guiState, such as CanStartNotPriorityAnimation, already sees the new
				// state.
				_guiState = value;

				// Hide clears every panel and button first, so each case below only turns on what
				// its state needs; a state that turns nothing on, like NONE, ends with a bare
				// table.
				Hide();
			
				switch (_guiState)
				{
					case GuiState.NONE:
	
						break;
						
					case GuiState.IN_APP:
	
						InAppScreen_Show();
						
						break;
						
					case GuiState.HELP:
						
						HelpScreen_Show();
	
						break;
						
					case GuiState.OPTIONS:
	
						OptionsScreen_Show();
						
						break;
						
					// While in-app chips animate, only the skip button and the credits bar are
					// shown, and the cards stay hidden.
					case GuiState.IN_APP_CHIPS_ANIMATION:
	
						if (skipButton != null) skipButton.SetActive(true);
						targetAdBannerValue = true;
						
						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						break;
						
					case GuiState.WAITING_FOR_INITIAL_BET:
				
						WaitingForInitialBet_Show();
						targetAdBannerValue = true;
						
						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						// The halo repeats the low-stack test used in AdaptToNewGameState,
						// pointing the player to the credits rack while a refill is possible.
						if (rackHighlightHaloEffect != null && CasinoCreditsManager.manager.credits < UltimateHoldemPoker_GameManager.creditValueUnderRefillIsAvailable) rackHighlightHaloEffect.SetActive (true);
	
						break;
						
					case GuiState.WAITING_FOR_INITIAL_BET_WARNING:
						
						WaitingForInitialBet_Show();
						WaitingForInitialBet_Warning_Show();
	
						targetAdBannerValue = true;
						
						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						if (rackHighlightHaloEffect != null && CasinoCreditsManager.manager.credits < UltimateHoldemPoker_GameManager.creditValueUnderRefillIsAvailable) rackHighlightHaloEffect.SetActive (true);
						
						break;
						
					case GuiState.INITIAL_DEALING:
						
						if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(true);
						if (skipButton 			!= null) 	skipButton.SetActive(true);
						
						targetAdBannerValue = true;
						
						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						break;
						
					case GuiState.WAITING_FOR_FIRST_BET:
						
						WaitingForFirstBet_Show();
						if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(true);

						targetAdBannerValue = true;
						
						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						break;
						
					case GuiState.REVEAL_FLOP:
						
						if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(true);
						if (skipButton 			!= null) 	skipButton.SetActive(true);
						
						targetAdBannerValue = true;
						
						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						break;
						
					case GuiState.WAITING_FOR_SECOND_BET:
						
						WaitingForSecondBet_Show();
						if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(true);

						targetAdBannerValue = true;
						
						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						break;
					
					
					
					case GuiState.REVEAL_TURN_AND_RIVER:
						
						if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(true);
						if (skipButton 			!= null) 	skipButton.SetActive(true);
						
					
						targetAdBannerValue = true;
						
						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						break;
					
					case GuiState.WAITING_FOR_FINAL_BET:
						
						WaitingForFinalBet_Show();
						
						if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(true);

						targetAdBannerValue = true;
						
						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						break;
					
					case GuiState.FINAL_REVEAL:
						
						if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(true);
						if (skipButton 			!= null) 	skipButton.SetActive(true);
						
					
						targetAdBannerValue = true;

						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						break;
					
					// Both gains states share the hand result panel; when the total gain is above
					// zero Continue leads on to the detailed results, otherwise Play Again is
					// offered directly.
					case GuiState.GAINS_ANIMATION:
					case GuiState.GAINS_DISPLAY:
						
						HandResult_Show();
						
						if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(true);
						
						// A total of exactly zero counts as no win here and shows Play Again.
						if (UltimateHoldemPoker_GameManager.manager.gain_Total > 0)
						{
							if (continueButton != null) continueButton.SetActive(true);
						}
						else
						{
							if (playAgainButton != null) playAgainButton.SetActive(true);
						}
						
						
					
						targetAdBannerValue = true;

						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						// In the result states the halo is shown whatever the credit level.
						if (rackHighlightHaloEffect != null) rackHighlightHaloEffect.SetActive (true);
						
						break;
					
					// The detailed gains panel; GainResult_Show also hides and moves the card
					// sprites off the table.
					case GuiState.END_GAME:
					
						GainResult_Show();
						
						if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(true);
						
						
						if (playAgainButton != null) playAgainButton.SetActive(true);
						
						targetAdBannerValue = true;

						if (creditsDisplay != null) creditsDisplay.SetActive (true);
						if (creditsRackButton != null) creditsRackButton.SetActive (true);
						if (optionsButton != null ) optionsButton.SetActive(true);
						
						if (rackHighlightHaloEffect != null) rackHighlightHaloEffect.SetActive (true);
						
						break;
					
						
					default:
						Debug.LogWarning("Should not be in default state : " + _guiState.ToString());
						break;
				}
				
				// Toggles the banner only when its target differs from what it was before the
				// change, so a state that keeps the banner up never flickers it.
				if (adBanner != null && currentAdBannerValue != targetAdBannerValue)
				{
					adBanner.SetActive(targetAdBannerValue);
				}
			}
		}
	}
	
	/// <summary>
	/// Turns off every sub-screen, card parent, button and highlight that any state may turn on;
	/// the ad banner is left to the guiState setter. Also callable from the editor context menu.
	/// </summary>
	[ContextMenu("Hide")]
	protected virtual void Hide()
	{	
		InAppScreen_Hide();
		HelpScreen_Hide();
		OptionsScreen_Hide();
	
		WaitingForInitialBet_Warning_Hide();
		WaitingForInitialBet_Hide();
		WaitingForFirstBet_Hide();
		WaitingForSecondBet_Hide();
		WaitingForFinalBet_Hide();
		HandResult_Hide();
		GainResult_Hide();
	
	
		if (cardSpriteParent 	!= null) 	cardSpriteParent.SetActive(false);
		
		if (skipButton 			!= null) 	skipButton.SetActive(false);
		
		if (continueButton 		!= null) 	continueButton.SetActive(false);
		if (playAgainButton 	!= null) 	playAgainButton.SetActive(false);
		
		if (creditsDisplay != null) creditsDisplay.SetActive (false);
		if (creditsRackButton != null) creditsRackButton.SetActive (false);
		if (optionsButton != null ) optionsButton.SetActive(false);
		
		if (rackHighlightHaloEffect != null) rackHighlightHaloEffect.SetActive (false);
	}
	
	
	
	
	
	/// <summary>
	/// Shortens whole values that end in zeros. For example 5000 gives "5k", 3000000 gives "3m",
	/// and 2500000 gives "2500k" because it does not end in six zeros. 1500 stays "1500". A
	/// fraction is kept to one decimal, as the totals show it: 7.5 stays "7.5".
	/// </summary>
	public static string ConvertFloatToShortString(float floatValue)
	{
		// "0.#" drops a trailing ".0" and rounds to one decimal, so a whole value ends in its own
		// digits and the zero-suffix tests below work on the text.
		string shortString = floatValue.ToString("0.#");
		
		// The six-zero test comes first because every value ending in six zeros also ends in
		// three.
		if (shortString.EndsWith("000000"))
		{
			// The "0." format rounds the scaled value to a whole number, which absorbs float error
			// from the multiplication; for example 3000000 gives 3.0000 and prints "3".
			shortString = (floatValue * 0.000001f).ToString("0.") + "m";
		}
		else if (shortString.EndsWith("000"))
		{
			shortString = (floatValue * 0.001f).ToString("0.") + "k";
		}
		
		return shortString;
	}
	
	
	
	
	
	
	



	/// <summary>
	/// Hooks the daily refill event and the screen's own close event, then hides the screen until a
	/// refill arrives.
	/// </summary>
	public void InitDailyRefillScreen()
	{
		// Subscribed even when no refill screen is assigned; OpenDailyRefillScreen then does
		// nothing.
		UltimateHoldemPoker_GameManager.manager.onRefillAppend += OpenDailyRefillScreen;
        if (dailyRefillScreen != null)
		{
    		dailyRefillScreen.onScreenDispose += DailyRefillScreen_Dispose;
            dailyRefillScreen.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Shows the refill popup over whatever the GUI state is; guiState is not changed, so the table
    /// under it stays as it was.
    /// </summary>
    public void OpenDailyRefillScreen(int refillAmount)
	{
        if (dailyRefillScreen != null)
		{
			dailyRefillScreen.gameObject.SetActive(true);
			
			if (dailyRefillLabel != null) 
			{
				// The localized text carries an XXX placeholder that is replaced by the refill
				// amount, e.g. 500 gives "500".
				dailyRefillLabel.text = Localization.Get("DAILY_REFILL").Replace("XXX", refillAmount.ToString("0."));
			}
		}
	}
	
	public void DailyRefillScreen_Dispose()
	{
        if (dailyRefillScreen != null) dailyRefillScreen.gameObject.SetActive(false);
	}
	
	
	
	
	
	/// <summary>
	/// The handler ignores the new value and the direction flags and always recomputes the label
	/// from the managers, so the label never depends on event order.
	/// </summary>
	protected void InitCreditAndBetLabels()
	{
		// Kept in a field so OnDestroy can remove this exact delegate instance from the static
		// event.
		creditsChangedHandler = delegate (float newCreditValue, bool isGreater)
		{
			UpdateCreditsLabel();
		};
		CasinoCreditsManager.onCasinoCreditChanged += creditsChangedHandler;
	}

	/// <summary>
	/// Holds the delegate created in InitCreditAndBetLabels; it stays null until Start has run.
	/// </summary>
	protected CasinoCreditsManager.OnCasinoCreditChanged creditsChangedHandler;

	// The static event outlives this scene, so the handler leaves it with the manager.
	protected void OnDestroy()
	{
		CasinoCreditsManager.onCasinoCreditChanged -= creditsChangedHandler;
	}
	
	/// <summary>
	/// While bets are being placed, credits are shown net of the pending bets, which are not yet
	/// taken from the stack.
	/// </summary>
	protected void UpdateCreditsLabel()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET)
		{
				// Ante and blind are equal, so their shared amount counts twice, plus trips: 1000
				// credits, 50 ante and 20 trips show 1000 - (100 + 20) = 880.
				if (credits_Label != null) 		credits_Label.text 		= (CasinoCreditsManager.manager.credits - (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 2 + UltimateHoldemPoker_GameManager.manager.bet_Trips)).ToString("0.#");
		}
		else
		{
				if (credits_Label != null) 		credits_Label.text 		= (CasinoCreditsManager.manager.credits).ToString("0.#");
		}
	}
	
	/// <summary>
	/// Refreshes every label and control of the initial-bet screen from the game manager; it runs
	/// after each show, drop and cancel.
	/// </summary>
	protected void UpdateValueLabels()
	{	
		UpdateCreditsLabel();
		
			if (tripsBet_Label != null) 	
			{
				tripsBet_Label.text 		= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.bet_Trips);
				// A bet label is visible only while its bet is above zero, so an empty spot shows
				// no "0".
				tripsBet_Label.cachedGameObject.SetActive(UltimateHoldemPoker_GameManager.manager.bet_Trips > 0);
			}		
			
			if (anteBet_Label != null) 		
			{
				anteBet_Label.text 			= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind);
				anteBet_Label.cachedGameObject.SetActive(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind > 0);
			}
			
			if (blindBet_Label != null) 	
			{
				blindBet_Label.text 		= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind);
				blindBet_Label.cachedGameObject.SetActive(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind > 0);
			}
			
			// The play bet is never placed during initial betting, so its label is always hidden
			// here.
			playBet_Label.cachedGameObject.SetActive(false);
		
		
		// Cancel needs any bet on the table; Deal needs an ante, since a trips bet alone is not
		// enough to play.
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET)
		{
			if (panel_ButtonCancel != null) 	panel_ButtonCancel.SetActive(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind > 0 || UltimateHoldemPoker_GameManager.manager.bet_Trips > 0);
			// Trips without ante shows Cancel but not Deal.
			if (panel_ButtonDeal != null)		panel_ButtonDeal.SetActive(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind > 0);
		}

	    // A chip stays draggable only if its value fits in the credits left after pending bets:
	    // with 880 left, a 1000 chip is hidden and a 500 chip is shown.
	    dragableChip1.gameObject.SetActive((UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip1.value <= (CasinoCreditsManager.manager.credits - (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 2 + UltimateHoldemPoker_GameManager.manager.bet_Trips))));
	    dragableChip2.gameObject.SetActive((UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip2.value <= (CasinoCreditsManager.manager.credits - (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 2 + UltimateHoldemPoker_GameManager.manager.bet_Trips))));
	    dragableChip3.gameObject.SetActive((UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip3.value <= (CasinoCreditsManager.manager.credits - (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 2 + UltimateHoldemPoker_GameManager.manager.bet_Trips))));
	    dragableChip4.gameObject.SetActive((UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip4.value <= (CasinoCreditsManager.manager.credits - (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 2 + UltimateHoldemPoker_GameManager.manager.bet_Trips))));


		// The tutorial hint appears only on an empty table and goes away with the first chip.
		if (UltimateHoldemPoker_GameManager.manager.bet_Trips > 0 || UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind > 0)
		{
			WaitingForInitialBet_Tutorial_Hide();
		}
		else
		{
			WaitingForInitialBet_Tutorial_Show();
		}
	}
	
	/// <summary>
	/// Copies the current card data into the nine sprites; each count guard skips a sprite whose
	/// list is too short, leaving its previous card in place.
	/// </summary>
	protected void SetGraphicCardValues()
	{
		// Dealer and hole lists use indices 0 and 1.
		if (cardSprite_Dealer_1 != null && UltimateHoldemPoker_GameManager.manager.dealerCards.Count > 0) 	cardSprite_Dealer_1.SetCardLogic(UltimateHoldemPoker_GameManager.manager.dealerCards[0], false);
		if (cardSprite_Dealer_2 != null && UltimateHoldemPoker_GameManager.manager.dealerCards.Count > 1) 	cardSprite_Dealer_2.SetCardLogic(UltimateHoldemPoker_GameManager.manager.dealerCards[1], false);
		
		if (cardSprite_Hole_1 != null && UltimateHoldemPoker_GameManager.manager.holeCards.Count > 0) 		cardSprite_Hole_1.SetCardLogic(UltimateHoldemPoker_GameManager.manager.holeCards[0], false);
		if (cardSprite_Hole_2 != null && UltimateHoldemPoker_GameManager.manager.holeCards.Count > 1) 		cardSprite_Hole_2.SetCardLogic(UltimateHoldemPoker_GameManager.manager.holeCards[1], false);
		
		// Community cards are read in deal order: indices 0 to 2 are the flop, 3 the turn and 4
		// the river.
		if (cardSprite_Flop_1 != null && UltimateHoldemPoker_GameManager.manager.communityCards.Count > 0) 	cardSprite_Flop_1.SetCardLogic(UltimateHoldemPoker_GameManager.manager.communityCards[0], false);
		if (cardSprite_Flop_2 != null && UltimateHoldemPoker_GameManager.manager.communityCards.Count > 1) 	cardSprite_Flop_2.SetCardLogic(UltimateHoldemPoker_GameManager.manager.communityCards[1], false);
		if (cardSprite_Flop_3 != null && UltimateHoldemPoker_GameManager.manager.communityCards.Count > 2) 	cardSprite_Flop_3.SetCardLogic(UltimateHoldemPoker_GameManager.manager.communityCards[2], false);
		
		if (cardSprite_Turn != null && UltimateHoldemPoker_GameManager.manager.communityCards.Count > 3) 	cardSprite_Turn.SetCardLogic(UltimateHoldemPoker_GameManager.manager.communityCards[3], false);
		if (cardSprite_River != null && UltimateHoldemPoker_GameManager.manager.communityCards.Count > 4) 	cardSprite_River.SetCardLogic(UltimateHoldemPoker_GameManager.manager.communityCards[4], false);
	}
	
	

	
	/// <summary>
	/// Opening a screen is only a guiState change; the setter's Hide closes the table panels and
	/// InAppScreen_Show opens the store.
	/// </summary>
	public void OpenInAppScreen()
	{
		guiState = GuiState.IN_APP;
	}
	
    protected void InAppScreen_Show()
	{
        // Subscribes to the screen's dispose event once, even if the screen is opened many times.
        if (!inAppScreenInitialized)
        {
            inAppScreenInitialized = true;

            if (inAppScreen != null)
    			inAppScreen.onScreenDispose += InAppScreen_Dispose;
        }
		
        if (inAppScreen != null)
		    inAppScreen.gameObject.SetActive(true);
	}
	
    protected void InAppScreen_Hide()
    {
        if (inAppScreen != null)
		    inAppScreen.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Closes the store by rebuilding the GUI state from the game state, then replays any pending
	/// chips animation if the new state allows it.
	/// </summary>
	public void InAppScreen_Dispose()
	{
		// GAINS and END_GAME both return to GAINS_DISPLAY, so the gains highlight is not replayed
		// after the store closes.
		switch (UltimateHoldemPoker_GameManager.manager.gameState)
		{
			case UltimateHoldemPoker_GameManager.GameState.NONE:
				
				guiState = GuiState.NONE;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET:
				
				guiState = GuiState.WAITING_FOR_INITIAL_BET;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
			
				guiState = GuiState.INITIAL_DEALING;
			
				break;
			
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET:
				
				guiState = GuiState.WAITING_FOR_FIRST_BET;
				
				break;
								
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:

				guiState = GuiState.REVEAL_FLOP;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET:
				
				guiState = GuiState.WAITING_FOR_SECOND_BET;
				
				break;
								
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:

				guiState = GuiState.REVEAL_TURN_AND_RIVER;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET:
				
				guiState = GuiState.WAITING_FOR_FINAL_BET;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:

				guiState = GuiState.FINAL_REVEAL;
				
				break;
			
			// Returning here from the store gives GAINS_DISPLAY rather than GAINS_ANIMATION.
			case UltimateHoldemPoker_GameManager.GameState.GAINS:
				
				guiState = GuiState.GAINS_DISPLAY;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.END_GAME:
		
				guiState = GuiState.GAINS_DISPLAY;
				
				break;
				
			default:
				Debug.LogWarning("Should not be in default state : " + UltimateHoldemPoker_GameManager.manager.gameState.ToString());
				break;
		}
		
		// This check comes after the switch on purpose: CanStartNotPriorityAnimation reads
		// _guiState and returns false while it is still IN_APP.
		if (UltimateHoldemPoker_AnimationsManager.creditsToAnimate > 0 && CanStartNotPriorityAnimation())
		{
			UltimateHoldemPoker_AnimationsManager.manager.GiveInAppChips_Animation_Start();
		}
	}
	
	/// <summary>
	/// Help is reached from options; closing it goes back to options through HelpScreen_Dispose.
	/// </summary>
	public void OpenHelpScreen()
	{
		guiState = GuiState.HELP;
	}
	
	protected void HelpScreen_Show()
	{
		if (!helpScreenInitialized)
		{
			helpScreenInitialized = true;

			if (helpScreen != null)
				helpScreen.onScreenDispose += HelpScreen_Dispose;
		}
		
		if (helpScreen != null)
			helpScreen.gameObject.SetActive(true);
	}
	
	protected void HelpScreen_Hide()
	{
        if (helpScreen != null)
    		helpScreen.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Used both by the help screen's dispose event and by Escape in Update.
	/// </summary>
	public void HelpScreen_Dispose()
	{
		guiState = GuiState.OPTIONS;
	}
	



	/// <summary>
	/// Opening options from any in-game state only swaps the GUI state; the game manager's state is
	/// not touched, so the round resumes where it was when options close.
	/// </summary>
	public void OpenOptionsScreen()
	{
		guiState = GuiState.OPTIONS;
	}
	
	protected void OptionsScreen_Show()
	{
		if (!optionsScreenInitialized)
		{
			optionsScreenInitialized = true;

			if (optionsScreen != null)
				optionsScreen.onScreenDispose += OptionsScreen_Dispose;
		}
		
		if (optionsScreen != null)
			optionsScreen.gameObject.SetActive(true);
	}
	
	protected void OptionsScreen_Hide()
	{
        if (optionsScreen != null)
    		optionsScreen.gameObject.SetActive(false);
	}

	/// <summary>
	/// Leaves this scene by name through the legacy scene-loading call.
	/// </summary>
	public void OptionsScreen_BackToMainMenu()
	{
		Application.LoadLevel(mainMenuSceneName);
	}
	
	/// <summary>
	/// Same mapping as InAppScreen_Dispose, but without restarting the in-app chips animation.
	/// </summary>
	public void OptionsScreen_Dispose()
	{
		switch (UltimateHoldemPoker_GameManager.manager.gameState)
		{
			case UltimateHoldemPoker_GameManager.GameState.NONE:
				
				guiState = GuiState.NONE;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET:
				
				guiState = GuiState.WAITING_FOR_INITIAL_BET;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
			
				guiState = GuiState.INITIAL_DEALING;
			
				break;
			
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET:
				
				guiState = GuiState.WAITING_FOR_FIRST_BET;
				
				break;
								
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:

				guiState = GuiState.REVEAL_FLOP;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET:
				
				guiState = GuiState.WAITING_FOR_SECOND_BET;
				
				break;
								
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:

				guiState = GuiState.REVEAL_TURN_AND_RIVER;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET:
				
				guiState = GuiState.WAITING_FOR_FINAL_BET;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:

				guiState = GuiState.FINAL_REVEAL;
				
				break;
			
			case UltimateHoldemPoker_GameManager.GameState.GAINS:
				
				guiState = GuiState.GAINS_DISPLAY;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.END_GAME:
		
				guiState = GuiState.GAINS_DISPLAY;
				
				break;
				
			default:
				Debug.LogWarning("Should not be in default state : " + UltimateHoldemPoker_GameManager.manager.gameState.ToString());
				break;
		}
	}






	// --------------------------------------------------
	// IN-APP CHIPS
	// --------------------------------------------------
	
	public void OpenScreenInAppChipsAnimation()
	{
		// Shows the skip button and credits over the table while chips are being added;
		// ScreenInAppChipsAnimation_Dispose leaves this state.
		guiState = GuiState.IN_APP_CHIPS_ANIMATION;
	}
	
	/// <summary>
	/// Ends the chips animation at once, then restores the GUI state; the skip call comes first so
	/// the animation is finished before the table panels return.
	/// </summary>
	public void ScreenInAppChipsAnimation_Dispose()
	{
		// Jumps the animation to its end on the animations manager before the state changes.
		UltimateHoldemPoker_AnimationsManager.manager.GiveInAppChips_Animation_Skip();

		
		switch (UltimateHoldemPoker_GameManager.manager.gameState)
		{
			case UltimateHoldemPoker_GameManager.GameState.NONE:
				
				guiState = GuiState.NONE;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET:
				
				guiState = GuiState.WAITING_FOR_INITIAL_BET;
				
				break;
				
			// The chips animation should not run during deal or reveal states, since
			// CanStartNotPriorityAnimation refuses them; if it did, the GUI jumps to the betting
			// state that follows, logging a warning.
			case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
			
				Debug.LogWarning("Should not be in state (because an priority animation was playing) : " + UltimateHoldemPoker_GameManager.manager.gameState.ToString());
				
				guiState = GuiState.WAITING_FOR_FIRST_BET;
			
				break;
			
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET:
				
				guiState = GuiState.WAITING_FOR_FIRST_BET;
				
				break;
								
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:

				Debug.LogWarning("Should not be in state (because an priority animation was playing) : " + UltimateHoldemPoker_GameManager.manager.gameState.ToString());
				
				guiState = GuiState.WAITING_FOR_SECOND_BET;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET:
				
				guiState = GuiState.WAITING_FOR_SECOND_BET;
				
				break;
								
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:

				Debug.LogWarning("Should not be in state (because an priority animation was playing) : " + UltimateHoldemPoker_GameManager.manager.gameState.ToString());
				
				guiState = GuiState.WAITING_FOR_FINAL_BET;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET:
				
				guiState = GuiState.WAITING_FOR_FINAL_BET;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:

				Debug.LogWarning("Should not be in state (because an priority animation was playing) : " + UltimateHoldemPoker_GameManager.manager.gameState.ToString());
				
				guiState = GuiState.GAINS_DISPLAY;
				
				break;
			
			case UltimateHoldemPoker_GameManager.GameState.GAINS:
				
				guiState = GuiState.GAINS_DISPLAY;
				
				break;
				
			case UltimateHoldemPoker_GameManager.GameState.END_GAME:
		
				guiState = GuiState.GAINS_DISPLAY;
				
				break;
				
			default:
				Debug.LogWarning("Should not be in default state : " + UltimateHoldemPoker_GameManager.manager.gameState.ToString());
				break;
		}
	}
	
	

	
	
	
	
	
	
	// --------------------------------------------------
	// WAITING FOR INITIAL BET SCREEN
	// --------------------------------------------------

	protected void WaitingForInitialBet_Tutorial_Show()
	{
		// Tutorial and warning panels are toggled without null checks, unlike most other objects
		// here.
		screen_WaitingForInitialBet_Tutorial.SetActive(true);
	}
	protected void WaitingForInitialBet_Tutorial_Hide()
	{
		screen_WaitingForInitialBet_Tutorial.SetActive(false);
	}


	protected void WaitingForInitialBet_Warning_Show()
	{
		screen_WaitingForInitialBet_Warning.SetActive(true);
	}
	protected void WaitingForInitialBet_Warning_Hide()
	{
		screen_WaitingForInitialBet_Warning.SetActive(false);
	}
	 
	/// <summary>
	/// Called by the warning panel's button; the setter hides the warning and reopens the plain bet
	/// screen.
	/// </summary>
	public void WaitingForInitialBet_Warning_Done()
	{
		guiState = GuiState.WAITING_FOR_INITIAL_BET;
	}
	

	/// <summary>
	/// Builds the initial-bet screen: it lets the game manager fix the bet interval for the current
	/// stack, configures the chips from that interval and refreshes all labels.
	/// </summary>
	protected void WaitingForInitialBet_Show()
	{
		// Must run before the chips read GetCurrentBetInterval, so they show values of the
		// interval that fits the current credits.
		UltimateHoldemPoker_GameManager.manager.CheckCurrentBetInterval();
		UltimateHoldemPoker_GameManager.manager.AdaptCurrentBetToCurrentBetInterval();

		screen_WaitingForInitialBet.SetActive(true);
		
		// Drop handlers are attached only once; the screen is shown again on every round and after
		// every warning.
		if (!WaitingForInitialBet_Initialized)
		{
		    WaitingForInitialBet_Initialized = true;
		
			if (anteBet_NGuiEvents != null) anteBet_NGuiEvents.onDropDelegate += OnDrop_AnteBet;
			// The blind target reuses the ante handler, so dropping a chip on either raises the
			// shared ante-and-blind bet.
			if (blindBet_NGuiEvents != null) blindBet_NGuiEvents.onDropDelegate += OnDrop_AnteBet;
			if (tripsBet_NGuiEvents != null) tripsBet_NGuiEvents.onDropDelegate += OnDrop_TripsBet;
		}
		
		
		// Each chip's value and sprite come from the same interval entry, chip1 to chip5 in order.
		dragableChip1.SetBetValue(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip1.value);
		dragableChip2.SetBetValue(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip2.value);
		dragableChip3.SetBetValue(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip3.value);
		dragableChip4.SetBetValue(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip4.value);
		dragableChip5.SetBetValue(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip5.value);
		
		dragableChip1.SetSpriteName(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip1.spriteName);
		dragableChip2.SetSpriteName(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip2.spriteName);
		dragableChip3.SetSpriteName(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip3.spriteName);
		dragableChip4.SetSpriteName(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip4.spriteName);
		dragableChip5.SetSpriteName(UltimateHoldemPoker_GameManager.manager.GetCurrentBetInterval().chip5.spriteName);
		
		
		dragableChip1.Reset();
		dragableChip2.Reset();
		dragableChip3.Reset();
		dragableChip4.Reset();
		dragableChip5.Reset();

		// The fifth chip is set up like the others but hidden; UpdateValueLabels then shows or
		// hides only chips 1 to 4.
		dragableChip5.gameObject.SetActive(false);


		// Runs last so chip visibility, labels, Cancel, Deal and the tutorial all match the bets
		// as they now stand.
		UpdateValueLabels();
	}
	
	/// <summary>
	/// Also clears Cancel, Deal and the tutorial, which UpdateValueLabels may have turned on.
	/// </summary>
	protected void WaitingForInitialBet_Hide()
	{
        screen_WaitingForInitialBet.SetActive(false);
		
		if (panel_ButtonCancel != null) 	panel_ButtonCancel.SetActive(false);
		if (panel_ButtonDeal != null)		panel_ButtonDeal.SetActive(false);
		
		WaitingForInitialBet_Tutorial_Hide();
	}
	
	
	/// <summary>
	/// Handles a chip dropped on ante or blind; a refused raise switches to the warning state with
	/// a message, and the labels are refreshed in every case.
	/// </summary>
	public void OnDrop_AnteBet(GameObject drag)
	{
		UltimateHoldemPoker_ChipWithGui dragChip = drag.GetComponent<UltimateHoldemPoker_ChipWithGui>();
		
		if (dragChip != null)
		{
			// IncreaseInitialBet returns false when the game manager refuses the raise; the amount
			// is then left unchanged.
			if (!UltimateHoldemPoker_GameManager.manager.IncreaseInitialBet(dragChip.betValue))
			{
				if (screen_WaitingForInitialBet_Warning_Label != null)
				{
					// Below the refill threshold the warning points to the empty stack instead of
					// a bet limit.
					if (CasinoCreditsManager.manager.credits < UltimateHoldemPoker_GameManager.creditValueUnderRefillIsAvailable)
					{
						screen_WaitingForInitialBet_Warning_Label.text = Localization.Get("WARNING_NO_STACK");
					}
					else
					{
						// The suggested ante is the credits left after five ante amounts and
						// trips, divided by five, capped by the maximum ante and rounded down:
						// 1000 credits, 50 ante, 20 trips give (1000 - 270) * 0.2 = 146.
						float newBet = Mathf.Floor(Mathf.Min((CasinoCreditsManager.manager.credits - (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 5 + UltimateHoldemPoker_GameManager.manager.bet_Trips))*0.2f, UltimateHoldemPoker_GameManager.manager.GetMaxAnteBet()));
						
						screen_WaitingForInitialBet_Warning_Label.text = Localization.Get("WARNING_MAX_ANTE").Replace("XXX", newBet.ToString("0."));
					}
				}
				
				// Entering the warning state re-runs WaitingForInitialBet_Show, so the chips are
				// reset and rebuilt under the warning.
				guiState = GuiState.WAITING_FOR_INITIAL_BET_WARNING;
			}
			
			// Runs whether the raise was accepted or refused, so labels always reflect the game
			// manager's bets.
			UpdateValueLabels();
		}
	}
	
	/// <summary>
	/// Same flow as OnDrop_AnteBet for the trips spot, with its own limit text.
	/// </summary>
	public void OnDrop_TripsBet(GameObject drag)
	{
		UltimateHoldemPoker_ChipWithGui dragChip = drag.GetComponent<UltimateHoldemPoker_ChipWithGui>();
		
		if (dragChip != null)
		{
			if (!UltimateHoldemPoker_GameManager.manager.IncreaseTrips(dragChip.betValue))
			{
				if (screen_WaitingForInitialBet_Warning_Label != null)
				{
					if (CasinoCreditsManager.manager.credits < UltimateHoldemPoker_GameManager.creditValueUnderRefillIsAvailable)
					{
						screen_WaitingForInitialBet_Warning_Label.text = Localization.Get("WARNING_NO_STACK");
					}
					else
					{
						// The suggested trips amount is the smaller of the credits left after five
						// ante amounts and trips, and the room under the trips maximum: 1000
						// credits, 50 ante, 20 trips and a 100 maximum give min(730, 80) = 80.
						float newBet = Mathf.Floor(Mathf.Min((CasinoCreditsManager.manager.credits - (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 5 + UltimateHoldemPoker_GameManager.manager.bet_Trips)), UltimateHoldemPoker_GameManager.manager.GetMaxTripsBet() - UltimateHoldemPoker_GameManager.manager.bet_Trips));
						
						screen_WaitingForInitialBet_Warning_Label.text = Localization.Get("WARNING_MAX_TRIPS").Replace("XXX", newBet.ToString("0."));
					}
				}
				
				guiState = GuiState.WAITING_FOR_INITIAL_BET_WARNING;
			}
			
			UpdateValueLabels();
		}
	}
	
	
	/// <summary>
	/// Clears both the ante-and-blind and trips bets in one press, then refreshes labels so Cancel
	/// and Deal hide again.
	/// </summary>
	public void WaitingForInitialBet_CancelButtonPressed()
	{
		UltimateHoldemPoker_GameManager.manager.CancelInitialBet();
		UltimateHoldemPoker_GameManager.manager.CancelTrips();

		UpdateValueLabels();
	}
	
	/// <summary>
	/// Only informs the game manager; the screen changes when the game manager raises its next
	/// state.
	/// </summary>
	public void WaitingForInitialBet_DealButtonPressed()
	{
		UltimateHoldemPoker_GameManager.manager.InitialBetDone();
	}










	
	
	// --------------------------------------------------
	// WAITING FOR FIRST BET SCREEN
	// --------------------------------------------------

	protected void WaitingForFirstBet_Show()
	{
		// Pass is always offered at the first decision; the raise buttons depend on the stack.
		if (passButton != null) passButton.SetActive(true);

		// A raise is offered only if the credits cover it: with 350 credits and a 100 ante, x3
		// (300) is shown and x4 (400) is not.
		if (CasinoCreditsManager.manager.credits >= (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 4) && betX4Button != null) betX4Button.SetActive(true);
		if (CasinoCreditsManager.manager.credits >= (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 3) && betX3Button != null) betX3Button.SetActive(true);
	}
	
	protected void WaitingForFirstBet_Hide()
	{
		if (passButton != null) passButton.SetActive(false);
		
		if (betX4Button != null) betX4Button.SetActive(false);
		if (betX3Button != null) betX3Button.SetActive(false);
	}
	
	/// <summary>
	/// Each raise button checks the GUI state, so a click that arrives after the state moved on,
	/// for example during the flop reveal, is ignored.
	/// </summary>
	public void FirstBet_x4()
	{
		if (guiState == GuiState.WAITING_FOR_FIRST_BET)
			UltimateHoldemPoker_GameManager.manager.PlayBet(4);
	}
	
	public void FirstBet_x3()
	{
		if (guiState == GuiState.WAITING_FOR_FIRST_BET)
			UltimateHoldemPoker_GameManager.manager.PlayBet(3);
	}
	
	
	
	
	

	
	
	// --------------------------------------------------
	// WAITING FOR SECOND BET SCREEN
	// --------------------------------------------------
	
	protected void WaitingForSecondBet_Show()
	{
		if (passButton != null) passButton.SetActive(true);

		// The second decision offers only a 2x raise, shown when credits reach twice the ante.
		if (CasinoCreditsManager.manager.credits >= (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 2) && betX2Button != null) betX2Button.SetActive(true);
	}
	
	protected void WaitingForSecondBet_Hide()
	{
		if (passButton != null) passButton.SetActive(false);
		
		if (betX2Button != null) betX2Button.SetActive(false);
	}
	
	/// <summary>
	/// PlayBet receives the multiplier; the amount it takes is worked out by the game manager.
	/// </summary>
	public void SecondBet_x2()
	{
		if (guiState == GuiState.WAITING_FOR_SECOND_BET)
			UltimateHoldemPoker_GameManager.manager.PlayBet(2);
	}
	
	
	
	
	
	

	
	
	// --------------------------------------------------
	// WAITING FOR FINAL BET SCREEN
	// --------------------------------------------------
	
	protected void WaitingForFinalBet_Show()
	{
		if (abandonButton != null) abandonButton.SetActive(true);
		
		// The final decision offers a 1x raise, shown when credits cover one ante, beside the
		// abandon button.
		if (CasinoCreditsManager.manager.credits >= (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind * 1) && betX1Button != null) betX1Button.SetActive(true);
	}
	
	protected void WaitingForFinalBet_Hide()
	{
		if (abandonButton != null) abandonButton.SetActive(false);

		if (betX1Button != null) betX1Button.SetActive(false);
	}
	
	public void FinalBet_x1()
	{
		if (guiState == GuiState.WAITING_FOR_FINAL_BET)
			UltimateHoldemPoker_GameManager.manager.PlayBet(1);
	}
	
	/// <summary>
	/// One button serves as pass at the first two decisions and as abandon at the last; each tells
	/// the game manager its step is done, and in GAINS_ANIMATION it moves on to GAINS_DISPLAY.
	/// </summary>
	public void PassOrAbandon()
	{
		switch (_guiState)
		{
			case GuiState.NONE:
				
				break;
				
			case GuiState.WAITING_FOR_INITIAL_BET:
				
				break;
				
			case GuiState.WAITING_FOR_INITIAL_BET_WARNING:
				
				break;
				
			case GuiState.INITIAL_DEALING:
				
				break;
				
			// The Done calls only report the decision; the GUI follows when the game manager
			// changes state.
			case GuiState.WAITING_FOR_FIRST_BET:
				
				UltimateHoldemPoker_GameManager.manager.FirstBetDone();
				
				break;
								
			case GuiState.REVEAL_FLOP:

				break;
				
			case GuiState.WAITING_FOR_SECOND_BET:
				
				UltimateHoldemPoker_GameManager.manager.SecondBetDone();
				
				break;
								
			case GuiState.REVEAL_TURN_AND_RIVER:

				break;
				
			case GuiState.WAITING_FOR_FINAL_BET:
				
				UltimateHoldemPoker_GameManager.manager.FinalBetDone();
				
				break;
				
			case GuiState.FINAL_REVEAL:

				break;
			
			// Here the same button leaves the highlight state for the result display without
			// telling the game manager.
			case GuiState.GAINS_ANIMATION:
				
				guiState = GuiState.GAINS_DISPLAY;
				
				break;
			
			case GuiState.GAINS_DISPLAY:
				
				break;
				
			case GuiState.END_GAME:
		
				break;
				
			default:
				Debug.LogWarning("Should not be in default state : " + _guiState.ToString());
				break;
		}
	}








	// --------------------------------------------------
	// HAND RESULT SCREEN
	// --------------------------------------------------
	
	protected void HandResult_Show(bool instant = false)
	{
		// With instant set, cards are placed and revealed without resetting their light, so
		// highlights from GainsAnimation stay; the guiState setter calls this without it.
		if (instant)
		{
			InstantPlaceRevealedCards(false);
		}
		
		if (handResults != null) handResults.SetActive(true);
		
		
		// The hand value's enum name is used as the localization key for the hand name.
		if (playerHandResult != null) playerHandResult.text 	= Localization.Get(UltimateHoldemPoker_GameManager.manager.playerHandResult.handValue.ToString());
		if (dealerHandResult != null) dealerHandResult.text 	= Localization.Get(UltimateHoldemPoker_GameManager.manager.dealerHandResult.handValue.ToString());

        // All three outcome texts and the amount are turned off first, so only one outcome text
        // remains after the test below.
        if (gainsDisplay_WinText    != null) gainsDisplay_WinText.SetActive(false);
        if (gainsDisplay_DrawText   != null) gainsDisplay_DrawText.SetActive(false);
        if (gainsDisplay_LoseText   != null) gainsDisplay_LoseText.SetActive(false);
        if (gainsDisplay_Amount     != null) gainsDisplay_Amount.cachedGameObject.SetActive(false);


        // The sign of handComparaison picks the text: positive for a win, zero for a draw,
        // negative for a loss.
        if (UltimateHoldemPoker_GameManager.manager.handComparaison > 0)
        {
            if (gainsDisplay_WinText != null) gainsDisplay_WinText.SetActive(true);
        }
        else if (UltimateHoldemPoker_GameManager.manager.handComparaison == 0)
        {
            if (gainsDisplay_DrawText != null) gainsDisplay_DrawText.SetActive(true);
        }
        else
        {
            if (gainsDisplay_LoseText != null) gainsDisplay_LoseText.SetActive(true);
        }


        if (gainsDisplay_Amount != null)
        {
            gainsDisplay_Amount.cachedGameObject.SetActive(true);
            // The amount is shown without sign, with the outcome text telling win from loss: a
            // gain_Total of -30 shows "30".
            gainsDisplay_Amount.text = Mathf.Abs(UltimateHoldemPoker_GameManager.manager.gain_Total).ToString("0.#");
        }

        if (gainsDisplay != null) gainsDisplay.SetActive(true);
	}
	
	protected void HandResult_Hide()
	{
		if (handResults != null) handResults.SetActive(false);

		if (gainsDisplay != null) gainsDisplay.SetActive(false);
	}
	
	/// <summary>
	/// Continue from the hand result; it moves on to the detailed results only from the two gains
	/// states.
	/// </summary>
	public void HandResult_NextScreen()
	{
		if (guiState == GuiState.GAINS_ANIMATION || guiState == GuiState.GAINS_DISPLAY)
			guiState = GuiState.END_GAME;
	}







	// --------------------------------------------------
	// GAIN RESULT SCREEN
	// --------------------------------------------------
	
	protected void GainResult_Show()
	{
		// Cards are reset and hidden so the detailed results panel is not covered by the table
		// cards.
		ResetCardPositions();
		
		if (gainResults != null) gainResults.SetActive(true);
		
		// The trips bet is listed only when trips paid out; the other bet labels show when their
		// gain is zero or more, which hides bets that were lost.
		if (gainResult_Trips_Bet != null) 				{ gainResult_Trips_Bet.text 		= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.bet_Trips); 		gainResult_Trips_Bet.gameObject.SetActive(UltimateHoldemPoker_GameManager.manager.gain_Trips > 0); }
		// Ante and blind share one amount, so both bet labels show the same text.
		if (gainResult_Ante_Bet != null) 				{ gainResult_Ante_Bet.text 			= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind); 	gainResult_Ante_Bet.gameObject.SetActive(UltimateHoldemPoker_GameManager.manager.gain_Ante >= 0); }
		if (gainResult_Blind_Bet != null) 				{ gainResult_Blind_Bet.text 		= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind); 	gainResult_Blind_Bet.gameObject.SetActive(UltimateHoldemPoker_GameManager.manager.gain_Blind >= 0); }
		if (gainResult_Play_Bet != null) 				{ gainResult_Play_Bet.text 			= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.bet_Play); 			gainResult_Play_Bet.gameObject.SetActive(UltimateHoldemPoker_GameManager.manager.gain_Play >= 0); }
		
		if (gainResult_Trips_Gain != null) 				{ gainResult_Trips_Gain.text 		= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.gain_Trips); 		gainResult_Trips_Gain.gameObject.SetActive(UltimateHoldemPoker_GameManager.manager.gain_Trips > 0);  }
		if (gainResult_Ante_Gain != null) 				
		{ 
			// A zero ante gain shows the ante amount instead of "0", so an ante that was pushed
			// back shows the stake returned.
			if (UltimateHoldemPoker_GameManager.manager.gain_Ante == 0)
			{
				gainResult_Ante_Gain.text 	= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind);  }
			else
			{
				gainResult_Ante_Gain.text 	= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.gain_Ante); 		
			}
			gainResult_Ante_Gain.gameObject.SetActive(UltimateHoldemPoker_GameManager.manager.gain_Ante >= 0);  
		}
		// Blind and play gains are listed only when strictly positive, unlike the ante.
		if (gainResult_Blind_Gain != null) 				{ gainResult_Blind_Gain.text 		= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.gain_Blind); 		gainResult_Blind_Gain.gameObject.SetActive(UltimateHoldemPoker_GameManager.manager.gain_Blind > 0);  }
		if (gainResult_Play_Gain != null) 				{ gainResult_Play_Gain.text 		= ConvertFloatToShortString(UltimateHoldemPoker_GameManager.manager.gain_Play); 		gainResult_Play_Gain.gameObject.SetActive(UltimateHoldemPoker_GameManager.manager.gain_Play > 0);  }
		
		
		
		
        if (gainsResultDisplay_WinText    != null) gainsResultDisplay_WinText.SetActive(false);
        if (gainsResultDisplay_DrawText   != null) gainsResultDisplay_DrawText.SetActive(false);
        if (gainsResultDisplay_LoseText   != null) gainsResultDisplay_LoseText.SetActive(false);
        if (gainsResultDisplay_Amount     != null) gainsResultDisplay_Amount.cachedGameObject.SetActive(false);


        if (UltimateHoldemPoker_GameManager.manager.handComparaison > 0)
        {
            if (gainsResultDisplay_WinText != null) gainsResultDisplay_WinText.SetActive(true);
        }
        else if (UltimateHoldemPoker_GameManager.manager.handComparaison == 0)
        {
            if (gainsResultDisplay_DrawText != null) gainsResultDisplay_DrawText.SetActive(true);
        }
        else
        {
            if (gainsResultDisplay_LoseText != null) gainsResultDisplay_LoseText.SetActive(true);
        }


        if (gainsResultDisplay_Amount != null)
        {
            gainsResultDisplay_Amount.cachedGameObject.SetActive(true);
            gainsResultDisplay_Amount.text = Mathf.Abs(UltimateHoldemPoker_GameManager.manager.gain_Total).ToString("0.#");
        }

        if (gainsResultDisplay != null) gainsResultDisplay.SetActive(true);
	}
	
	protected void GainResult_Hide()
	{
		if (gainResults != null) gainResults.SetActive(false);
		
		if (gainsResultDisplay != null) gainsResultDisplay.SetActive(false);
	}
	
	/// <summary>
	/// Restarts only from the two result states; the Play Again button that GAINS_ANIMATION can
	/// show does nothing until GAINS_DISPLAY or END_GAME.
	/// </summary>
	public void EndGame_PlayAgain()
	{
		if (guiState == GuiState.GAINS_DISPLAY || guiState == GuiState.END_GAME)
			UltimateHoldemPoker_GameManager.manager.RestartGame();
	}
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Tells whether a low-priority animation, such as the in-app chips animation, may start now:
	/// only in betting pauses and result screens, never during overlays, deals, reveals, warnings
	/// or the gains highlight.
	/// </summary>
	public bool CanStartNotPriorityAnimation()
	{
		bool ret = false;
		
		switch (_guiState)
		{
			case GuiState.NONE:
				ret = false;
				break;
				
			case GuiState.OPTIONS:
				ret = false;
				break;
				
			case GuiState.HELP:
				ret = false;
				break;
				
			case GuiState.IN_APP:
				ret = false;
				break;
				
			case GuiState.IN_APP_CHIPS_ANIMATION:
				ret = false;
				break;
				
			// Waiting for the initial bet allows it, but its warning variant does not.
			case GuiState.WAITING_FOR_INITIAL_BET:
				ret = true;
				break;
				
			case GuiState.WAITING_FOR_INITIAL_BET_WARNING:
				ret = false;
				break;
				
			case GuiState.INITIAL_DEALING:
				ret = false;
				break;
				
			case GuiState.WAITING_FOR_FIRST_BET:
				ret = true;
				break;
								
			case GuiState.REVEAL_FLOP:
				ret = false;
				break;
				
			case GuiState.WAITING_FOR_SECOND_BET:
				ret = true;
				break;
								
			case GuiState.REVEAL_TURN_AND_RIVER:
				ret = false;
				break;
				
			case GuiState.WAITING_FOR_FINAL_BET:
				ret = true;
				break;
				
			case GuiState.FINAL_REVEAL:
				ret = false;
				break;
			
			case GuiState.GAINS_ANIMATION:
				ret = false;
				break;
			
			case GuiState.GAINS_DISPLAY:
				ret = true;
				break;
				
			case GuiState.END_GAME:
				ret = true;
				break;

			// An unknown state logs a warning and keeps the false default.
			default:
				Debug.LogWarning("Should not be in default state : " + _guiState.ToString());
				break;
		}
	
		return ret;
	}
	
	
	

	
	/// <summary>
	/// The skip button's handler: each animating state jumps its cards to the end and, for card
	/// animations, reports completion to the game manager; other states ignore it.
	/// </summary>
	public void SkipAnimation()
	{
		switch (_guiState)
		{
			case GuiState.NONE:

				break;
				
			// Skipping the chips animation restores the GUI state the game is in.
			case GuiState.IN_APP_CHIPS_ANIMATION:

				ScreenInAppChipsAnimation_Dispose();
				
				break;
				
			case GuiState.WAITING_FOR_INITIAL_BET:

				break;
				
			case GuiState.WAITING_FOR_INITIAL_BET_WARNING:

				break;
				
			case GuiState.INITIAL_DEALING:
				
				Skip_InitialDealingAnimation();
				
				break;
				
			case GuiState.WAITING_FOR_FIRST_BET:

				break;
					
			case GuiState.REVEAL_FLOP:
				
				Skip_RevealFlopAnimation();
				
				break;
				
			case GuiState.WAITING_FOR_SECOND_BET:

				break;
					
			case GuiState.REVEAL_TURN_AND_RIVER:
				
				Skip_RevealTurnAndRiverAnimation();
				
				break;
				
			case GuiState.WAITING_FOR_FINAL_BET:

				break;
				
			case GuiState.FINAL_REVEAL:
				
				Skip_RevealFinalAnimation();
				
				break;
			
			case GuiState.GAINS_ANIMATION:

				Skip_GainsAnimation();
				
				break;
			
			case GuiState.GAINS_DISPLAY:

				break;
				
			case GuiState.END_GAME:

				break;
				
				
			default:
				Debug.LogWarning("Should not be in default state : " + _guiState.ToString());
				break;
		}
	}
	
	
	
	
	/// <summary>
	/// Puts all nine cards back to the pre-deal state: normal light, hidden, then moved off the
	/// table, in that order.
	/// </summary>
	protected void ResetCardPositions()
	{
		cardSprite_Flop_1.InstantNormallight();
		cardSprite_Flop_2.InstantNormallight();
		cardSprite_Flop_3.InstantNormallight();
		cardSprite_Turn.InstantNormallight();
		cardSprite_River.InstantNormallight();
		cardSprite_Dealer_1.InstantNormallight();
		cardSprite_Dealer_2.InstantNormallight();
		cardSprite_Hole_1.InstantNormallight();
		cardSprite_Hole_2.InstantNormallight();
		
		
		// Hiding comes before the off-table move, so the instant move is not seen.
		cardSprite_Dealer_1.Hide();
		cardSprite_Dealer_2.Hide();
		cardSprite_Flop_1.Hide();
		cardSprite_Flop_2.Hide();
		cardSprite_Flop_3.Hide();
		cardSprite_Turn.Hide();
		cardSprite_River.Hide();
		cardSprite_Hole_1.Hide();
		cardSprite_Hole_2.Hide();
		
		// Off-table placement is where a new deal starts.
		cardSprite_Dealer_1.InstantMoveFromGame();
		cardSprite_Dealer_2.InstantMoveFromGame();
		cardSprite_Flop_1.InstantMoveFromGame();
		cardSprite_Flop_2.InstantMoveFromGame();
		cardSprite_Flop_3.InstantMoveFromGame();
		cardSprite_Turn.InstantMoveFromGame();
		cardSprite_River.InstantMoveFromGame();
		cardSprite_Hole_1.InstantMoveFromGame();
		cardSprite_Hole_2.InstantMoveFromGame();
	}
	
	/// <summary>
	/// Shows the whole board at once: each card is moved onto the table and revealed; normalLight
	/// clears any earlier highlight first.
	/// </summary>
	protected void InstantPlaceRevealedCards(bool normalLight = true)
	{
		if (normalLight)
		{
			cardSprite_Flop_1.InstantNormallight();
			cardSprite_Flop_2.InstantNormallight();
			cardSprite_Flop_3.InstantNormallight();
			cardSprite_Turn.InstantNormallight();
			cardSprite_River.InstantNormallight();
			cardSprite_Dealer_1.InstantNormallight();
			cardSprite_Dealer_2.InstantNormallight();
			cardSprite_Hole_1.InstantNormallight();
			cardSprite_Hole_2.InstantNormallight();
		}
		
		// Placement comes before reveal for all nine cards.
		cardSprite_Dealer_1.InstantMoveToGame();
		cardSprite_Dealer_2.InstantMoveToGame();
		cardSprite_Flop_1.InstantMoveToGame();
		cardSprite_Flop_2.InstantMoveToGame();
		cardSprite_Flop_3.InstantMoveToGame();
		cardSprite_Turn.InstantMoveToGame();
		cardSprite_River.InstantMoveToGame();
		cardSprite_Hole_1.InstantMoveToGame();
		cardSprite_Hole_2.InstantMoveToGame();
		
		// Reveals dealer cards too, so this is used only once the final reveal is done.
		cardSprite_Dealer_1.InstantReveal();
		cardSprite_Dealer_2.InstantReveal();
		cardSprite_Flop_1.InstantReveal();
		cardSprite_Flop_2.InstantReveal();
		cardSprite_Flop_3.InstantReveal();
		cardSprite_Turn.InstantReveal();
		cardSprite_River.InstantReveal();
		cardSprite_Hole_1.InstantReveal();
		cardSprite_Hole_2.InstantReveal();
	}
	





	// --------------------------------------------------
	// INITIAL DEALING ANIMATION
	// --------------------------------------------------
	
	protected void InitialDealingAnimation()
	{
		// The deal is started by putting the cards off the table; their motion onto the table is
		// not driven from this method.
		ResetCardPositions();
	}
	
	/// <summary>
	/// Finishes the deal at once: all nine cards land on the table, but only the player's two hole
	/// cards are turned face up.
	/// </summary>
	protected void Skip_InitialDealingAnimation()
	{
		cardSprite_Dealer_1.InstantMoveToGame();
		cardSprite_Dealer_2.InstantMoveToGame();
		cardSprite_Flop_1.InstantMoveToGame();
		cardSprite_Flop_2.InstantMoveToGame();
		cardSprite_Flop_3.InstantMoveToGame();
		cardSprite_Turn.InstantMoveToGame();
		cardSprite_River.InstantMoveToGame();
		cardSprite_Hole_1.InstantMoveToGame();
		cardSprite_Hole_2.InstantMoveToGame();
		
		// Community and dealer cards stay face down until their own reveal steps.
		cardSprite_Hole_1.InstantReveal();
		cardSprite_Hole_2.InstantReveal();
		
		// The true argument tells the game manager that the deal was finished by a skip.
		UltimateHoldemPoker_GameManager.manager.InitialDealDone(true);
	}








	// --------------------------------------------------
	// REVEAL FLOP ANIMATION
	// --------------------------------------------------
	
	protected void RevealFlopAnimation()
	{

	}
	
	/// <summary>
	/// Flips the three flop cards, then reports the flop as done; turn, river and dealer cards stay
	/// down.
	/// </summary>
	protected void Skip_RevealFlopAnimation()
	{
		cardSprite_Flop_1.InstantReveal();
		cardSprite_Flop_2.InstantReveal();
		cardSprite_Flop_3.InstantReveal();
			
		UltimateHoldemPoker_GameManager.manager.RevealFlopDone(true);
	}










	// --------------------------------------------------
	// REVEAL TURN AND RIVER ANIMATION
	// --------------------------------------------------
	
	protected void RevealTurnAndRiverAnimation()
	{

	}
	
	/// <summary>
	/// Flips turn and river and reports the step as done.
	/// </summary>
	protected void Skip_RevealTurnAndRiverAnimation()
	{
		cardSprite_Turn.InstantReveal();
		cardSprite_River.InstantReveal();
			
		UltimateHoldemPoker_GameManager.manager.RevealTurnAndRiverDone(true);
	}










	// --------------------------------------------------
	// REVEAL FINAL ANIMATION
	// --------------------------------------------------
	
	protected void RevealFinalAnimation()
	{

	}
	
	/// <summary>
	/// Flips both dealer cards last and reports the final reveal as done, which leads on to the
	/// gains.
	/// </summary>
	protected void Skip_RevealFinalAnimation()
	{
		cardSprite_Dealer_1.InstantReveal();
		cardSprite_Dealer_2.InstantReveal();
			
		UltimateHoldemPoker_GameManager.manager.RevealFinalDone(true);
	}












	// --------------------------------------------------
	// GAINS ANIMATION
	// --------------------------------------------------
	
	protected void GainsAnimation(bool instant = false)
	{
		// Places and reveals every card with normal light, then highlights the cards of the
		// winning hand and dims the rest; instant selects the instant versions.
		InstantPlaceRevealedCards(true);
		
		List<CardLogic> winningHandCards = new List<CardLogic>();
		
		// The player's hand cards count on a win or a draw.
		if (UltimateHoldemPoker_GameManager.manager.handComparaison >= 0)
		{
			winningHandCards.AddRange(UltimateHoldemPoker_GameManager.manager.playerHandResult.handCards);
		}
		// The dealer's hand cards count on a loss or a draw, so on a draw both hands light up.
		if (UltimateHoldemPoker_GameManager.manager.handComparaison <= 0)
		{
			winningHandCards.AddRange(UltimateHoldemPoker_GameManager.manager.dealerHandResult.handCards);
		}
		
		// Each of the nine sprites is tested against the winning list; a card shared by both hands
		// appears twice, which makes no difference to the test.
		CardHighlightSelection(winningHandCards, cardSprite_Flop_1, instant);
		CardHighlightSelection(winningHandCards, cardSprite_Flop_2, instant);
		CardHighlightSelection(winningHandCards, cardSprite_Flop_3, instant);
		CardHighlightSelection(winningHandCards, cardSprite_Turn, instant);
		CardHighlightSelection(winningHandCards, cardSprite_River, instant);
		CardHighlightSelection(winningHandCards, cardSprite_Dealer_1, instant);
		CardHighlightSelection(winningHandCards, cardSprite_Dealer_2, instant);
		CardHighlightSelection(winningHandCards, cardSprite_Hole_1, instant);
		CardHighlightSelection(winningHandCards, cardSprite_Hole_2, instant);
		
	
		
	}
	
	/// <summary>
	/// Lights the card if its data is in the list and dims it otherwise; membership is decided by
	/// the list's Contains check on the sprite's cardLogic.
	/// </summary>
	protected void CardHighlightSelection(List<CardLogic> cardList, AnimatedGuiCard animatedCard, bool instant = false)
	{
		if (instant)
		{
			// The instant and animated branches apply the same rule and differ only in how the
			// change is shown.
			if (cardList.Contains(animatedCard.cardLogic))
			{
				animatedCard.InstantHighlight();
			}
			else
			{
				animatedCard.InstantDownlight();
			}
		}
		else
		{
			if (cardList.Contains(animatedCard.cardLogic))
			{
				animatedCard.Highlight();
			}
			else
			{
				animatedCard.Downlight();
			}
		}
	}

	/// <summary>
	/// Applies the highlight at once and reports the gains step as done through a skip.
	/// </summary>
	protected void Skip_GainsAnimation()
	{
		GainsAnimation(true);
		
		// The game manager is told after the cards are set, so the next state sees the final
		// highlight.
		UltimateHoldemPoker_GameManager.manager.GainsDone(true);
	}


}
