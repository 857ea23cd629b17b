/*
 * Drives the dealer and table presentation of an Ultimate Hold'em Poker round. It listens for game
 * state changes from UltimateHoldemPoker_GameManager and, for each state, finishes the previous
 * phase at once and starts the next dealer clip. PlayAnimation plays a clip on every listed
 * Animation component and uses Invoke to schedule a named method near the clip's end. Those
 * callbacks report back to the game manager, pop the next queued gain clip, or chain another
 * weighted random idle clip. Take and place methods move the nine AnimatedMeshCard props between
 * the dealer's hand and the table slots, and the chip methods build win, push and in-app piles
 * through ChipsManager. State shared across calls is the idle loop's pending Invoke, the gain clip
 * queue, a win counter and a PlayerPrefs credit total.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UltimateHoldemPoker_AnimationsManager : MonoBehaviour_CustomBase
{
	/// <summary>
	/// Each *_CALLBACK_NAME value is passed to Invoke and CancelInvoke, which look up a method on
	/// this component by name, so the string must match a method declared here. Renaming either
	/// side quietly stops that callback. The initial dealing constant names
	/// InitialDealing_Animation_RevealPlayerCard_Done.
	/// </summary>
	public const string AnimationIdleDone_CALLBACK_NAME = "AnimationIdleDone";
	public const string InitialDealing_Animation_Done_CALLBACK_NAME = "InitialDealing_Animation_RevealPlayerCard_Done";
	public const string RevealFlop_Animation_Done_CALLBACK_NAME = "RevealFlop_Animation_Done";
	public const string RevealTurnAndRiver_Animation_Done_CALLBACK_NAME = "RevealTurnAndRiver_Animation_Done";
	public const string FinalReveal_Animation_Done_CALLBACK_NAME = "FinalReveal_Animation_Done";
	public const string Gains_Animation_Done_CALLBACK_NAME = "Gains_Animation_Done";
	public const string GiveInAppChips_Animation_Done_CALLBACK_NAME = "GiveInAppChips_Animation_Done";
	/// <summary>
	/// PlayerPrefs key under which creditsToAnimate keeps its value between sessions.
	/// </summary>
	public const string CASINO_CREDITS_TO_ANIMATE = "CASINO_CREDITS_TO_ANIMATE";

	/// <summary>
	/// Backing field for the shared instance; the first Awake fills it and it is never cleared
	/// here.
	/// </summary>
	private static UltimateHoldemPoker_AnimationsManager _manager;

	public static UltimateHoldemPoker_AnimationsManager manager
	{
		get { return _manager; }
		private set { _manager = value; }
	}

	/// <summary>
	/// Keeps the first instance as the shared manager. Any later instance logs an error and
	/// destroys only this component, leaving its GameObject in place.
	/// </summary>
	protected virtual void Awake()
	{
		if (manager == null) {
			manager = this;
		} else {
			Debug.LogError ("More than one UltimateHoldemPoker_AnimationsManager, destroying this one.");
			GameObject.Destroy (this);
		}
	}
	
	/// <summary>
	/// Applies the current state once before subscribing, so a state reached before this component
	/// started still gets its animation. After that, every change arrives through
	/// onGameStateChange.
	/// </summary>
	protected void Start()
	{
		AdaptToNewGameState (UltimateHoldemPoker_GameManager.manager.gameState);
		UltimateHoldemPoker_GameManager.manager.onGameStateChange += AdaptToNewGameState;
	}

	/// <summary>
	/// Each phase state first skips the previous phase, then starts its own clip. Skipping cancels
	/// the pending done callback and snaps the cards to where that phase would have left them, so
	/// entering a state early never leaves cards mid-flight. Waiting states only skip. The switch
	/// reads the game manager's current state; newGameState appears only in the default warning.
	/// </summary>
	private void AdaptToNewGameState(UltimateHoldemPoker_GameManager.GameState newGameState)
	{
		switch (UltimateHoldemPoker_GameManager.manager.gameState) {
		case UltimateHoldemPoker_GameManager.GameState.NONE :
			break;
		case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET :
			// A new round empties the three in-app chip piles and then returns every card to the
			// deck.
			ChipsManager.manager.pileOfChips_InApp_1.DestroyChipsInPile();
			ChipsManager.manager.pileOfChips_InApp_2.DestroyChipsInPile();
			ChipsManager.manager.pileOfChips_InApp_3.DestroyChipsInPile();
			WaitingForInitialBet_ResetCards();
			break;
		case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING :
			InitialDealing_Animation_Start();
			break;
		case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET :
			InitialDealing_Animation_Skip();
			break;
		case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP :
			// The deal is completed before the flop clip starts, so the flop reveal never begins
			// with cards still travelling from the deal.
			InitialDealing_Animation_Skip();
			RevealFlop_Animation_Start();
			break;
		case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET :
			RevealFlop_Animation_Skip();
			break;
		case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER :
			RevealFlop_Animation_Skip();
			RevealTurnAndRiver_Animation_Start();
			break;
		case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET :
			RevealTurnAndRiver_Animation_Skip();
			break;
		case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL :
			RevealTurnAndRiver_Animation_Skip();
			// The turn and river are snapped to their reveal slots before the dealer's own cards
			// are revealed.
			FinalReveal_Animation_Start();
			break;
		case UltimateHoldemPoker_GameManager.GameState.GAINS :
			// Gain clips start only after the dealer cards sit at their reveal slots.
			FinalReveal_Animation_Skip();
			Gains_Animation_Start();
			break;
		case UltimateHoldemPoker_GameManager.GameState.END_GAME :
			break;
		default:
			Debug.LogWarning("Should not be in default state : " + newGameState.ToString());
			break;
		}
	}
	
	/// <summary>
	/// The test cards below are spawned only through editor context menu entries, to check where
	/// each slot sits.
	/// </summary>
	[Header("[DEBUG only] SPAWN TEST CARDS")]
	public GameObject cardTestPrefab;
	
	/// <summary>
	/// Parents a copy of cardTestPrefab to the slot and resets its local position, rotation and
	/// scale, so it shows exactly where a card would rest. Does nothing when either the slot or the
	/// prefab is unassigned.
	/// </summary>
	public void SpawnTestCard(Transform spawnLocation)
	{
		if (spawnLocation != null && cardTestPrefab != null) {
			GameObject go = Instantiate (cardTestPrefab) as GameObject;
			go.transform.parent = spawnLocation;
			go.transform.localPosition = Vector3.zero;
			go.transform.localEulerAngles = Vector3.zero;
			go.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Destroys every child of the given transform, walking from the last index down to zero. A
	/// null transform is ignored.
	/// </summary>
	public void DestroyChildren(Transform cardsParent)
	{
		if (cardsParent != null) {
			for (int childIndex = cardsParent.childCount - 1; childIndex >= 0; childIndex--)
				Destroy (cardsParent.GetChild (childIndex).gameObject);
		}
	}
	
	
	#region TEST FUNCTIONS
	/// <summary>
	/// Editor helpers: one spawns a test card at each of the nine deal slots, one at each of the
	/// nine reveal slots, and the last removes all children of all eighteen slots.
	/// </summary>
	[ContextMenu("Spawn Place Test Cards")]
	public void SpawnPlaceTestCards()
	{
		SpawnTestCard (cardBoard_Dealer_1_DealPlace);
		SpawnTestCard (cardBoard_Dealer_2_DealPlace);
		SpawnTestCard (cardBoard_Flop_1_DealPlace);
		SpawnTestCard (cardBoard_Flop_2_DealPlace);
		SpawnTestCard (cardBoard_Flop_3_DealPlace);
		SpawnTestCard (cardBoard_Turn_DealPlace);
		SpawnTestCard (cardBoard_River_DealPlace);
		SpawnTestCard (cardBoard_Hole_1_DealPlace);
		SpawnTestCard (cardBoard_Hole_2_DealPlace);
	}
	
	[ContextMenu("Spawn Reveal Test Cards")]
	public void SpawnRevealTestCards()
	{
		SpawnTestCard (cardBoard_Dealer_1_RevealPlace);
		SpawnTestCard (cardBoard_Dealer_2_RevealPlace);
		SpawnTestCard (cardBoard_Flop_1_RevealPlace);
		SpawnTestCard (cardBoard_Flop_2_RevealPlace);
		SpawnTestCard (cardBoard_Flop_3_RevealPlace);
		SpawnTestCard (cardBoard_Turn_RevealPlace);
		SpawnTestCard (cardBoard_River_RevealPlace);
		SpawnTestCard (cardBoard_Hole_1_RevealPlace);
		SpawnTestCard (cardBoard_Hole_2_RevealPlace);
	}
	
	[ContextMenu("Destroy Test Cards")]
	public void DestroyTestCards()
	{
		DestroyChildren (cardBoard_Dealer_1_DealPlace);
		DestroyChildren (cardBoard_Dealer_2_DealPlace);
		DestroyChildren (cardBoard_Flop_1_DealPlace);
		DestroyChildren (cardBoard_Flop_2_DealPlace);
		DestroyChildren (cardBoard_Flop_3_DealPlace);
		DestroyChildren (cardBoard_Turn_DealPlace);
		DestroyChildren (cardBoard_River_DealPlace);
		DestroyChildren (cardBoard_Hole_1_DealPlace);
		DestroyChildren (cardBoard_Hole_2_DealPlace);
		DestroyChildren (cardBoard_Dealer_1_RevealPlace);
		DestroyChildren (cardBoard_Dealer_2_RevealPlace);
		DestroyChildren (cardBoard_Flop_1_RevealPlace);
		DestroyChildren (cardBoard_Flop_2_RevealPlace);
		DestroyChildren (cardBoard_Flop_3_RevealPlace);
		DestroyChildren (cardBoard_Turn_RevealPlace);
		DestroyChildren (cardBoard_River_RevealPlace);
		DestroyChildren (cardBoard_Hole_1_RevealPlace);
		DestroyChildren (cardBoard_Hole_2_RevealPlace);
	}
	#endregion TEST FUNCTIONS
	
	
	[Header("[TRANSFORMS TO ANIM]")]
	public Transform cardsParent;
	/// <summary>
	/// Its local position and rotation are copied onto every card when a new round resets them.
	/// </summary>
	public Transform cardsDeckTransform;
	[Space(5f)]

	public Transform dealerHandTransform;
	/// <summary>
	/// Passed as the final Animate argument on every deal take, in the same position where place
	/// methods pass their slot.
	/// </summary>
	public Transform dealerHandContentTransform;
	/// <summary>
	/// Hole cards are taken to these parents for the player reveal instead of to the dealer hand.
	/// </summary>
	public Transform hole1RevealParent;
	public Transform hole2RevealParent;
	/// <summary>
	/// Each table card has one prop, one deal slot and one reveal slot. The same prop is reused
	/// every round and moved from deck to deal slot to reveal slot.
	/// </summary>
	public AnimatedMeshCard cardBoard_Dealer_1;
	public Transform cardBoard_Dealer_1_DealPlace;
	public Transform cardBoard_Dealer_1_RevealPlace;
	public AnimatedMeshCard cardBoard_Dealer_2;
	public Transform cardBoard_Dealer_2_DealPlace;
	public Transform cardBoard_Dealer_2_RevealPlace;
	public AnimatedMeshCard cardBoard_Hole_1;
	public Transform cardBoard_Hole_1_DealPlace;
	public Transform cardBoard_Hole_1_RevealPlace;
	public AnimatedMeshCard cardBoard_Hole_2;
	public Transform cardBoard_Hole_2_DealPlace;
	public Transform cardBoard_Hole_2_RevealPlace;
	public AnimatedMeshCard cardBoard_Flop_1;
	public Transform cardBoard_Flop_1_DealPlace;
	public Transform cardBoard_Flop_1_RevealPlace;
	public AnimatedMeshCard cardBoard_Flop_2;
	public Transform cardBoard_Flop_2_DealPlace;
	public Transform cardBoard_Flop_2_RevealPlace;
	public AnimatedMeshCard cardBoard_Flop_3;
	public Transform cardBoard_Flop_3_DealPlace;
	public Transform cardBoard_Flop_3_RevealPlace;
	public AnimatedMeshCard cardBoard_Turn;
	public Transform cardBoard_Turn_DealPlace;
	public Transform cardBoard_Turn_RevealPlace;
	public AnimatedMeshCard cardBoard_River;
	public Transform cardBoard_River_DealPlace;
	public Transform cardBoard_River_RevealPlace;

	/// <summary>
	/// Seconds passed to AnimatedMeshCard.Animate. takeDuration is for picking a card into the hand
	/// and holeTakeDuration for taking hole cards to their reveal parents. placeDuration is for
	/// every move back onto the table.
	/// </summary>
	public float takeDuration = 0.1f;
	public float holeTakeDuration = 0.5f;
	public float placeDuration = 0.5f;
	
	/// <summary>
	/// Take methods act only in the state that owns the card. Deal takes require INITIAL_DEALING,
	/// as do the hole card reveal takes. Flop reveal takes require REVEAL_FLOP, turn and river
	/// REVEAL_TURN_AND_RIVER, and dealer cards FINAL_REVEAL. Place methods have no state check.
	/// </summary>
	public void Animation_Deal_Take_Dealer_1()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Dealer_1.Animate (dealerHandTransform, 0f, takeDuration, null, dealerHandContentTransform);
	}
	/// <summary>
	/// Animates the card back under cardsParent toward its deal slot over placeDuration. It then
	/// asks the matching GUI sprite to MoveToGame, provided both the GUI manager and that sprite
	/// exist.
	/// </summary>
	public void Animation_Deal_Place_Dealer_1()
	{
		cardBoard_Dealer_1.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Dealer_1_DealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Dealer_1 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Dealer_1.MoveToGame ();
	}
	/// <summary>
	/// Only reparents to the dealer hand, with no Animate call, so the card follows the hand from
	/// that frame on.
	/// </summary>
	public void Animation_Reveal_Take_Dealer_1()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL)
			cardBoard_Dealer_1._transform.parent = dealerHandTransform; // Avoid delay of props position update
	}
	/// <summary>
	/// Animates the card to its reveal slot, a second resting place distinct from the deal slot,
	/// and asks the matching GUI sprite to Reveal.
	/// </summary>
	public void Animation_Reveal_Place_Dealer_1()
	{
		cardBoard_Dealer_1.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Dealer_1_RevealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Dealer_1 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Dealer_1.Reveal ();
	}
	
	public void Animation_Deal_Take_Dealer_2()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Dealer_2.Animate (dealerHandTransform, 0f, takeDuration, null, dealerHandContentTransform);
	}
	public void Animation_Deal_Place_Dealer_2()
	{
		cardBoard_Dealer_2.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Dealer_2_DealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Dealer_2 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Dealer_2.MoveToGame ();
	}
	public void Animation_Reveal_Take_Dealer_2()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL)
			cardBoard_Dealer_2._transform.parent = dealerHandTransform; // Avoid delay of props position update
	}
	public void Animation_Reveal_Place_Dealer_2()
	{
		cardBoard_Dealer_2.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Dealer_2_RevealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Dealer_2 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Dealer_2.Reveal ();
	}
	
	public void Animation_Deal_Take_Hole_1()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Hole_1.Animate (dealerHandTransform, 0f, takeDuration, null, dealerHandContentTransform);
	}
	public void Animation_Deal_Place_Hole_1()
	{
		cardBoard_Hole_1.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Hole_1_DealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Hole_1 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Hole_1.MoveToGame ();
	}
	public void Animation_Reveal_Take_Hole_1()
	{
		// Hole cards are revealed within the deal, so they keep its state guard; they are taken
		// with no content offset, and they use holeTakeDuration, which is longer than takeDuration.
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Hole_1.Animate (hole1RevealParent, 0f, holeTakeDuration, null, null);
	}
	/// <summary>
	/// Hole cards end at their reveal slots, which is also where InitialDealing_Animation_Skip
	/// snaps them, since they are shown during the deal.
	/// </summary>
	public void Animation_Reveal_Place_Hole_1()
	{
		cardBoard_Hole_1.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Hole_1_RevealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Hole_1 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Hole_1.Reveal ();
	}
	
	public void Animation_Deal_Take_Hole_2()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Hole_2.Animate (dealerHandTransform, 0f, takeDuration, null, dealerHandContentTransform);
	}
	public void Animation_Deal_Place_Hole_2()
	{
		cardBoard_Hole_2.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Hole_2_DealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Hole_2 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Hole_2.MoveToGame ();
	}
	public void Animation_Reveal_Take_Hole_2()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Hole_2.Animate (hole2RevealParent, 0f, holeTakeDuration, null, null);
	}
	public void Animation_Reveal_Place_Hole_2()
	{
		cardBoard_Hole_2.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Hole_2_RevealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Hole_2 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Hole_2.Reveal ();
	}
	
	public void Animation_Deal_Take_Flop_1()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Flop_1.Animate (dealerHandTransform, 0f, takeDuration, null, dealerHandContentTransform);
	}
	public void Animation_Deal_Place_Flop_1()
	{
		cardBoard_Flop_1.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Flop_1_DealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_1 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_1.MoveToGame ();
	}
	/// <summary>
	/// Outside REVEAL_FLOP this call leaves the card where it is.
	/// </summary>
	public void Animation_Reveal_Take_Flop_1()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP)
			cardBoard_Flop_1._transform.parent = dealerHandTransform; // Avoid delay of props position update
	}
	public void Animation_Reveal_Place_Flop_1()
	{
		cardBoard_Flop_1.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Flop_1_RevealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_1 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_1.Reveal ();
	}
	
	public void Animation_Deal_Take_Flop_2()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Flop_2.Animate (dealerHandTransform, 0f, takeDuration, null, dealerHandContentTransform);
	}
	public void Animation_Deal_Place_Flop_2()
	{
		cardBoard_Flop_2.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Flop_2_DealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_2 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_2.MoveToGame ();
	}
	public void Animation_Reveal_Take_Flop_2()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP)
			cardBoard_Flop_2._transform.parent = dealerHandTransform; // Avoid delay of props position update
	}
	public void Animation_Reveal_Place_Flop_2()
	{
		cardBoard_Flop_2.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Flop_2_RevealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_2 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_2.Reveal ();
	}
	
	public void Animation_Deal_Take_Flop_3()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Flop_3.Animate (dealerHandTransform, 0f, takeDuration, null, dealerHandContentTransform);
	}
	public void Animation_Deal_Place_Flop_3()
	{
		cardBoard_Flop_3.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Flop_3_DealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_3 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_3.MoveToGame ();
	}
	public void Animation_Reveal_Take_Flop_3()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP)
			cardBoard_Flop_3._transform.parent = dealerHandTransform; // Avoid delay of props position update
	}
	public void Animation_Reveal_Place_Flop_3()
	{
		cardBoard_Flop_3.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Flop_3_RevealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_3 != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Flop_3.Reveal ();
	}
	
	public void Animation_Deal_Take_Turn()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_Turn.Animate (dealerHandTransform, 0f, takeDuration, null, dealerHandContentTransform);
	}
	public void Animation_Deal_Place_Turn()
	{
		cardBoard_Turn.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Turn_DealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Turn != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Turn.MoveToGame ();
	}
	/// <summary>
	/// Outside REVEAL_TURN_AND_RIVER this call leaves the turn card where it is; the river take
	/// below follows the same rule.
	/// </summary>
	public void Animation_Reveal_Take_Turn()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER)
			cardBoard_Turn._transform.parent = dealerHandTransform; // Avoid delay of props position update
	}
	public void Animation_Reveal_Place_Turn()
	{
		cardBoard_Turn.Animate (cardsParent, 0f, placeDuration, null, cardBoard_Turn_RevealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_Turn != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_Turn.Reveal ();
	}
	
	public void Animation_Deal_Take_River()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING)
			cardBoard_River.Animate (dealerHandTransform, 0f, takeDuration, null, dealerHandContentTransform);
	}
	public void Animation_Deal_Place_River()
	{
		cardBoard_River.Animate (cardsParent, 0f, placeDuration, null, cardBoard_River_DealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_River != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_River.MoveToGame ();
	}
	public void Animation_Reveal_Take_River()
	{
		if (UltimateHoldemPoker_GameManager.manager.gameState == UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER)
			cardBoard_River._transform.parent = dealerHandTransform; // Avoid delay of props position update
	}
	public void Animation_Reveal_Place_River()
	{
		cardBoard_River.Animate (cardsParent, 0f, placeDuration, null, cardBoard_River_RevealPlace);
		if (UltimateHoldemPoker_GuiManager.manager != null && UltimateHoldemPoker_GuiManager.manager.cardSprite_River != null)
			UltimateHoldemPoker_GuiManager.manager.cardSprite_River.Reveal ();
	}
	
		
	/// <summary>
	/// Every Animation component in this list receives the same clip on each PlayAnimation call, so
	/// several animated parts of the dealer stay in step.
	/// </summary>
	[Header("[ANIMATION FRAMEWORK]")]
	public List<Animation> dealerAnimationComponents;
	/// <summary>
	/// Default number of seconds before a clip's end at which its done callback fires. It is also
	/// the margin under which the current clip counts as finished and is switched immediately
	/// instead of cross-faded.
	/// </summary>
	public float invokePreEndTime = 0.1f;
	/// <summary>
	/// Cross-fade duration, in seconds, used when the current clip still has time left.
	/// </summary>
	public float fadeLength = 0.5f;
	/// <summary>
	/// Applied to every animation state on each PlayAnimation call. Callback delays are divided by
	/// it, so a faster speed brings callbacks earlier.
	/// </summary>
	public float animationSpeed = 1f;

	/// <summary>
	/// Plays the clip on every listed Animation component, adding the clip first where it is
	/// missing. When a callback name is given, it schedules that method with Invoke just before the
	/// clip ends. A crossfadePreEndTime of -1 means use invokePreEndTime. With a null clip nothing
	/// plays, a warning is logged, and the callback name is still invoked after one second.
	/// </summary>
	public void PlayAnimation(AnimationClip animationClip, bool instant = false, string animationEndCallbackName = "", float crossfadePreEndTime = -1)
	{
		CancelInvoke (AnimationIdleDone_CALLBACK_NAME); // To prevent idle animation when playing an other one manually
		if (animationClip != null)
		{
			// Recomputed for each component, since each one may be at a different point in its
			// current clip.
			bool willToStop = false;
			foreach (Animation anim in dealerAnimationComponents) {
				if (anim != null)
				{
					// Check if clip is in list
					bool animInList = false;
					// Iterating an Animation yields its AnimationStates. Speed is rewritten on
					// every state so a change to animationSpeed also reaches clips added earlier.
					foreach (AnimationState animState in anim)
					{
						if (animState.clip == animationClip)
							animInList = true;
						// Set speed here for all clips
						animState.speed = animationSpeed;
					}
					if (!animInList)
					{
						// Added under the clip's own name, which is the key later used by
						// indexing, Play and CrossFade.
						anim.AddClip(animationClip, animationClip.name);
						anim[animationClip.name].speed = animationSpeed;
					}
					// Check if current animation is close to the end to avoid double blend
					willToStop = false;
					if (anim.clip != null)
					{
						string currentAnimationName = anim.clip.name;
						AnimationState currentAnimationState = anim [currentAnimationName];
						// anim.clip is the component's default clip. It counts as about to stop
						// when it is not playing or when less than invokePreEndTime remains: a
						// length of 2.0 at time 1.95 leaves 0.05, under 0.1. In that case, or when
						// instant is set, the new clip plays at once with StopAll; otherwise it
						// cross-fades over fadeLength.
						willToStop = (!anim.IsPlaying (currentAnimationName)
							|| (currentAnimationState.length - currentAnimationState.time) < invokePreEndTime);
					}
					// Play it!
					if (instant || willToStop)
						anim.Play (animationClip.name, PlayMode.StopAll);
					else
						anim.CrossFade (animationClip.name, fadeLength, PlayMode.StopAll);
				}
			}

			// Setup of end callback	
			if (! string.IsNullOrEmpty (animationEndCallbackName)) {
				// -1 selects the default margin. Gain clips pass dealerAnimation_CrossFadeTime
				// instead, which fires the callback earlier so the next clip fades in over the
				// current one's tail.
				if (crossfadePreEndTime == -1)
					crossfadePreEndTime = invokePreEndTime;
				// The delay is the clip's playback time at animationSpeed minus the margin. A 3 s
				// clip at speed 1.5 lasts 2 s, so with a 0.1 margin the callback fires at 1.9 s. A
				// speed of 0 is treated as 1 to avoid dividing by zero.
				Invoke (animationEndCallbackName, (animationClip.length / (animationSpeed != 0f ? animationSpeed : 1f)) - crossfadePreEndTime);
			}
		} else {
			Debug.LogWarning("PlayAnimation called with null animationClip with callback " + animationEndCallbackName);
			Invoke (animationEndCallbackName, 1f);
		}
	}
		

	[Header("[WELLCOME ANIMATION]")]
	public AnimationClip dealerAnimation_Wellcome;
	/// <summary>
	/// Inspector-editable idle entry. Its weight counts relative to the sum of all weights, so
	/// weights 1, 2, 1 give the middle clip half of the picks.
	/// </summary>
	[System.Serializable]
	public class WeightedAnimationClip
	{
		public AnimationClip animationClip;
		public float weight = 1f;
	}
	public List<WeightedAnimationClip> dealerAnimation_WeightedIdles;
	/// <summary>
	/// Per-instance flag that limits the welcome clip to the first round reset; later resets go
	/// straight to idle.
	/// </summary>
	protected bool wellcomeAnimationAlreadyPlayed = false;

	/// <summary>
	/// Plays the welcome clip instantly and hands over to the idle loop through AnimationIdleDone
	/// when it ends.
	/// </summary>
	public void Wellcome_Animation_Start()
	{
		PlayAnimation (dealerAnimation_Wellcome, true, AnimationIdleDone_CALLBACK_NAME);
	}

	/// <summary>
	/// Chooses what the dealer does when nothing else is scheduled. Pending in-app credits come
	/// first when the GUI allows a non-priority animation. Otherwise a weighted random idle clip
	/// plays with AnimationIdleDone as its callback, which calls back here and keeps the loop
	/// running until another PlayAnimation cancels it. With no idle clips configured, nothing plays
	/// and the loop stops.
	/// </summary>
	public void PlayAnimationIdle(bool instant = false)
	{
		if (creditsToAnimate > 0 
			&& UltimateHoldemPoker_GuiManager.manager.CanStartNotPriorityAnimation ())
			GiveInAppChips_Animation_Start ();
		else if (dealerAnimation_WeightedIdles != null && dealerAnimation_WeightedIdles.Count > 0)
		{
			float sumOfWeights = 0f;
			for (int animIndex = 0 ; animIndex < dealerAnimation_WeightedIdles.Count ; animIndex++)
				sumOfWeights += dealerAnimation_WeightedIdles [animIndex].weight;
			
			// Example with weights 1, 2, 1 and a roll of 2.5: 2.5 is not below 1, leaving 1.5; 1.5
			// is below 2, so the second clip is chosen.
			float randomWeight = Random.Range (0f, sumOfWeights);
			AnimationClip randomAnim = null;
			for (int animIndex = 0 ; animIndex < dealerAnimation_WeightedIdles.Count && randomAnim == null; animIndex++)
			{
				WeightedAnimationClip currentAnim = dealerAnimation_WeightedIdles[animIndex];
				if (randomWeight < currentAnim.weight)
					randomAnim = currentAnim.animationClip;
				else
					randomWeight -= currentAnim.weight;
			}
			// Reached when the loop ends without a clip, for example when the float roll equals
			// the sum of the weights, which the strict comparison never accepts.
			if (randomAnim == null)
				randomAnim = dealerAnimation_WeightedIdles.Last().animationClip;
			
			PlayAnimation (randomAnim, instant, AnimationIdleDone_CALLBACK_NAME);
		}
	}

	/// <summary>
	/// Invoked by name at the end of each welcome or idle clip.
	/// </summary>
	public void AnimationIdleDone()
	{
		PlayAnimationIdle ();
	}

	/// <summary>
	/// Returns every card to the deck for a new round. Animations are stopped, each card is
	/// reparented under cardsParent, and each card takes the deck's local position and rotation.
	/// </summary>
	public void WaitingForInitialBet_ResetCards()
	{
		cardBoard_Dealer_1.StopAnimation ();
		cardBoard_Dealer_2.StopAnimation ();
		cardBoard_Hole_1.StopAnimation ();
		cardBoard_Hole_2.StopAnimation ();
		cardBoard_Flop_1.StopAnimation ();
		cardBoard_Flop_2.StopAnimation ();
		cardBoard_Flop_3.StopAnimation ();
		cardBoard_Turn.StopAnimation ();
		cardBoard_River.StopAnimation ();

		cardBoard_Dealer_1._transform.parent = cardsParent;
		cardBoard_Dealer_2._transform.parent = cardsParent;
		cardBoard_Hole_1._transform.parent = cardsParent;
		cardBoard_Hole_2._transform.parent = cardsParent;
		cardBoard_Flop_1._transform.parent = cardsParent;
		cardBoard_Flop_2._transform.parent = cardsParent;
		cardBoard_Flop_3._transform.parent = cardsParent;
		cardBoard_Turn._transform.parent = cardsParent;
		cardBoard_River._transform.parent = cardsParent;

		cardBoard_Dealer_1._transform.localPosition = cardsDeckTransform.localPosition;
		cardBoard_Dealer_1._transform.localEulerAngles = cardsDeckTransform.localEulerAngles;
		cardBoard_Dealer_2._transform.localPosition = cardsDeckTransform.localPosition;
		cardBoard_Dealer_2._transform.localEulerAngles = cardsDeckTransform.localEulerAngles;
		cardBoard_Hole_1._transform.localPosition = cardsDeckTransform.localPosition;
		cardBoard_Hole_1._transform.localEulerAngles = cardsDeckTransform.localEulerAngles;
		cardBoard_Hole_2._transform.localPosition = cardsDeckTransform.localPosition;
		cardBoard_Hole_2._transform.localEulerAngles = cardsDeckTransform.localEulerAngles;
		cardBoard_Flop_1._transform.localPosition = cardsDeckTransform.localPosition;
		cardBoard_Flop_1._transform.localEulerAngles = cardsDeckTransform.localEulerAngles;
		cardBoard_Flop_2._transform.localPosition = cardsDeckTransform.localPosition;
		cardBoard_Flop_2._transform.localEulerAngles = cardsDeckTransform.localEulerAngles;
		cardBoard_Flop_3._transform.localPosition = cardsDeckTransform.localPosition;
		cardBoard_Flop_3._transform.localEulerAngles = cardsDeckTransform.localEulerAngles;
		cardBoard_Turn._transform.localPosition = cardsDeckTransform.localPosition;
		cardBoard_Turn._transform.localEulerAngles = cardsDeckTransform.localEulerAngles;
		cardBoard_River._transform.localPosition = cardsDeckTransform.localPosition;
		cardBoard_River._transform.localEulerAngles = cardsDeckTransform.localEulerAngles;

		// Drops gain clips left over from the last round, so a Gains_Animation_Done that still
		// fires finds an empty queue and falls back to idle.
		gainAnimationClips.Clear ();
		if (wellcomeAnimationAlreadyPlayed)
			PlayAnimationIdle ();
		else
		{
			wellcomeAnimationAlreadyPlayed = true;
			Wellcome_Animation_Start();
		}
	}


	[Header("[ANIM 02 INITIAL DEALING]")]
	public AnimationClip dealerAnimation_InitialDealing;

	/// <summary>
	/// Gives each card prop its logical card from the game manager before the deal clip starts. The
	/// props get dealerCards 0–1, holeCards 0–1, and communityCards 0–4 for flop 1–3, turn and
	/// river, so all five community cards must already exist. The second SetCardLogic argument is
	/// false for all nine.
	/// </summary>
	public void InitialDealing_Animation_Start()
	{
		cardBoard_Dealer_1.SetCardLogic (UltimateHoldemPoker_GameManager.manager.dealerCards [0], false);
		cardBoard_Dealer_2.SetCardLogic (UltimateHoldemPoker_GameManager.manager.dealerCards [1], false);
		cardBoard_Hole_1.SetCardLogic (UltimateHoldemPoker_GameManager.manager.holeCards [0], false);
		cardBoard_Hole_2.SetCardLogic (UltimateHoldemPoker_GameManager.manager.holeCards [1], false);
		cardBoard_Flop_1.SetCardLogic (UltimateHoldemPoker_GameManager.manager.communityCards [0], false);
		cardBoard_Flop_2.SetCardLogic (UltimateHoldemPoker_GameManager.manager.communityCards [1], false);
		cardBoard_Flop_3.SetCardLogic (UltimateHoldemPoker_GameManager.manager.communityCards [2], false);
		cardBoard_Turn.SetCardLogic (UltimateHoldemPoker_GameManager.manager.communityCards [3], false);
		cardBoard_River.SetCardLogic (UltimateHoldemPoker_GameManager.manager.communityCards [4], false);
		PlayAnimation (dealerAnimation_InitialDealing, false, InitialDealing_Animation_Done_CALLBACK_NAME);
	}

	/// <summary>
	/// Finishes the deal at once. It cancels the pending done callback, stops every card and
	/// reparents all of them under cardsParent. Dealer and community cards snap to their deal
	/// slots, and hole cards to their reveal slots. Idle then resumes. InitialDealDone is not
	/// called here; this skip runs from states that come after the deal.
	/// </summary>
	public void InitialDealing_Animation_Skip()
	{
		CancelInvoke (InitialDealing_Animation_Done_CALLBACK_NAME);
		CancelRevealPlayerCardsAnimation ();

		cardBoard_Dealer_1.StopAnimation ();
		cardBoard_Dealer_2.StopAnimation ();
		cardBoard_Hole_1.StopAnimation ();
		cardBoard_Hole_2.StopAnimation ();
		cardBoard_Flop_1.StopAnimation ();
		cardBoard_Flop_2.StopAnimation ();
		cardBoard_Flop_3.StopAnimation ();
		cardBoard_Turn.StopAnimation ();
		cardBoard_River.StopAnimation ();

		cardBoard_Dealer_1._transform.parent = cardsParent;
		cardBoard_Dealer_2._transform.parent = cardsParent;
		cardBoard_Hole_1._transform.parent = cardsParent;
		cardBoard_Hole_2._transform.parent = cardsParent;
		cardBoard_Flop_1._transform.parent = cardsParent;
		cardBoard_Flop_2._transform.parent = cardsParent;
		cardBoard_Flop_3._transform.parent = cardsParent;
		cardBoard_Turn._transform.parent = cardsParent;
		cardBoard_River._transform.parent = cardsParent;

		cardBoard_Dealer_1._transform.localPosition = cardBoard_Dealer_1_DealPlace.localPosition;
		cardBoard_Dealer_1._transform.localEulerAngles = cardBoard_Dealer_1_DealPlace.localEulerAngles;
		cardBoard_Dealer_2._transform.localPosition = cardBoard_Dealer_2_DealPlace.localPosition;
		cardBoard_Dealer_2._transform.localEulerAngles = cardBoard_Dealer_2_DealPlace.localEulerAngles;
		cardBoard_Hole_1._transform.localPosition = cardBoard_Hole_1_RevealPlace.localPosition;
		cardBoard_Hole_1._transform.localEulerAngles = cardBoard_Hole_1_RevealPlace.localEulerAngles;
		cardBoard_Hole_2._transform.localPosition = cardBoard_Hole_2_RevealPlace.localPosition;
		cardBoard_Hole_2._transform.localEulerAngles = cardBoard_Hole_2_RevealPlace.localEulerAngles;
		cardBoard_Flop_1._transform.localPosition = cardBoard_Flop_1_DealPlace.localPosition;
		cardBoard_Flop_1._transform.localEulerAngles = cardBoard_Flop_1_DealPlace.localEulerAngles;
		cardBoard_Flop_2._transform.localPosition = cardBoard_Flop_2_DealPlace.localPosition;
		cardBoard_Flop_2._transform.localEulerAngles = cardBoard_Flop_2_DealPlace.localEulerAngles;
		cardBoard_Flop_3._transform.localPosition = cardBoard_Flop_3_DealPlace.localPosition;
		cardBoard_Flop_3._transform.localEulerAngles = cardBoard_Flop_3_DealPlace.localEulerAngles;
		cardBoard_Turn._transform.localPosition = cardBoard_Turn_DealPlace.localPosition;
		cardBoard_Turn._transform.localEulerAngles = cardBoard_Turn_DealPlace.localEulerAngles;
		cardBoard_River._transform.localPosition = cardBoard_River_DealPlace.localPosition;
		cardBoard_River._transform.localEulerAngles = cardBoard_River_DealPlace.localEulerAngles;

		PlayAnimationIdle ();
	}

	/// <summary>
	/// Cancels the same pending deal callback through its constant name.
	/// </summary>
	protected void CancelRevealPlayerCardsAnimation()
	{
		CancelInvoke (InitialDealing_Animation_Done_CALLBACK_NAME);
	}
	
	/// <summary>
	/// Target of InitialDealing_Animation_Done_CALLBACK_NAME. It fires near the end of the dealing
	/// clip unless a skip cancelled it, and reports through InitialDealDone.
	/// </summary>
	public void InitialDealing_Animation_RevealPlayerCard_Done()
	{
		UltimateHoldemPoker_GameManager.manager.InitialDealDone (false);
	}


	[Header("[ANIM 03 REVEAL FLOP]")]
	public AnimationClip dealerAnimation_RevealFlop;
	
	public void RevealFlop_Animation_Start()
	{
		PlayAnimation (dealerAnimation_RevealFlop, false, RevealFlop_Animation_Done_CALLBACK_NAME);
	}
	
	/// <summary>
	/// Only the three flop cards are snapped, to their reveal slots. The other cards are reparented
	/// but keep their local placement, which the REVEAL_FLOP case sets by skipping the deal first.
	/// </summary>
	public void RevealFlop_Animation_Skip()
	{
		CancelInvoke (RevealFlop_Animation_Done_CALLBACK_NAME);
		
		cardBoard_Dealer_1.StopAnimation ();
		cardBoard_Dealer_2.StopAnimation ();
		cardBoard_Hole_1.StopAnimation ();
		cardBoard_Hole_2.StopAnimation ();
		cardBoard_Flop_1.StopAnimation ();
		cardBoard_Flop_2.StopAnimation ();
		cardBoard_Flop_3.StopAnimation ();
		cardBoard_Turn.StopAnimation ();
		cardBoard_River.StopAnimation ();

		cardBoard_Dealer_1._transform.parent = cardsParent;
		cardBoard_Dealer_2._transform.parent = cardsParent;
		cardBoard_Hole_1._transform.parent = cardsParent;
		cardBoard_Hole_2._transform.parent = cardsParent;
		cardBoard_Flop_1._transform.parent = cardsParent;
		cardBoard_Flop_2._transform.parent = cardsParent;
		cardBoard_Flop_3._transform.parent = cardsParent;
		cardBoard_Turn._transform.parent = cardsParent;
		cardBoard_River._transform.parent = cardsParent;

		cardBoard_Flop_1._transform.localPosition = cardBoard_Flop_1_RevealPlace.localPosition;
		cardBoard_Flop_1._transform.localEulerAngles = cardBoard_Flop_1_RevealPlace.localEulerAngles;
		cardBoard_Flop_2._transform.localPosition = cardBoard_Flop_2_RevealPlace.localPosition;
		cardBoard_Flop_2._transform.localEulerAngles = cardBoard_Flop_2_RevealPlace.localEulerAngles;
		cardBoard_Flop_3._transform.localPosition = cardBoard_Flop_3_RevealPlace.localPosition;
		cardBoard_Flop_3._transform.localEulerAngles = cardBoard_Flop_3_RevealPlace.localEulerAngles;
		
		PlayAnimationIdle ();
	}
	
	/// <summary>
	/// Runs near the end of the flop clip unless a skip cancelled it, and reports through
	/// RevealFlopDone.
	/// </summary>
	public void RevealFlop_Animation_Done()
	{
		UltimateHoldemPoker_GameManager.manager.RevealFlopDone (false);
	}

	
	[Header("[ANIM 04 REVEAL TURN & RIVER]")]
	public AnimationClip dealerAnimation_RevealTurnAndRiver;
	
	public void RevealTurnAndRiver_Animation_Start()
	{
		PlayAnimation (dealerAnimation_RevealTurnAndRiver, false, RevealTurnAndRiver_Animation_Done_CALLBACK_NAME);
	}
	
	/// <summary>
	/// Only the turn and river are snapped, to their reveal slots; the flop keeps the placement its
	/// own skip gave it.
	/// </summary>
	public void RevealTurnAndRiver_Animation_Skip()
	{
		CancelInvoke (RevealTurnAndRiver_Animation_Done_CALLBACK_NAME);
		
		cardBoard_Dealer_1.StopAnimation ();
		cardBoard_Dealer_2.StopAnimation ();
		cardBoard_Hole_1.StopAnimation ();
		cardBoard_Hole_2.StopAnimation ();
		cardBoard_Flop_1.StopAnimation ();
		cardBoard_Flop_2.StopAnimation ();
		cardBoard_Flop_3.StopAnimation ();
		cardBoard_Turn.StopAnimation ();
		cardBoard_River.StopAnimation ();

		cardBoard_Dealer_1._transform.parent = cardsParent;
		cardBoard_Dealer_2._transform.parent = cardsParent;
		cardBoard_Hole_1._transform.parent = cardsParent;
		cardBoard_Hole_2._transform.parent = cardsParent;
		cardBoard_Flop_1._transform.parent = cardsParent;
		cardBoard_Flop_2._transform.parent = cardsParent;
		cardBoard_Flop_3._transform.parent = cardsParent;
		cardBoard_Turn._transform.parent = cardsParent;
		cardBoard_River._transform.parent = cardsParent;

		cardBoard_Turn._transform.localPosition = cardBoard_Turn_RevealPlace.localPosition;
		cardBoard_Turn._transform.localEulerAngles = cardBoard_Turn_RevealPlace.localEulerAngles;
		cardBoard_River._transform.localPosition = cardBoard_River_RevealPlace.localPosition;
		cardBoard_River._transform.localEulerAngles = cardBoard_River_RevealPlace.localEulerAngles;

		PlayAnimationIdle ();
	}
	
	/// <summary>
	/// Runs near the end of the turn and river clip unless cancelled, and reports through
	/// RevealTurnAndRiverDone.
	/// </summary>
	public void RevealTurnAndRiver_Animation_Done()
	{
		UltimateHoldemPoker_GameManager.manager.RevealTurnAndRiverDone (false);
	}

	
	[Header("[ANIM 05 FINAL REVEAL]")]
	public AnimationClip dealerAnimation_RevealDealerHand;
	
	public void FinalReveal_Animation_Start()
	{
		PlayAnimation (dealerAnimation_RevealDealerHand, false, FinalReveal_Animation_Done_CALLBACK_NAME);
	}
	
	/// <summary>
	/// Only the two dealer cards are snapped, to their reveal slots; everything else was placed by
	/// the earlier skips.
	/// </summary>
	public void FinalReveal_Animation_Skip()
	{
		CancelInvoke (FinalReveal_Animation_Done_CALLBACK_NAME);
		
		cardBoard_Dealer_1.StopAnimation ();
		cardBoard_Dealer_2.StopAnimation ();
		cardBoard_Hole_1.StopAnimation ();
		cardBoard_Hole_2.StopAnimation ();
		cardBoard_Flop_1.StopAnimation ();
		cardBoard_Flop_2.StopAnimation ();
		cardBoard_Flop_3.StopAnimation ();
		cardBoard_Turn.StopAnimation ();
		cardBoard_River.StopAnimation ();

		cardBoard_Dealer_1._transform.parent = cardsParent;
		cardBoard_Dealer_2._transform.parent = cardsParent;
		cardBoard_Hole_1._transform.parent = cardsParent;
		cardBoard_Hole_2._transform.parent = cardsParent;
		cardBoard_Flop_1._transform.parent = cardsParent;
		cardBoard_Flop_2._transform.parent = cardsParent;
		cardBoard_Flop_3._transform.parent = cardsParent;
		cardBoard_Turn._transform.parent = cardsParent;
		cardBoard_River._transform.parent = cardsParent;

		cardBoard_Dealer_1._transform.localPosition = cardBoard_Dealer_1_RevealPlace.localPosition;
		cardBoard_Dealer_1._transform.localEulerAngles = cardBoard_Dealer_1_RevealPlace.localEulerAngles;
		cardBoard_Dealer_2._transform.localPosition = cardBoard_Dealer_2_RevealPlace.localPosition;
		cardBoard_Dealer_2._transform.localEulerAngles = cardBoard_Dealer_2_RevealPlace.localEulerAngles;

		PlayAnimationIdle ();
	}
	
	/// <summary>
	/// Runs near the end of the dealer hand reveal clip unless cancelled, and reports through
	/// RevealFinalDone.
	/// </summary>
	public void FinalReveal_Animation_Done()
	{
		UltimateHoldemPoker_GameManager.manager.RevealFinalDone (false);
	}

	
	[Header("[ANIM 06 GAINS]")]
	public AnimationClip dealerAnimation_GainsTrips;
	public AnimationClip dealerAnimation_GainsAnteAndPlay;
	public AnimationClip dealerAnimation_GainsPushAndPlay;
	public AnimationClip dealerAnimation_GainsOnlyPush;
	public AnimationClip dealerAnimation_GainsBlind;
	public AnimationClip dealerAnimation_WellDone;
	/// <summary>
	/// Counts down wins until the well-done clip may play again. It starts at 0, so the first win
	/// plays it.
	/// </summary>
	protected int winCounterBeforeWellDoneAnimation = 0;
	public int minWinBetweenWellDoneAnimation = 5;
	/// <summary>
	/// Pool codes; one instance of each is spawned at every newly built gain or push pile.
	/// </summary>
	public string[] spawnGainChipsEffectCodes;
	public Vector3 scaleOfChipsEffects = Vector3.one * 1.25f;
	/// <summary>
	/// Passed as crossfadePreEndTime for gain clips, so each chained callback fires this many
	/// seconds before its clip ends and the next gain clip overlaps it.
	/// </summary>
	public float dealerAnimation_CrossFadeTime = 1f;
	/// <summary>
	/// Queue of gain clips, played front first by Gains_Animation_Done.
	/// </summary>
	protected List<AnimationClip> gainAnimationClips = new List<AnimationClip>();
	
	/// <summary>
	/// Shrinks the pile of every losing bet (negative gain) to a near-zero scale, then queues
	/// dealer clips from the gains. The queue starts through Gains_Animation_Done rather than
	/// PlayAnimation, so an empty queue falls straight into idle.
	/// </summary>
	public void Gains_Animation_Start()
	{
		Vector3 noScale = Vector3.one * 0.001f;
		if (UltimateHoldemPoker_GameManager.manager.gain_Ante < 0f)
			ChipsManager.manager.pileOfChips_Ante.AnimeScale (noScale);
		if (UltimateHoldemPoker_GameManager.manager.gain_Blind < 0f)
			ChipsManager.manager.pileOfChips_Blind.AnimeScale (noScale);
		if (UltimateHoldemPoker_GameManager.manager.gain_Trips < 0f)
			ChipsManager.manager.pileOfChips_Trips.AnimeScale (noScale);
		if (UltimateHoldemPoker_GameManager.manager.gain_Play < 0f)
			ChipsManager.manager.pileOfChips_Play.AnimeScale (noScale);
		
		gainAnimationClips.Clear ();
		// A gain_Ante of 0 with gain_Play 10 queues push-and-play, and 0 with play 0 queues
		// only-push. A positive ante queues ante-and-play, and a negative ante queues none. Blind
		// and trips clips are appended after that.
		if (UltimateHoldemPoker_GameManager.manager.gain_Ante == 0)
		{
			if (UltimateHoldemPoker_GameManager.manager.gain_Play > 0)
				gainAnimationClips.Add (dealerAnimation_GainsPushAndPlay);
			else
				gainAnimationClips.Add (dealerAnimation_GainsOnlyPush);
		}
		else if (UltimateHoldemPoker_GameManager.manager.gain_Ante > 0)
			gainAnimationClips.Add (dealerAnimation_GainsAnteAndPlay);
		if (UltimateHoldemPoker_GameManager.manager.gain_Blind > 0)
			gainAnimationClips.Add (dealerAnimation_GainsBlind);
		if (UltimateHoldemPoker_GameManager.manager.gain_Trips > 0)
			gainAnimationClips.Add (dealerAnimation_GainsTrips);
		// A handComparaison above 0 counts as a player win here. Well-done is queued when the
		// counter has run out or the hand value is at or above THREE_OF_A_KIND in enum order.
		// Either way, each win lowers the counter by one. With a minimum of 5, the first win plays
		// it and leaves 4, the next four wins bring it to 0, and the sixth plays it again.
		if (UltimateHoldemPoker_GameManager.manager.handComparaison > 0)
        {
            if (winCounterBeforeWellDoneAnimation <= 0
                || UltimateHoldemPoker_GameManager.manager.playerHandResult.handValue >= PokerHandLogic.HandValueType.THREE_OF_A_KIND) // Force play great win anim
            {
                winCounterBeforeWellDoneAnimation = minWinBetweenWellDoneAnimation;
			    gainAnimationClips.Add (dealerAnimation_WellDone);
            }
            winCounterBeforeWellDoneAnimation--;
        }

		Gains_Animation_Done ();
	}
	
	/// <summary>
	/// Puts the end state of the gain clips straight on the table, branching on ante and play the
	/// same way Gains_Animation_Start does. A pushed ante removes the ante pile and builds the push
	/// pile, plus a play gain pile if play won. A winning ante builds the play and ante gain piles.
	/// Each spawn method checks HasChipsSpawned, so piles already built are not doubled.
	/// </summary>
	public void Gains_Animation_Skip()
	{
		CancelInvoke (Gains_Animation_Done_CALLBACK_NAME);
		
		if (UltimateHoldemPoker_GameManager.manager.gain_Ante == 0)
		{
			if (UltimateHoldemPoker_GameManager.manager.gain_Play > 0)
			{
				SpawnChipsForGain_Play ();
				TakeChipsForPush_Ante ();
				PlaceChipsForPush_Ante ();
			}
			else
			{
				TakeChipsForPush_Ante ();
				PlaceChipsForPush_Ante ();
			}
		}
		else if (UltimateHoldemPoker_GameManager.manager.gain_Ante > 0)
		{
			SpawnChipsForGain_Play();
			SpawnChipsForGain_Ante();
		}
		if (UltimateHoldemPoker_GameManager.manager.gain_Blind > 0)
			SpawnChipsForGain_Blind();
		if (UltimateHoldemPoker_GameManager.manager.gain_Trips > 0)
			SpawnChipsForGain_Trips();
		// No Dealer winning animation
		
		PlayAnimationIdle ();
	}
	
	/// <summary>
	/// Pops the head of the queue and plays it with this method as its callback, which chains every
	/// queued clip in order; an empty queue hands over to idle. For example, [AnteAndPlay, Blind,
	/// WellDone] plays three clips and then idle.
	/// </summary>
	public void Gains_Animation_Done()
	{
		if (gainAnimationClips.Count > 0)
		{
			AnimationClip nextAnimationClip = gainAnimationClips [0];
			gainAnimationClips.RemoveAt (0);
			PlayAnimation (nextAnimationClip, false, Gains_Animation_Done_CALLBACK_NAME, dealerAnimation_CrossFadeTime);
		}
		else
			PlayAnimationIdle ();
	}
	
	/// <summary>
	/// Spawns one pooled instance per gain effect code at the given position, with zero rotation
	/// and scaleOfChipsEffects; no codes means no effects.
	/// </summary>
	public void SpawnEffectsOfChipsForGain(Vector3 spawnPosition)
	{
		if (spawnGainChipsEffectCodes != null && spawnGainChipsEffectCodes.Length > 0) {
			for (int effIndex = 0; effIndex < spawnGainChipsEffectCodes.Length; effIndex++) {
				GameObjectPoolManager.manager.CreateNewInstanceOf (spawnGainChipsEffectCodes [effIndex], spawnPosition, Vector3.zero, scaleOfChipsEffects);
			}
		}
	}
	
	/// <summary>
	/// Builds the play gain pile for gain_Play from the current chip configurations and the
	/// manager's minimum chip count, then plays the gain effects at it. It is skipped when the pile
	/// is missing or already holds chips.
	/// </summary>
	public void SpawnChipsForGain_Play()
	{
		if (ChipsManager.manager.pileOfChips_PlayGain != null && !ChipsManager.manager.pileOfChips_PlayGain.HasChipsSpawned()) {
			ChipsManager.manager.pileOfChips_PlayGain.CreatePileOfChips (UltimateHoldemPoker_GameManager.manager.gain_Play, 
			                                                             UltimateHoldemPoker_GameManager.manager.GetCurrentChipConfigurations (), 
			                                                             ChipsManager.manager.minimumNumberOfChips);
			SpawnEffectsOfChipsForGain (ChipsManager.manager.pileOfChips_PlayGain._transform.position);
		}
	}
	public void SpawnChipsForGain_Ante()
	{
		if (ChipsManager.manager.pileOfChips_AnteGain != null && !ChipsManager.manager.pileOfChips_AnteGain.HasChipsSpawned()) {
			ChipsManager.manager.pileOfChips_AnteGain.CreatePileOfChips (UltimateHoldemPoker_GameManager.manager.gain_Ante, 
			                                                             UltimateHoldemPoker_GameManager.manager.GetCurrentChipConfigurations (), 
			                                                             ChipsManager.manager.minimumNumberOfChips);
			SpawnEffectsOfChipsForGain (ChipsManager.manager.pileOfChips_AnteGain._transform.position);
		}
	}
	public void SpawnChipsForGain_Blind()
	{
		if (ChipsManager.manager.pileOfChips_BlindGain != null && !ChipsManager.manager.pileOfChips_BlindGain.HasChipsSpawned()) {
			ChipsManager.manager.pileOfChips_BlindGain.CreatePileOfChips (UltimateHoldemPoker_GameManager.manager.gain_Blind, 
			                                                              UltimateHoldemPoker_GameManager.manager.GetCurrentChipConfigurations (), 
			                                                              ChipsManager.manager.minimumNumberOfChips);
			SpawnEffectsOfChipsForGain (ChipsManager.manager.pileOfChips_BlindGain._transform.position);
		}
	}
	public void SpawnChipsForGain_Trips()
	{
		if (ChipsManager.manager.pileOfChips_TripsGain != null && !ChipsManager.manager.pileOfChips_TripsGain.HasChipsSpawned()) {
			ChipsManager.manager.pileOfChips_TripsGain.CreatePileOfChips (UltimateHoldemPoker_GameManager.manager.gain_Trips, 
			                                                              UltimateHoldemPoker_GameManager.manager.GetCurrentChipConfigurations (), 
			                                                              ChipsManager.manager.minimumNumberOfChips);
			SpawnEffectsOfChipsForGain (ChipsManager.manager.pileOfChips_TripsGain._transform.position);
		}
	}

	/// <summary>
	/// For a pushed ante, the original ante chips are removed so the push pile below stands in for
	/// them.
	/// </summary>
	public void TakeChipsForPush_Ante()
	{
		if (ChipsManager.manager.pileOfChips_Ante != null)
			ChipsManager.manager.pileOfChips_Ante.DestroyChipsInPile ();
	}
	
	/// <summary>
	/// The push pile is sized from bet_AnteAndBlind, not from a gain value, and is built only once
	/// per round.
	/// </summary>
	public void PlaceChipsForPush_Ante()
	{
		if (ChipsManager.manager.pileOfChips_AntePush != null && !ChipsManager.manager.pileOfChips_AntePush.HasChipsSpawned()) {
			ChipsManager.manager.pileOfChips_AntePush.CreatePileOfChips (UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind, 
			                                                             UltimateHoldemPoker_GameManager.manager.GetCurrentChipConfigurations (), 
			                                                             ChipsManager.manager.minimumNumberOfChips);
			SpawnEffectsOfChipsForGain (ChipsManager.manager.pileOfChips_AntePush._transform.position);
		}
	}

	/// <summary>
	/// Static and stored in PlayerPrefs, so pending credits survive restarts and are shared by
	/// every instance. Reading creates the key at 0 if it is absent. Writing clamps values below
	/// zero to 0, so setting -5 stores 0.
	/// </summary>
	public static float creditsToAnimate
	{
		get
		{
			if (! PlayerPrefs.HasKey (CASINO_CREDITS_TO_ANIMATE))
				PlayerPrefs.SetFloat (CASINO_CREDITS_TO_ANIMATE, 0f);
			return PlayerPrefs.GetFloat (CASINO_CREDITS_TO_ANIMATE);
		} 
		set
		{
			PlayerPrefs.SetFloat (CASINO_CREDITS_TO_ANIMATE, Mathf.Max (value, 0f));
		}
	}
	
	[Header("[ANIM IN APP CHIPS]")]
	public string[] spawnInAppChipsEffectCodes;
	public Transform inAppEffectsSpawnLocation;
	public AnimationClip dealerAnimation_GiveInAppChips;
	/// <summary>
	/// Chip list built when the in-app animation starts and split across the three in-app piles:
	/// indexes 0–6 go to pile 2, 7–13 to pile 3, and 14 onward to pile 1.
	/// </summary>
	protected List<CasinoCreditsManager.ChipConfiguration> pileComposition;

	/// <summary>
	/// Reads the pending credits into a pile composition and zeroes them at once, so
	/// PlayAnimationIdle won't start this animation again for the same credits. The three in-app
	/// piles are emptied and brought to unit scale before the dealer clip plays.
	/// GiveInAppChips_Animation_Done later closes the screen opened here.
	/// </summary>
	public void GiveInAppChips_Animation_Start()
	{
		UltimateHoldemPoker_GuiManager.manager.OpenScreenInAppChipsAnimation ();
		pileComposition = PileOfChips.CreatePileComposition (creditsToAnimate, UltimateHoldemPoker_GameManager.manager.GetAllChipConfigurations (), 21);
		creditsToAnimate = 0f;
		
		ChipsManager.manager.pileOfChips_InApp_1.DestroyChipsInPile ();
		ChipsManager.manager.pileOfChips_InApp_2.DestroyChipsInPile ();
		ChipsManager.manager.pileOfChips_InApp_3.DestroyChipsInPile ();
		
		ChipsManager.manager.pileOfChips_InApp_1.AnimeScale (Vector3.one, true);
		ChipsManager.manager.pileOfChips_InApp_2.AnimeScale (Vector3.one, true);
		ChipsManager.manager.pileOfChips_InApp_3.AnimeScale (Vector3.one, true);
		
		PlayAnimation (dealerAnimation_GiveInAppChips, false, GiveInAppChips_Animation_Done_CALLBACK_NAME);
	}
	
	/// <summary>
	/// Builds all three in-app piles at once; each spawn method skips a pile that already holds
	/// chips.
	/// </summary>
	public void GiveInAppChips_Animation_Skip()
	{
		CancelInvoke (GiveInAppChips_Animation_Done_CALLBACK_NAME);
		SpawnChipsForInApp_1 ();
		SpawnChipsForInApp_2 ();
		SpawnChipsForInApp_3 ();
		
		PlayAnimationIdle ();
	}
	
	/// <summary>
	/// Runs near the end of the in-app clip unless cancelled, and only closes the GUI screen.
	/// </summary>
	public void GiveInAppChips_Animation_Done()
	{
		UltimateHoldemPoker_GuiManager.manager.ScreenInAppChipsAnimation_Dispose ();
	}
	
	/// <summary>
	/// Same as the gain effects, but with the in-app codes; the shared scaleOfChipsEffects is used.
	/// </summary>
	public void SpawnEffectsOfChipsForInApp(Vector3 spawnPosition)
	{
		if (spawnInAppChipsEffectCodes != null && spawnInAppChipsEffectCodes.Length > 0) {
			for (int effIndex = 0; effIndex < spawnInAppChipsEffectCodes.Length; effIndex++) {
				GameObjectPoolManager.manager.CreateNewInstanceOf (spawnInAppChipsEffectCodes [effIndex], spawnPosition, Vector3.zero, scaleOfChipsEffects);
			}
		}
	}
	
	/// <summary>
	/// Takes every entry from index 14 to the end, so the composition must hold at least 14 entries
	/// for GetRange to succeed.
	/// </summary>
	public void SpawnChipsForInApp_1()
	{
		if (ChipsManager.manager.pileOfChips_InApp_1 != null && !ChipsManager.manager.pileOfChips_InApp_1.HasChipsSpawned())
			ChipsManager.manager.pileOfChips_InApp_1.SpawnPileOfChips (pileComposition.GetRange(14 , pileComposition.Count - 14));
	}
	public void SpawnChipsForInApp_2()
	{
		if (ChipsManager.manager.pileOfChips_InApp_2 != null && !ChipsManager.manager.pileOfChips_InApp_2.HasChipsSpawned())
			ChipsManager.manager.pileOfChips_InApp_2.SpawnPileOfChips (pileComposition.GetRange(0, 7));
	}
	/// <summary>
	/// Only pile 3 also triggers the in-app effects, at inAppEffectsSpawnLocation when it is
	/// assigned.
	/// </summary>
	public void SpawnChipsForInApp_3()
	{
		if (ChipsManager.manager.pileOfChips_InApp_3 != null && !ChipsManager.manager.pileOfChips_InApp_3.HasChipsSpawned())
		{
			ChipsManager.manager.pileOfChips_InApp_3.SpawnPileOfChips (pileComposition.GetRange(7, 7));
			if (inAppEffectsSpawnLocation != null)
				SpawnEffectsOfChipsForInApp (inAppEffectsSpawnLocation.position);
		}
	}
	

	
	/// <summary>
	/// Each sound and voice method below plays its clip set when assigned and otherwise does
	/// nothing.
	/// </summary>
	[Header("[SOUND AND VOICES]")]
	public LocalizedRandomAudioClips sounds_cardSlide;
	public LocalizedRandomAudioClips sounds_cardShowed;
	public LocalizedRandomAudioClips sounds_chips;
	public LocalizedRandomAudioClips sounds_cashing;
	public LocalizedRandomAudioClips voices_welcome;
	public LocalizedRandomAudioClips voices_cough;
	public LocalizedRandomAudioClips voices_yourTurn;
	public LocalizedRandomAudioClips voices_wellDone;
	
	public void PlaySound_CardSlide()
	{
		if (sounds_cardSlide != null)
			sounds_cardSlide.Play ();
	}
	public void PlaySound_CardShowed()
	{
		if (sounds_cardShowed != null)
			sounds_cardShowed.Play ();
	}
	public void PlaySound_Chips()
	{
		if (sounds_chips != null)
			sounds_chips.Play ();
	}
	public void PlaySound_Cashing()
	{
		if (sounds_cashing != null)
			sounds_cashing.Play ();
	}
	public void PlayVoice_Welcome()
	{
		if (voices_welcome != null)
			voices_welcome.Play ();
	}
	public void PlayVoice_Cough()
	{
		if (voices_cough != null)
			voices_cough.Play ();
	}
	public void PlayVoice_YourTurn()
	{
		if (voices_yourTurn != null)
			voices_yourTurn.Play ();
	}
	public void PlayVoice_WellDone()
	{
		if (voices_wellDone != null)
			voices_wellDone.Play ();
	}

}
