/*
 * Draws a debug interface with Unity's immediate-mode GUI that mirrors the poker game manager and
 * drives it. In Awake it claims a static single instance. In Start it syncs to the manager's
 * current state and subscribes to its state-change event. On each change, the dealing, reveal and
 * gains stages start a coroutine that waits a set time and then reports that stage as done to the
 * manager. OnGUI reads the manager's bets, gains and cards on every GUI event and shows buttons
 * that call the manager's betting methods for the current state, along with a hand-analysis tool
 * and a credit top-up through CasinoCreditsManager. Both managers must already exist when Start
 * and OnGUI run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UltimateHoldemPoker_GuiManager_Debug : MonoBehaviour_CustomBase
{
	#region public enum

	/// <summary>
	/// Screen-level states kept in _guiState through guiState; these are separate from the game
	/// manager's GameState values used everywhere else here.
	/// </summary>
	public enum Level_GUI_State{
		NONE,
	
		PLAYING,
		PAUSE,
		IN_APP,
		
		LEVEL_FAIL,
		END_GAME_FAIL,
		END_GAME_SUCCESS,

		LOADING,
	};

	#endregion

	#region singleton attributes

	/// <summary>
	/// Backing field for the single instance, filled by the first Awake to run.
	/// </summary>
	static private UltimateHoldemPoker_GuiManager_Debug _manager;
	static public UltimateHoldemPoker_GuiManager_Debug manager{
		get{return _manager;}
		private set{_manager = value;}
	}

	#endregion

	#region logic attributes

	private Level_GUI_State _guiState = Level_GUI_State.NONE;
	
	#endregion

	#region GUI attributes

	/// <summary>
	/// Paired by index with fakeCardsValueToCheck to build the cards that the "Analyse fake hand"
	/// button evaluates; both are public, so they are filled in the Inspector.
	/// </summary>
	public List<CardLogic.CardColor> fakeCardsColorToCheck;
	public List<CardLogic.CardValue> fakeCardsValueToCheck;

	/// <summary>
	/// Written back from BeginScrollView on every OnGUI call so the scroll offset carries over
	/// between GUI events.
	/// </summary>
	private Vector2 gameGuiScrollPosition = Vector2.zero;

	/// <summary>
	/// The bottom quarter of the screen is split into left and right halves, and the game area
	/// takes the top three quarters. These rectangles are computed once, when the component is
	/// created, so later resolution changes don't move them. For example, at 1920x1080 this one is
	/// x=960, y=810, 960 wide and 270 high.
	/// </summary>
	protected Rect bottomRightAreaRect = new Rect(0.5f * Screen.width, 0.75f * Screen.height, 0.5f * Screen.width, 0.25f * Screen.height);
	protected Rect bottomLeftAreaRect = new Rect(0.0f * Screen.width, 0.75f * Screen.height, 0.5f * Screen.width, 0.25f * Screen.height);
	
	protected Rect gameAreaRect = new Rect(0.0f * Screen.width, 0.0f * Screen.height, 1.0f * Screen.width, 0.75f * Screen.height);
	
	#endregion

	/// <summary>
	/// Seconds FakeAnimation_Coroutine waits before telling the manager that a dealing or reveal
	/// stage is finished.
	/// </summary>
	public float fakeAnimationDuration = 1.0f;

	
	#region Unity API

	/// <summary>
	/// Virtual so that subclasses can extend it; they should keep this registration so that manager
	/// points at a live instance.
	/// </summary>
	protected virtual void Awake()
	{
		if(manager == null)
		{
			manager = this;
		}
		else
		{
			Debug.LogError("More than one UltimateHoldemPoker_GuiManager_Debug, destroying this one.");
			// Destroy(this) removes only this component, not its GameObject; the return skips any
			// further setup in a subclass override that calls the base first.
			Destroy(this);
			return;
		}
	}
	
	#endregion
	
	#region GameState - GuiState Management

	/// <summary>
	/// The direct call handles a state the manager entered before this subscription. Subscribing
	/// first would miss nothing, but the order here runs the handler exactly once for the starting
	/// state.
	/// </summary>
	protected void Start()
	{
		// Setup initial values
		AdaptToNewGameState(UltimateHoldemPoker_GameManager.manager.gameState);
		
		// Event Subscription
		UltimateHoldemPoker_GameManager.manager.onGameStateChange += AdaptToNewGameState;
	}

	public Level_GUI_State guiState
	{
		get{
			return _guiState;
		}
		private set{
			if(value != _guiState)
			{
				_guiState = value;
			}
		}
	}
	
	/// <summary>
	/// Event handler for state changes. It clears the display through Hide, then branches on the
	/// manager's current gameState. Every stage that plays a timed step starts FakeAnimation, and
	/// the waiting-for-bet stages and END_GAME do nothing because OnGUI shows their buttons.
	/// </summary>
	private void AdaptToNewGameState(UltimateHoldemPoker_GameManager.GameState newGameState)
	{
		Hide();

        switch (UltimateHoldemPoker_GameManager.manager.gameState)
        {
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET:
				break;
			case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
			    FakeAnimation();
				break;
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET:
				break;
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:                
				FakeAnimation();
				break;
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET:
				break;
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:
                FakeAnimation();
				break;
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET:
				break;
			case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:
                FakeAnimation();
				break;	
			case UltimateHoldemPoker_GameManager.GameState.GAINS:
                FakeAnimation();
				break;
            case UltimateHoldemPoker_GameManager.GameState.END_GAME:
				break;		
			default:
				// Reached only for a GameState not listed above, for example a value added to the
				// enum later.
				Debug.LogWarning("Should not be in default state : " + newGameState.ToString());
				break;

        }
			
	}
	
	#endregion

	#region GUI Behaviour

	/// <summary>
	/// ContextMenu lets Hide be run from the component's menu in the Inspector; the empty body
	/// leaves the actual hiding to subclass overrides.
	/// </summary>
	[ContextMenu ("Hide")]
	protected virtual void Hide()
	{
	}

    #endregion

	/// <summary>
	/// Unity calls this several times per frame, once per GUI event, so every label is rebuilt from
	/// the manager's live values each time, and each button reports true only on the event where it
	/// was clicked.
	/// </summary>
	protected void OnGUI()
	{
		// DEBUG
		GUILayout.BeginArea(bottomLeftAreaRect);
		GUILayout.BeginVertical("box");

		if (GUILayout.Button("\n  Analyse fake hand  \n"))
		{
			// Colors and values are paired by index, and any extra entries in the longer list are
			// ignored. For example, 7 colors and 5 values give 5 cards.
			int listCount = Mathf.Min(fakeCardsColorToCheck.Count, fakeCardsValueToCheck.Count);
			List<CardLogic> fakePokerHandCards = new List<CardLogic>(listCount);
			for (int i = 0; i < listCount; i++)
			{
				fakePokerHandCards.Add(new CardLogic(fakeCardsColorToCheck[i], fakeCardsValueToCheck[i]));
			}
			// PokerHandLogic evaluates the cards it is given; only the resulting handValue is
			// logged.
			PokerHandLogic fakeHand = new PokerHandLogic(fakePokerHandCards);

			Debug.Log("Analyse : " + fakeHand.handValue.ToString());
		}
		
		if (GUILayout.Button("\n  Add 100 Credits  \n"))
		{
			// Credits are written directly, without any bet logic, purely for testing.
			CasinoCreditsManager.manager.credits += 100f;
		}
		
		GUILayout.EndVertical();
		GUILayout.EndArea();




		GUILayout.BeginArea(gameAreaRect);
		// The assignment keeps the position the user scrolled to.
		gameGuiScrollPosition = GUILayout.BeginScrollView(gameGuiScrollPosition, "box");
		
		GUILayout.BeginHorizontal();

		// Two columns each take 45% of the game area, and the FlexibleSpace between them absorbs
		// the remaining 10%.
		GUILayout.BeginVertical(GUILayout.Width(0.45f * gameAreaRect.width));
		GUILayout.Label("GameState : " + UltimateHoldemPoker_GameManager.manager.gameState.ToString());
		GUILayout.Label("Credits : " + CasinoCreditsManager.manager.credits.ToString());
		GUILayout.Label("Trips : " + UltimateHoldemPoker_GameManager.manager.bet_Trips.ToString());
		GUILayout.Label("Ante and Blind Bet : " + UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind.ToString());
		GUILayout.Label("Play Bet : " + UltimateHoldemPoker_GameManager.manager.bet_Play.ToString());
		switch (UltimateHoldemPoker_GameManager.manager.gameState)
		{
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET:
			case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET:
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET:
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET:
			case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:
				break; // Nothing to display.
			// Gains only mean something once the round has been settled, so they are shown from
			// GAINS onward.
			case UltimateHoldemPoker_GameManager.GameState.GAINS:
			case UltimateHoldemPoker_GameManager.GameState.END_GAME:
				GUILayout.Label("\n");
				GUILayout.Label("Gain Trips : " + UltimateHoldemPoker_GameManager.manager.gain_Trips);
				GUILayout.Label("Gain Ante : " + UltimateHoldemPoker_GameManager.manager.gain_Ante);
				GUILayout.Label("Gain Blind : " + UltimateHoldemPoker_GameManager.manager.gain_Blind);
				GUILayout.Label("Gain Play : " + UltimateHoldemPoker_GameManager.manager.gain_Play);
				GUILayout.Label("Gain Total : " + UltimateHoldemPoker_GameManager.manager.gain_Total);
				break;
			default:
				break;
				
		}
		GUILayout.EndVertical();


        GUILayout.FlexibleSpace();


        GUILayout.BeginVertical(GUILayout.Width(0.45f * gameAreaRect.width));
		switch (UltimateHoldemPoker_GameManager.manager.gameState)
		{
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET:
				break; // Nothing to display.
			case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
				// Hole cards exist from dealing onward; the null check covers the period before
				// the manager creates the list.
				case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET:
				if(UltimateHoldemPoker_GameManager.manager.holeCards != null)
				{
					GUILayout.Label("holeCards (" + UltimateHoldemPoker_GameManager.manager.holeCards.Count + "):\n" + DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.holeCards));
				}
				break;
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET:
				if(UltimateHoldemPoker_GameManager.manager.holeCards != null)
				{
				GUILayout.Label("holeCards (" + UltimateHoldemPoker_GameManager.manager.holeCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.holeCards));
				}
				if(UltimateHoldemPoker_GameManager.manager.communityCards != null)
				{
					// During the flop stages the community cards are printed with extra
					// ListToString arguments, which differ from the later stages.
					GUILayout.Label("communityCards (" + UltimateHoldemPoker_GameManager.manager.communityCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.communityCards, false, 3));
				}
				break;
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET:
				if(UltimateHoldemPoker_GameManager.manager.holeCards != null)
				{
					GUILayout.Label("holeCards (" + UltimateHoldemPoker_GameManager.manager.holeCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.holeCards));
				}
				if(UltimateHoldemPoker_GameManager.manager.communityCards != null)
				{
					GUILayout.Label("communityCards (" + UltimateHoldemPoker_GameManager.manager.communityCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.communityCards));
				}
				break;
			case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:
				if(UltimateHoldemPoker_GameManager.manager.holeCards != null)
				{
					GUILayout.Label("holeCards (" + UltimateHoldemPoker_GameManager.manager.holeCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.holeCards));
				}
				if(UltimateHoldemPoker_GameManager.manager.communityCards != null)
				{
					GUILayout.Label("communityCards (" + UltimateHoldemPoker_GameManager.manager.communityCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.communityCards));
				}
				// Dealer cards are shown only once the final reveal begins.
				if(UltimateHoldemPoker_GameManager.manager.dealerCards != null)
				{
					GUILayout.Label("dealerCards (" + UltimateHoldemPoker_GameManager.manager.dealerCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.dealerCards));
				}
				break;
			case UltimateHoldemPoker_GameManager.GameState.GAINS:
				case UltimateHoldemPoker_GameManager.GameState.END_GAME:
				if(UltimateHoldemPoker_GameManager.manager.holeCards != null)
				{
					GUILayout.Label("holeCards (" + UltimateHoldemPoker_GameManager.manager.holeCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.holeCards));
				}
				if(UltimateHoldemPoker_GameManager.manager.communityCards != null)
				{
					GUILayout.Label("communityCards (" + UltimateHoldemPoker_GameManager.manager.communityCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.communityCards));
				}
				if(UltimateHoldemPoker_GameManager.manager.dealerCards != null)
				{
					GUILayout.Label("dealerCards (" + UltimateHoldemPoker_GameManager.manager.dealerCards.Count + "):\n"+ DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.dealerCards));
				}
				GUILayout.Label("\n");
				// Each hand result shows its handValue followed by the cards that make up that
				// hand.
				GUILayout.Label("Dealer Hand : " + UltimateHoldemPoker_GameManager.manager.dealerHandResult.handValue + "\n" + DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.dealerHandResult.handCards));
				GUILayout.Label("Player Hand : " + UltimateHoldemPoker_GameManager.manager.playerHandResult.handValue + "\n" + DALTELIXTools.ListToString(UltimateHoldemPoker_GameManager.manager.playerHandResult.handCards));
				break;
			default:
				break;
				
		}
		GUILayout.EndVertical();




        GUILayout.EndHorizontal();
		GUILayout.EndScrollView();
		GUILayout.EndArea();
		



		// - - - - - - - - - - - - - - - -
		GUILayout.BeginArea(bottomRightAreaRect);
		// The action bar shows a different set of buttons for each state, so the player can only
		// call the manager method that fits the current stage.
		GUILayout.BeginHorizontal("box");
		
		switch (UltimateHoldemPoker_GameManager.manager.gameState)
		{
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET : 
				GUILayout.BeginVertical();

				GUILayout.BeginHorizontal();
				// Each button gets a minimum of 22% of the bar's width, so a row of four fills 88%
				// of it.
				if (GUILayout.Button("\nReset Ante & Blind\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.CancelInitialBet();
				}
				if (GUILayout.Button("\nReset Trips\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.CancelTrips();
				}
               GUILayout.FlexibleSpace();
				// Deal appears only once a positive ante and blind are on the table, so
				// InitialBetDone can't be reached with no bet placed.
				if (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind > 0f)
				{
					if (GUILayout.Button("\nDeal\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
					{
						UltimateHoldemPoker_GameManager.manager.InitialBetDone();
					}
				}
				GUILayout.EndHorizontal();

				GUILayout.BeginHorizontal();
				if (GUILayout.Button("\n1 on Ante & Blind\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.IncreaseInitialBet(1f);
				}
				if (GUILayout.Button("\n5 on Ante & Blind\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.IncreaseInitialBet(5f);
				}
				if (GUILayout.Button("\n1 on Trips\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.IncreaseTrips(1f);
				}
				if (GUILayout.Button("\n5 on Trips\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.IncreaseTrips(5f);
				}
				GUILayout.EndHorizontal();
				
				GUILayout.EndVertical();
				break;
			case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
				break; // No button to display.
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET:
				// The play bet multiplier offered shrinks with each street: 4 or 3 before the
				// flop, 2 after it, and 1 after the river.
				if (GUILayout.Button("\nx4\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.PlayBet(4);
				}
				
				if (GUILayout.Button("\nx3\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.PlayBet(3);
				}
				
				GUILayout.FlexibleSpace();

				// Passing moves on without a play bet; the manager advances to the next stage.
				if (GUILayout.Button("\nPass\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.FirstBetDone();
				}
				break;
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:
				break; // No button to display.
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET:
				if (GUILayout.Button("\nx2\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.PlayBet(2);
				}
				GUILayout.FlexibleSpace();
				if (GUILayout.Button("\nPass\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.SecondBetDone();
				}
				break;
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:
				break; // No button to display.
			case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET:
				if (GUILayout.Button("\nx1\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.PlayBet(1);
				}
				
				GUILayout.FlexibleSpace();

				// Abandon ends the betting without calling PlayBet, so no play bet is placed.
				if (GUILayout.Button("\nAbandon\n", GUILayout.MinWidth(0.22f * bottomRightAreaRect.width)))
				{
					UltimateHoldemPoker_GameManager.manager.FinalBetDone();
				}
				break;
			case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:
				break; // No button to display.
			case UltimateHoldemPoker_GameManager.GameState.GAINS:
				break; // No button to display.
			case UltimateHoldemPoker_GameManager.GameState.END_GAME:
				// Shown only at END_GAME; RestartGame starts a new round.
				if (GUILayout.Button("\nPlay again\n"))
				{
					UltimateHoldemPoker_GameManager.manager.RestartGame();
				}
				break;
			default:
                break;
		}
		
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();

	}

    /// <summary>
    /// The coroutine is started by its name as a string, so the method name must stay exactly as
    /// written.
    /// </summary>
    protected void FakeAnimation()
    {
		StartCoroutine("FakeAnimation_Coroutine");
    }

	protected IEnumerator FakeAnimation_Coroutine()
	{
		yield return new WaitForSeconds(fakeAnimationDuration);
		
		// The state is read after the wait, not when the coroutine started, so the callback
		// matches whatever stage the manager is in at that moment. Each callback passes false.
		switch (UltimateHoldemPoker_GameManager.manager.gameState)
		{
			case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
				UltimateHoldemPoker_GameManager.manager.InitialDealDone(false);
				break;
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:
				UltimateHoldemPoker_GameManager.manager.RevealFlopDone(false);
				break;
			case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:
				UltimateHoldemPoker_GameManager.manager.RevealTurnAndRiverDone(false);
				break;
			case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:
                UltimateHoldemPoker_GameManager.manager.RevealFinalDone(false);
				break;
			case UltimateHoldemPoker_GameManager.GameState.GAINS:
                UltimateHoldemPoker_GameManager.manager.GainsDone(false);
				break;
			default:
                break;
		}
	}
}
