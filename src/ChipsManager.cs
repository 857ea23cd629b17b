/*
 * Keeps the table's chip piles in step with the game's bets. The first instance to run Awake
 * becomes the shared manager. In Start it hooks the game manager's trips, ante and play bet events
 * so each change rebuilds the matching pile. On entering WAITING_FOR_INITIAL_BET it empties every
 * pile, resets scale and the ante pile's placement, then redraws the three bet piles from the
 * current bets. Start dereferences the game manager singleton, so that instance must already be
 * set.
 */
using UnityEngine;

public class ChipsManager : MonoBehaviour_CustomBase
{
    public PileOfChips pileOfChips_InApp_1;
    public PileOfChips pileOfChips_InApp_2;
    public PileOfChips pileOfChips_InApp_3;
    public PileOfChips pileOfChips_Trips;
    public PileOfChips pileOfChips_Ante;
    public PileOfChips pileOfChips_Blind;
    public PileOfChips pileOfChips_Play;
    public PileOfChips pileOfChips_AntePush;
    public PileOfChips pileOfChips_TripsGain;
    public PileOfChips pileOfChips_AnteGain;
    public PileOfChips pileOfChips_BlindGain;
    public PileOfChips pileOfChips_PlayGain;

    /// <summary>
    /// Both limits are passed, after the bet value and chip configurations, to every
    /// CreatePileOfChips call made here.
    /// </summary>
    public int minimumNumberOfChips = 5;
    public int maxChipsInBetPile = 10;

    /// <summary>
    /// The first instance to run Awake claims this backing field, and nothing here clears it.
    /// </summary>
    private static ChipsManager _manager;
    public static ChipsManager manager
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

    protected virtual void Awake()
	{
		// A second ChipsManager logs an error and destroys only this component, not its
		// GameObject.
		if ( manager == null)
			manager = this;
		else{
			Debug.LogError("More than one ChipsManager, destroying this one.");
			Destroy(this);
			return;
		}
	}

    private void Start()
    {
        UltimateHoldemPoker_GameManager.manager.tripsBetHasChanged += AdaptToTripsValue;
        UltimateHoldemPoker_GameManager.manager.anteBetHasChanged += AdaptToAnteAndBlindValue;
        UltimateHoldemPoker_GameManager.manager.playBetHasChanged += AdaptToPlayValue;

        // Applies the current state once before subscribing, so the piles match a state the game
        // already reached before this Start ran.
        AdaptToNewGameState(UltimateHoldemPoker_GameManager.manager.gameState);
        UltimateHoldemPoker_GameManager.manager.onGameStateChange += AdaptToNewGameState;
    }

    /// <summary>
    /// Only WAITING_FOR_INITIAL_BET does work; other known states are ignored and an unknown value
    /// only logs a warning.
    /// </summary>
    private void AdaptToNewGameState(UltimateHoldemPoker_GameManager.GameState newGameState)
    {
        switch (newGameState)
        {
            case UltimateHoldemPoker_GameManager.GameState.NONE:
                break;
            case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET:

                // Push and gain piles are emptied too, and the three rebuilds below do not refill
                // them.
                DestroyPilesOfChips();

                manager.ScalePilesOfChipsToOneInstantly();
                // Only the ante pile is moved back to its parent's origin with no rotation.
                pileOfChips_Ante._transform.localPosition = Vector3.zero;
                pileOfChips_Ante._transform.localEulerAngles = Vector3.zero;

                AdaptToTripsValue(UltimateHoldemPoker_GameManager.manager.bet_Trips);
                AdaptToAnteAndBlindValue(UltimateHoldemPoker_GameManager.manager.bet_AnteAndBlind);
                AdaptToPlayValue(UltimateHoldemPoker_GameManager.manager.bet_Play);
                break;
            case UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING:
                break;
            case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET:
                break;
            case UltimateHoldemPoker_GameManager.GameState.REVEAL_FLOP:
                break;
            case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_SECOND_BET:
                break;
            case UltimateHoldemPoker_GameManager.GameState.REVEAL_TURN_AND_RIVER:
                break;
            case UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FINAL_BET:
                break;
            case UltimateHoldemPoker_GameManager.GameState.FINAL_REVEAL:
                break;
            case UltimateHoldemPoker_GameManager.GameState.GAINS:
                break;
            case UltimateHoldemPoker_GameManager.GameState.END_GAME:
                break;
            default:
                Debug.LogWarning("Should not be in default state : " + newGameState.ToString());
                break;
        }
    }

    protected void DestroyPilesOfChips()
    {
        pileOfChips_Trips.DestroyChipsInPile();
        pileOfChips_Ante.DestroyChipsInPile();
        pileOfChips_Blind.DestroyChipsInPile();
        pileOfChips_Play.DestroyChipsInPile();

        pileOfChips_AntePush.DestroyChipsInPile();
        pileOfChips_TripsGain.DestroyChipsInPile();
        pileOfChips_AnteGain.DestroyChipsInPile();
        pileOfChips_BlindGain.DestroyChipsInPile();
        pileOfChips_PlayGain.DestroyChipsInPile();
    }

    public void ScalePilesOfChipsToOneInstantly()
    {
        pileOfChips_Trips.AnimeScale(Vector3.one, true);
        pileOfChips_Ante.AnimeScale(Vector3.one, true);
        pileOfChips_Blind.AnimeScale(Vector3.one, true);
        pileOfChips_Play.AnimeScale(Vector3.one, true);

        pileOfChips_AntePush.AnimeScale(Vector3.one, true);
        pileOfChips_TripsGain.AnimeScale(Vector3.one, true);
        pileOfChips_AnteGain.AnimeScale(Vector3.one, true);
        pileOfChips_BlindGain.AnimeScale(Vector3.one, true);
        pileOfChips_PlayGain.AnimeScale(Vector3.one, true);
    }

    /// <summary>
    /// Each Adapt method rebuilds its pile from the new value, fetching chip configurations on
    /// every call, and skips a missing pile reference.
    /// </summary>
    protected void AdaptToTripsValue(float newValue)
    {
        if (pileOfChips_Trips != null) pileOfChips_Trips.CreatePileOfChips(newValue, UltimateHoldemPoker_GameManager.manager.GetCurrentChipConfigurations(), minimumNumberOfChips, maxChipsInBetPile);
    }

    /// <summary>
    /// Ante and blind share one bet value, so one event rebuilds both piles with the same amount.
    /// </summary>
    protected void AdaptToAnteAndBlindValue(float newValue)
    {
        if (pileOfChips_Ante != null) pileOfChips_Ante.CreatePileOfChips(newValue, UltimateHoldemPoker_GameManager.manager.GetCurrentChipConfigurations(), minimumNumberOfChips, maxChipsInBetPile);
        if (pileOfChips_Blind != null) pileOfChips_Blind.CreatePileOfChips(newValue, UltimateHoldemPoker_GameManager.manager.GetCurrentChipConfigurations(), minimumNumberOfChips, maxChipsInBetPile);
    }
    protected void AdaptToPlayValue(float newValue)
    {
        if (pileOfChips_Play != null) pileOfChips_Play.CreatePileOfChips(newValue, UltimateHoldemPoker_GameManager.manager.GetCurrentChipConfigurations(), minimumNumberOfChips, maxChipsInBetPile);
    }
}
