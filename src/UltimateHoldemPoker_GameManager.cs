/*
 * Runs one Ultimate Hold'em poker hand at a time as a state machine, settling it against the
 * balance in CasinoCreditsManager. Assigning gameState is the only way to change state: entering
 * WAITING_FOR_INITIAL_BET resets bets and cards and builds a new deck, entering INITIAL_DEALING
 * deals every card, and each real change then raises onGameStateChange. Callers move the hand
 * forward through PlayBet and the *Done methods, and each of these acts only in its matching
 * state. Credits are taken when bets are committed and paid back with winnings in RevealFinalDone.
 * The last bets and the daily refill flag and date persist in PlayerPrefs, and a bet interval
 * chosen from the balance sets chip sizes and bet limits.
 */
using UnityEngine;
using System.Linq;

public class UltimateHoldemPoker_GameManager : GameManager {

   
    // STATICS

    public new static UltimateHoldemPoker_GameManager manager { get { return GameManager.manager as UltimateHoldemPoker_GameManager; } }

	
	// AWAKE
	protected override void Awake() {
		
		base.Awake();
	}

	
	// START
	protected override void Start() {
		
        base.Start();
    }
    
    // INIT
    protected override void Init() {

        base.Init();
        // _gameState starts at NONE, so this assignment counts as a change: it runs PrepareGame
        // for the first hand and raises onGameStateChange.
        gameState = GameState.WAITING_FOR_INITIAL_BET;
    }

    // UPDATE
    protected override void Update() {

        base.Update();
    }
    
    protected override void FixedUpdate() {

        base.FixedUpdate();
    }


    protected override void LateUpdate() {

        base.LateUpdate();
    }

    #region Etat de jeu

    /// <summary>
    /// Order of one hand: initial bets, deal, then up to three chances to place the single play bet
    /// (before flop, after flop, after turn and river), final reveal, payout and end.
    /// </summary>
    public enum GameState {
        NONE,
        WAITING_FOR_INITIAL_BET,
        INITIAL_DEALING,
        WAITING_FOR_FIRST_BET,
        REVEAL_FLOP,
        WAITING_FOR_SECOND_BET,
        REVEAL_TURN_AND_RIVER,
        WAITING_FOR_FINAL_BET,
        FINAL_REVEAL,
        GAINS,
        END_GAME
    }

    private GameState _gameState;

    public delegate void OnGameStateChange(GameState newGameState);
    /// <summary>
    /// Raised after the state's entry action has run, so handlers already see the reset bets or the
    /// dealt cards.
    /// </summary>
    public event OnGameStateChange onGameStateChange;

    public GameState gameState {
        get {
            return _gameState;
        }
        private set {
            // Assigning the current value again does nothing and raises no event, so an entry
            // action runs once per real transition.
            if (value != _gameState) {
                _gameState = value;

                // Only two states have an entry action here; the others are left through PlayBet
                // and the public *Done methods.
                switch (gameState) {
                    case GameState.NONE:
                        break;
                    case GameState.WAITING_FOR_INITIAL_BET:
                        PrepareGame();
                        break;
                    case GameState.INITIAL_DEALING:

                        InitialDeal();

						break;
					case GameState.WAITING_FOR_FIRST_BET:
                        break;
                    case GameState.REVEAL_FLOP:
                        break;
                    case GameState.WAITING_FOR_SECOND_BET:
                        break;
                    case GameState.REVEAL_TURN_AND_RIVER:
                        break;
                    case GameState.WAITING_FOR_FINAL_BET:
                        break;
                    case GameState.FINAL_REVEAL:
                        break;
                    case GameState.GAINS:
                        break;
                    case GameState.END_GAME:
                        break;
                    default:
                        Debug.LogWarning("Should not be in default state : " + gameState.ToString());
                        break;
                }

                if (onGameStateChange != null) {
                    onGameStateChange(_gameState);
                }
            }
        }
    }
    #endregion

    #region Refill

    /// <summary>
    /// Refill is allowed only while credits are strictly below this, e.g. 4.5 qualifies and 5 does
    /// not.
    /// </summary>
    public const int creditValueUnderRefillIsAvailable = 5;
    public int creditRefillAmount = 100;

    public const string PLAYER_PREFS_KEY_FIRST_DAILY_REFILL_DONE = "FIRST_DAILY_REFILL_DONE";
    public const string PLAYER_PREFS_KEY_LAST_REFILL_DATE = "LAST_REFILL_DATE";


    /// <summary>
    /// Editor action: with both keys gone the player counts as never refilled, and the next read of
    /// lastRefillDate stores the current time.
    /// </summary>
    [ContextMenu("Reset last refill date")]
    protected void ResetLastRefillDate() {
        PlayerPrefs.DeleteKey(PLAYER_PREFS_KEY_FIRST_DAILY_REFILL_DONE);
        PlayerPrefs.DeleteKey(PLAYER_PREFS_KEY_LAST_REFILL_DATE);
    }

    public bool isFirstDailyRefillDone {
        get {
            // This getter has a side effect: a missing key is first written as 0, so afterwards
            // the key exists and reads false until DailyRefillIfAvailable sets it.
            if (!PlayerPrefs.HasKey(PLAYER_PREFS_KEY_FIRST_DAILY_REFILL_DONE)) {
                isFirstDailyRefillDone = false;
            }

            return PlayerPrefs.GetInt(PLAYER_PREFS_KEY_FIRST_DAILY_REFILL_DONE, 0) == 1;
        }
        protected set {
            PlayerPrefs.SetInt(PLAYER_PREFS_KEY_FIRST_DAILY_REFILL_DONE, value == true ? 1 : 0);
        }
    }

    /// <summary>
    /// Cache flag: while the key exists, the stored text is parsed at most once per instance and
    /// the cached value is returned after that.
    /// </summary>
    protected bool _LastRefillDateParsed;
    protected System.DateTime _LastRefillDate;

    public System.DateTime lastRefillDate {
        get {
            // A missing key (first run or after ResetLastRefillDate) is replaced by the current
            // time and saved, so the first read stamps "now".
            if (PlayerPrefs.HasKey(PLAYER_PREFS_KEY_LAST_REFILL_DATE)) {
                if (!_LastRefillDateParsed) {
                    _LastRefillDateParsed = true;
                    // Written with DateTime.ToString and read back with TryParse, both in the
                    // current culture; text that fails to parse is replaced by the current time
                    // and saved again.
                    if (!System.DateTime.TryParse(PlayerPrefs.GetString(PLAYER_PREFS_KEY_LAST_REFILL_DATE, string.Empty), out _LastRefillDate)) {
                        _LastRefillDate = System.DateTime.Now;
                        PlayerPrefs.SetString(PLAYER_PREFS_KEY_LAST_REFILL_DATE, _LastRefillDate.ToString());
                    }
                }
            } else {
                _LastRefillDate = System.DateTime.Now;
                PlayerPrefs.SetString(PLAYER_PREFS_KEY_LAST_REFILL_DATE, _LastRefillDate.ToString());
            }

            return _LastRefillDate;
        }
        set {
            _LastRefillDateParsed = true;
            _LastRefillDate = value;
            PlayerPrefs.SetString(PLAYER_PREFS_KEY_LAST_REFILL_DATE, _LastRefillDate.ToString());
        }
    }

    public delegate void OnRefillAppend(int refillAmount);
    public event OnRefillAppend onRefillAppend;

    public bool canDailyRefill {
        get {
            System.DateTime now = System.DateTime.Now;
            // True when no refill was ever done, or when now is later than the last refill and on
            // a different calendar day; either way credits must also be below
            // creditValueUnderRefillIsAvailable. Example: last refill at 23:50, now 00:10 the next
            // day with 3 credits gives true; the same day gives false. The year test separates
            // equal day numbers in different years.
            return (!isFirstDailyRefillDone || (System.DateTime.Compare(now, lastRefillDate) > 0 && (now.DayOfYear != lastRefillDate.DayOfYear || now.Year != lastRefillDate.Year))) && CasinoCreditsManager.manager.credits < UltimateHoldemPoker_GameManager.creditValueUnderRefillIsAvailable;
        }
    }

    public void DailyRefillIfAvailable()
    {
        // The flag and date are saved first; with the raised balance they keep canDailyRefill
        // false for the rest of the day.
        if (canDailyRefill) {
            isFirstDailyRefillDone = true;
            lastRefillDate = System.DateTime.Now;
            CasinoCreditsManager.manager.credits += creditRefillAmount;
            if (onRefillAppend != null) {
                onRefillAppend(creditRefillAmount);
            }
            // Besides the event, the amount is added to the static counter that
            // UltimateHoldemPoker_AnimationsManager reads.
            UltimateHoldemPoker_AnimationsManager.creditsToAnimate += creditRefillAmount;
        }
    }


    #endregion



    #region Betting

    /// <summary>
    /// Net result of the last settled hand per bet: profit beyond the returned stake, the lost
    /// stake as a negative, or 0 for a push or no bet. Reset in PrepareGame, filled in
    /// RevealFinalDone.
    /// </summary>
    public float gain_Trips = 0f;
    public float gain_Ante = 0f;
    public float gain_Blind = 0f;
    public float gain_Play = 0f;

    /// <summary>
    /// Sum of the four, e.g. ante +10, blind +10, play +40, trips -5 gives 55.
    /// </summary>
    public float gain_Total {
        get {
            return gain_Trips + gain_Ante + gain_Blind + gain_Play;
        }
    }

    /// <summary>
    /// Ordered chip list read only by the editor builder below; each window of four consecutive
    /// chips becomes one BetInterval.
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAs("chipsConfigurationsForBettingIntervals")]
    public System.Collections.Generic.List<CasinoCreditsManager.ChipConfiguration> chipsConfigurationsForBetIntervals = new System.Collections.Generic.List<CasinoCreditsManager.ChipConfiguration>(9);

    /// <summary>
    /// betFloors[k] is the balance that separates interval k from interval k+1.
    /// </summary>
    public int[] betFloors;

    /// <summary>
    /// Builds Count - 3 overlapping intervals; interval i takes chips i..i+3 and uses chip i+3
    /// again as chip5. Interval 0 gets thresholds -100 and 0; interval i &gt; 0 gets betFloors[i-1]
    /// - 1 to go down and betFloors[i-1] to go up, or (i-1)*500 - 1 and i*500 past the end of
    /// betFloors. Example: 6 chips and floors {200, 1000} give (-100, 0), (199, 200), (999, 1000).
    /// Three chips give an empty array; fewer give a negative size, which throws.
    /// </summary>
    [ContextMenu("Build BetIntervals from chipsConfigurationsForBetIntervals")]
    protected void BuildBetIntervalsFromChipsConfigurationsForBetIntervals() {
        int intervalCount = chipsConfigurationsForBetIntervals.Count - 3;
        betIntervals = new BetInterval[intervalCount];
        for (int i = 0; i < intervalCount; i++) {
            betIntervals[i] = new BetInterval(
                chipsConfigurationsForBetIntervals[i],
                chipsConfigurationsForBetIntervals[i + 1],
                chipsConfigurationsForBetIntervals[i + 2],
                chipsConfigurationsForBetIntervals[i + 3],
                chipsConfigurationsForBetIntervals[i + 3],
                i == 0 ? -100 : (i - 1 >= 0 && i - 1 < betFloors.Length ? betFloors[i - 1] : (i - 1) * 500) - 1,
                i == 0 ? 0 : (i - 1 >= 0 && i - 1 < betFloors.Length ? betFloors[i - 1] : i * 500)
            );
        }
    }

    /// <summary>
    /// Ordonnées de tous les intervals de mise.
    /// Cet index représente l'interval courant de mise.
    /// </summary>
    public BetInterval[] betIntervals = new [] {
        new BetInterval(new CasinoCreditsManager.ChipConfiguration(1f, string.Empty, null), new CasinoCreditsManager.ChipConfiguration(5f, string.Empty, null), new CasinoCreditsManager.ChipConfiguration(25f, string.Empty, null), new CasinoCreditsManager.ChipConfiguration(100f, string.Empty, null), new CasinoCreditsManager.ChipConfiguration(250f, string.Empty, null), -100, 0)
    };

    /// <summary>
    /// Returns null with a warning when the array is empty or the stored index is past its end.
    /// </summary>
    public BetInterval GetCurrentBetInterval() {
        if (betIntervals.Length > 0 && currentBetIntervalIndex < betIntervals.Length) {
            return betIntervals[currentBetIntervalIndex];
        } else {
            Debug.LogWarning("Aucun interval de mise n'a été fixé");
            return null;
        }
    }




    /// <summary>
    /// Liste des chips de la séquence complète.
    /// </summary>
    public System.Collections.Generic.List<CasinoCreditsManager.ChipConfiguration> GetAllChipConfigurations() {
        // Rebuilds the flat chip sequence from the sliding windows: the first three chips of
        // interval 0, then chip4 of each interval. For intervals made by the builder this returns
        // the original list, e.g. 3 intervals yield 3 + 3 = 6 chips.
        System.Collections.Generic.List<CasinoCreditsManager.ChipConfiguration> chipConfigurations = new System.Collections.Generic.List<CasinoCreditsManager.ChipConfiguration>();
        if (betIntervals.Length > 0) {
            chipConfigurations.Add(betIntervals[0].chip1);
            chipConfigurations.Add(betIntervals[0].chip2);
            chipConfigurations.Add(betIntervals[0].chip3);
        }

        for (int i = 0; i < betIntervals.Length; i++) {
            chipConfigurations.Add(betIntervals[i].chip4);
        }
        return chipConfigurations;
    }

    /// <summary>
    /// Liste des chips de l'interval courant uniquement.
    /// </summary>
    public System.Collections.Generic.List<CasinoCreditsManager.ChipConfiguration> GetCurrentChipConfigurations() {
        // chip5 is left out; it only sets the maximum bet.
        BetInterval interval = GetCurrentBetInterval();
        return new [] { interval.chip1, interval.chip2, interval.chip3, interval.chip4 }.ToList();
    }

    public int GetMinBetForCurrentInterval() {
        return GetMinBetForInterval(GetCurrentBetInterval());
    }

    public int GetMaxBetForCurrentInterval() {
        return GetMaxBetForInterval(GetCurrentBetInterval());
    }

    public int GetMinBetForInterval(BetInterval interval) {
        // Smallest chip value rounded up, e.g. 2.5 gives 3.
        return Mathf.CeilToInt(interval.chip1.value);
    }

    public int GetBetMultipleOfSmallestChipForInterval(BetInterval interval, int betToChange) {
        // Rounds a bet up to a multiple of the smallest chip: chip 5 and bet 12 give 2.4, ceiling
        // 3, result 15; a bet already on a multiple is unchanged.
        float div = betToChange / interval.chip1.value;
        return Mathf.CeilToInt(Mathf.CeilToInt(div) * interval.chip1.value);
    }

    /// <summary>
    /// With the default interval's chip5 of 250 the maximum bet is 1250.
    /// </summary>
    public int maxBetRelativeToBiggestChip = 5;

    public int GetMaxBetForInterval(BetInterval interval) {
        return Mathf.FloorToInt(interval.chip5.value * maxBetRelativeToBiggestChip);
    }

    /// <summary>
    /// Changed only by CheckCurrentBetInterval, one step per pass.
    /// </summary>
    int currentBetIntervalIndex = 0;

    /// <summary>
    /// Vérifie si un switch d'interval de mise doit être appliqué.
    /// </summary>
    public void CheckCurrentBetInterval() {
        // Credits are floored first. Going up needs the balance strictly above the next interval's
        // up threshold; going down needs it strictly below the current interval's down threshold.
        // With 199 and 200 on interval 1, the index rises from 0 at 201 credits and falls back at
        // 198, while 199 and 200 keep whichever interval is current.
        int intervalSaved = currentBetIntervalIndex;
        int currentTotalChipValue = Mathf.FloorToInt(CasinoCreditsManager.manager.credits);
        if (betIntervals.Length > 0) {
            // Interval 0's own thresholds are never read: the up test looks at the next interval
            // and the down test needs an index above 0.
            if (currentBetIntervalIndex + 1 < betIntervals.Length && betIntervals[currentBetIntervalIndex + 1].totalOfChipsToGoUpToIt < currentTotalChipValue) {
                currentBetIntervalIndex++;
            }
            else if (currentBetIntervalIndex - 1 >= 0 && betIntervals[currentBetIntervalIndex].totalOfChipsToGoDownFromIt > currentTotalChipValue) {
                currentBetIntervalIndex--;
            }

            // Calls itself after each step, so one call can cross several intervals, e.g. from 0
            // to 2 with 1200 credits and floors 200 and 1000; it stops when neither test moves the
            // index.
            if (intervalSaved != currentBetIntervalIndex) {
                CheckCurrentBetInterval();
            }
        } else {
            Debug.LogWarning("Aucun interval de mise n'a été fixé");
        }
    }

    /// <summary>
    /// Redéfini les mises courantes d'après les intervals de valeur des plateaux de mises.
    /// </summary>
    public void AdaptCurrentBetToCurrentBetInterval() {
        // Float remainder against the smallest chip: a bet that is not a whole number of chips,
        // e.g. 3 with a chip of 5, is cancelled and its saved last bet set to 0 so the next hand
        // does not restore it. A bet of 0 is kept.
        if (bet_Trips % GetCurrentBetInterval().chip1.value != 0) {
            lastBet_Trips = 0f;
            CancelTrips();
        }
        if (bet_AnteAndBlind % GetCurrentBetInterval().chip1.value != 0) {
            lastBet_AnteAndBlind = 0f;
            CancelInitialBet();
        }
    }

    #region Last bet
    /// <summary>
    /// Dernière mise relatif aux Trips.
    /// </summary>
    public float lastBet_Trips {
        // Kept in PlayerPrefs across restarts; 0 when never saved. Written by InitialBetDone,
        // cleared by AdaptCurrentBetToCurrentBetInterval.
        get {
            return PlayerPrefs.GetFloat(PLAYER_PREFS_KEY_LASTBET_TRIPS, 0);
        }

        protected set {
            PlayerPrefs.SetFloat(PLAYER_PREFS_KEY_LASTBET_TRIPS, value);
        }
    }

    public const string PLAYER_PREFS_KEY_LASTBET_TRIPS = "LASTBET_TRIPS";

    /// <summary>
    /// Dernière mise relatif à l'ANTE et au BLIND.
    /// </summary>
    public float lastBet_AnteAndBlind {
        // Ante and blind are always equal, so one saved amount covers both.
        get {
            return PlayerPrefs.GetFloat(PLAYER_PREFS_KEY_LASTBET_ANTE_AND_BLIND, 0);
        }

        protected set {
            PlayerPrefs.SetFloat(PLAYER_PREFS_KEY_LASTBET_ANTE_AND_BLIND, value);
        }
    }

    public const string PLAYER_PREFS_KEY_LASTBET_ANTE_AND_BLIND = "LASTBET_ANTE_AND_BLIND";
    #endregion

    #region Current bet
    /// <summary>
    /// Mise courante effectué relatif aux Trips.
    /// </summary>
    public float bet_Trips {
        get {
            return _bet_Trips;
        }

        protected set {
            // Listeners hear only real changes; setting 0 on a bet that is already 0 raises
            // nothing.
            if (_bet_Trips != value) {
                _bet_Trips = value;
                if (tripsBetHasChanged != null) {
                    tripsBetHasChanged(_bet_Trips);
                }
            }
        }
    }

    /// <summary>
    /// Mise courante relatif à l'ANTE et au BLIND.
    /// </summary>
    public float bet_AnteAndBlind {
        get {
            return _bet_AnteAndBlind;
        }

        protected set {
            // One amount stands for both the ante and the blind, so the total staked is twice this
            // value.
            if (_bet_AnteAndBlind != value) {
                _bet_AnteAndBlind = value;
                if (anteBetHasChanged != null) {
                    anteBetHasChanged(bet_AnteAndBlind);
                }
            }
        }
    }

    /// <summary>
    /// Mise courante relatif au PLAY.
    /// </summary>
    public float bet_Play {
        get {
            return _bet_Play;
        }

        protected set {
            if (_bet_Play != value) {
                _bet_Play = value;
                if (playBetHasChanged != null) {
                    playBetHasChanged(_bet_Play);
                }
            }
        }
    }

    private float _bet_Trips = 0f;
    private float _bet_AnteAndBlind = 0f;
    private float _bet_Play = 0f;
    #endregion

    /// <summary>
    /// Places the one play bet of the hand as multiplier times the ante, e.g. 4 with an ante of 10
    /// takes 40 credits. It is refused when a play bet exists, multiplier is not positive, or
    /// credits are short.
    /// </summary>
    public void PlayBet(int multiplier) {
        if (!betHasBeenDone && multiplier > 0 && multiplier * this.bet_AnteAndBlind <= CasinoCreditsManager.manager.credits) {
            CasinoCreditsManager.manager.credits -= multiplier * this.bet_AnteAndBlind;
            bet_Play += multiplier * this.bet_AnteAndBlind;

			// In each waiting state the matching *Done method moves the hand on right after the
			// bet.
			switch(this.gameState)
			{
				case GameState.WAITING_FOR_FIRST_BET:
					FirstBetDone ();
					break;
					
				case GameState.WAITING_FOR_SECOND_BET:
					SecondBetDone();
					break;
					
				case GameState.WAITING_FOR_FINAL_BET:
					FinalBetDone();
					break;
					
				default:
					break;
			}
        }
    }

    /// <summary>
    /// Any non-zero play bet counts; this is what makes PlayBet refuse a second bet and the reveal
    /// methods skip the later betting states.
    /// </summary>
    protected bool betHasBeenDone {
        get {
            return bet_Play != 0;
        }
    }

    #region Prepare game

    /// <summary>
    /// Entry action of WAITING_FOR_INITIAL_BET. Bets are cleared, then the saved bets are
    /// re-applied through the normal checks, ante before trips because the trips check includes the
    /// ante. Then the deck is built, the daily refill applied, the interval picked from the new
    /// balance, and bets that do not fit its smallest chip cancelled.
    /// </summary>
    protected void PrepareGame(){

        bet_Trips = 0f;
        bet_AnteAndBlind = 0f;
        bet_Play = 0f;

        gain_Trips = 0f;
        gain_Ante = 0f;
        gain_Blind = 0f;
        gain_Play = 0f;

        // Card lists are reused when present and created on first use.
        if(dealerCards != null)
        {
            dealerCards.Clear();
        }else{
            dealerCards = new System.Collections.Generic.List<CardLogic>(2);
        }

        if(holeCards != null)
        {
            holeCards.Clear();    
        }else{

            holeCards = new System.Collections.Generic.List<CardLogic>(2);
        }

        if(communityCards != null)
        {
            communityCards.Clear();
        }else{

            communityCards = new System.Collections.Generic.List<CardLogic>(5);
        }

        // A saved bet the balance cannot cover is refused and that bet starts at 0; these checks
        // run before the refill below.
        this.IncreaseInitialBet(lastBet_AnteAndBlind);
        this.IncreaseTrips(lastBet_Trips);
        
        CreateCardset();
        DailyRefillIfAvailable();
        CheckCurrentBetInterval();
        AdaptCurrentBetToCurrentBetInterval();
    }

    public bool IsValueValidForBet(float val) {
        return IsValueValidForIncreaseInitialBet(val) || IsValueValidForIncreaseTrips(val);
    }

    public float GetMaxAnteBet() {
        // One fifth of credits rounded down, e.g. 123 gives 24.
        return Mathf.Floor(CasinoCreditsManager.manager.credits * 0.2f);
    }

    public bool IsValueValidForIncreaseInitialBet(float val) {
        // Five times the resulting ante plus trips must fit in credits. Example: 100 credits and
        // trips 5: ante 19 gives 95 + 5 = 100, accepted; ante 20 gives 105, refused.
        return 5f * (bet_AnteAndBlind + val) + bet_Trips <= CasinoCreditsManager.manager.credits;
    }

    public void CancelInitialBet() {
        bet_AnteAndBlind = 0f;
    }

    public bool IncreaseInitialBet(float increment) {
        if (IsValueValidForIncreaseInitialBet(increment)) {
            bet_AnteAndBlind += increment;
            return true;
        } else {
            return false;
        }
    }

    public float GetMaxTripsBet() {
        // 5 percent of credits rounded down, e.g. 100 gives 5 and 39 gives 1.
        return Mathf.Floor(CasinoCreditsManager.manager.credits * 0.05f);
    }

    public bool IsValueValidForIncreaseTrips(float val) {
        // Both limits apply: the five-times ante reserve plus the new trips total within credits,
        // and trips within GetMaxTripsBet. With 100 credits and ante 10 the first test allows 50
        // but the second caps trips at 5.
        return  (5f * (bet_AnteAndBlind) + (bet_Trips + val) <= CasinoCreditsManager.manager.credits)
            && (bet_Trips + val <= GetMaxTripsBet());
    }

    public void CancelTrips() {
        bet_Trips = 0f;
    }

    /// <summary>
    /// On a failed check the bet is unchanged and false is returned.
    /// </summary>
    public bool IncreaseTrips(float increment) {
        if (IsValueValidForIncreaseTrips(increment)) {
            bet_Trips += increment;
            return true;
        } else {
            return false;
        }
    }
    #endregion


    /// <summary>
    /// Needs a positive ante. The bets are saved as the last bets, and the state change deals the
    /// cards before ante, blind and trips are taken, e.g. ante 10 and trips 5 cost 25, so state
    /// handlers still see the old balance.
    /// </summary>
    public void InitialBetDone() {
        if (gameState == GameState.WAITING_FOR_INITIAL_BET && bet_AnteAndBlind > 0) {
            this.lastBet_AnteAndBlind = bet_AnteAndBlind;
            this.lastBet_Trips = bet_Trips;

            this.gameState = GameState.INITIAL_DEALING;
            CasinoCreditsManager.manager.credits -= (bet_AnteAndBlind * 2 + bet_Trips);
        }
    }

    /// <summary>
    /// All nine cards are dealt at once though they are revealed in stages: one burn card, five
    /// community, two player, two dealer, each from the end of the deck.
    /// </summary>
    protected void InitialDeal()
    {
        // Burn Card
        DealCard();

        for (int i = 0; i < 5; i++)
        {
            this.communityCards.Add(DealCard());
        }
        for (int i = 0; i < 2; i++)
        {
            this.holeCards.Add(DealCard());
        }

        for (int i = 0; i < 2; i++)
        {
            this.dealerCards.Add(DealCard());
        }

        // Debug override by index: each value list must be no longer than its card list (2 dealer,
        // 5 community, 2 hole) and its colour list at least as long, or indexing throws.
        if (useDebugCardSet)
        {
            for (int i = 0; i < debugDealerCards_Value.Count; i++) this.dealerCards[i] = new CardLogic(debugDealerCards_Color[i], debugDealerCards_Value[i]);
            for (int i = 0; i < debugCommunityCards_Value.Count; i++) this.communityCards[i] = new CardLogic(debugCommunityCards_Color[i], debugCommunityCards_Value[i]);
            for (int i = 0; i < debugHoleCards_Value.Count; i++) this.holeCards[i] = new CardLogic(debugHoleCards_Color[i], debugHoleCards_Value[i]);
        }
    }

    public void InitialDealDone(bool forced = false) {
        // Ignored in any other state.
        if (gameState == GameState.INITIAL_DEALING) {
            gameState = GameState.WAITING_FOR_FIRST_BET;
        }
    }

    public void FirstBetDone() {
        // With no play bet this still moves on; bet_Play stays 0, so the flop leads to
        // WAITING_FOR_SECOND_BET.
        if (gameState == GameState.WAITING_FOR_FIRST_BET) {
            gameState = GameState.REVEAL_FLOP;
        }
    }

    public void RevealFlopDone(bool forced = false) {
        if (gameState == GameState.REVEAL_FLOP) {
            // With a play bet already placed, the second betting state is skipped; only this
            // branch passes forced on to skip the GUI animation.
            if (betHasBeenDone) {
                gameState = GameState.REVEAL_TURN_AND_RIVER;
                if (forced) {
                    UltimateHoldemPoker_GuiManager.manager.SkipAnimation();
                }
            } else {
                gameState = GameState.WAITING_FOR_SECOND_BET;
            }
        }
    }

    public void SecondBetDone() {
        if (gameState == GameState.WAITING_FOR_SECOND_BET) {
            gameState = GameState.REVEAL_TURN_AND_RIVER;
        }
    }

    public void RevealTurnAndRiverDone(bool forced = false) {
        if (gameState == GameState.REVEAL_TURN_AND_RIVER) {
            // Without a play bet the player gets a last chance in WAITING_FOR_FINAL_BET; with one,
            // the hand goes straight to FINAL_REVEAL.
            if (betHasBeenDone) {
                gameState = GameState.FINAL_REVEAL;
            } else {
                gameState = GameState.WAITING_FOR_FINAL_BET;
            }
        }
    }

    public void FinalBetDone() {
        // Called with no play bet this is a fold: bet_Play stays 0 and every bet but trips is lost
        // at settlement.
        if (gameState == GameState.WAITING_FOR_FINAL_BET) {
            gameState = GameState.FINAL_REVEAL;
        }
    }

    public void RevealFinalDone(bool forced = false) {
        if (gameState == GameState.FINAL_REVEAL) {
            // Each hand is the community cards plus two private cards joined by LINQ Union, which
            // drops items equal under the default comparer. handComparaison is -1 when there is no
            // play bet, so a fold always takes the losing branch; otherwise a positive Compare
            // result is a player win and 0 a tie.
            playerHandResult = new PokerHandLogic(this.communityCards.Union(this.holeCards).ToList());
            dealerHandResult = new PokerHandLogic(this.communityCards.Union(this.dealerCards).ToList());
            handComparaison = bet_Play > 0 ? PokerHandLogic.Compare(playerHandResult, dealerHandResult) : -1;

			// The dealer qualifies with a pair or better. Otherwise the ante is returned rather
			// than paid, unless the player folded.
			if(dealerHandResult.handValue >= PokerHandLogic.HandValueType.ONE_PAIR)
			{
				//DEALER HAND QUALIFIES
				Debug.Log("La main du croupier se qualifie.");

                // All stakes were already taken, so a win adds stake plus profit. Example: ante
                // and blind 10, play 40, player straight: ante 10 + 10, play 40 + 40, blind 10 + 1
                // × 10, 120 credits in all. A winning hand not listed in blindPayments returns the
                // blind with no profit.
                if (handComparaison > 0)
                {
                    Debug.Log("Le joueur l'emporte sur le croupier.");
                    gain_Ante = bet_AnteAndBlind;
                    CasinoCreditsManager.manager.credits += bet_AnteAndBlind + gain_Ante;

                    gain_Play = bet_Play;
                    CasinoCreditsManager.manager.credits += bet_Play + gain_Play;

                    gain_Blind = (blindPayments.ContainsKey(playerHandResult.handValue) ? blindPayments[playerHandResult.handValue] : 0) * bet_AnteAndBlind;
                    CasinoCreditsManager.manager.credits += bet_AnteAndBlind + gain_Blind;
                }
                else if (handComparaison == 0)
                {
                    Debug.Log("Le joueur est à égalité avec le croupier.");
                    // A tie returns the three stakes with no profit.
                    CasinoCreditsManager.manager.credits += bet_AnteAndBlind + bet_Play + bet_AnteAndBlind;
                }
                else
                {
                    Debug.Log("Le joueur a perdu face au croupier.");
                    // Nothing comes back; the gains record stakes already taken.
                    gain_Ante = -bet_AnteAndBlind;
                    gain_Blind = -bet_AnteAndBlind;
                    gain_Play = -bet_Play;
                }
			}else{
				//DEALER HAND DOESN'T QUALIFY
				Debug.Log("La main du croupier ne se qualifie pas.");
				
				//ANTE WILL RESOLVE LIKE A PUSH (BET GOES BACK IN CREDITS), UNLESS THE PLAYER FOLDED
				if(bet_Play > 0)
				{
					Debug.Log("La mise initiale du joueur (ANTE) est nulle et lui est rendue.");
					// Stake only, no profit; gain_Ante stays 0.
					CasinoCreditsManager.manager.credits += bet_AnteAndBlind;
				}
				else gain_Ante = -bet_AnteAndBlind;

				// Example: ante 10, play 20, player flush beats a dealer with no pair: 10 back for
				// the ante, 20 + 20 for play and 10 + 15 for the blind, 75 in all.
				if(handComparaison > 0)
				{
					Debug.Log("Le joueur l'emporte sur le croupier.");

					gain_Play = bet_Play;
					CasinoCreditsManager.manager.credits += bet_Play + gain_Play;

					gain_Blind = (blindPayments.ContainsKey(playerHandResult.handValue) ? blindPayments[playerHandResult.handValue] : 0) * bet_AnteAndBlind;
					CasinoCreditsManager.manager.credits += bet_AnteAndBlind + gain_Blind;
				}else if (handComparaison == 0)
                {
                    Debug.Log("Le joueur est à égalité avec le croupier.");
                    // A tie needs a play bet, since handComparaison is -1 without one, so the ante
                    // was already returned above.
                    CasinoCreditsManager.manager.credits += bet_Play + bet_AnteAndBlind;
                    
                }else{
					Debug.Log("Le joueur a perdu face au croupier.");
					// A fold also lands here; gain_Play is then 0 because bet_Play is 0.
					gain_Blind = -bet_AnteAndBlind;
					gain_Play = -bet_Play;
				}
			}

			// Trips depends only on the player's hand, even after a fold: table multiplier times
			// stake, or -1 times stake for an unlisted hand. Example: trips 5 with a full house
			// gives 35 profit and 40 credits back; a pair gives -5 and nothing back. With no trips
			// bet the result is 0.
			gain_Trips = (tripsPayments.ContainsKey(playerHandResult.handValue) ? tripsPayments[playerHandResult.handValue] : -1) * bet_Trips;
			if(gain_Trips > 0)
			{
				CasinoCreditsManager.manager.credits += bet_Trips + gain_Trips;
			}
            

			// GAINS is left at once: GainsDone(false) moves to END_GAME in the same call, so
			// listeners get two state changes back to back.
			this.gameState = GameState.GAINS;
            GainsDone(false);
        }
    }

    public void GainsDone(bool forced = false) {
        // forced also asks the GUI manager to skip its animation once END_GAME is set.
        if (gameState == GameState.GAINS) {
            gameState = GameState.END_GAME;
            if (forced) {
                UltimateHoldemPoker_GuiManager.manager.SkipAnimation();
            }
        }
    }

    public void RestartGame() {
        // The state change runs PrepareGame, which restores the last bets for the new hand.
        if (gameState == GameState.END_GAME) {
            gameState = GameState.WAITING_FOR_INITIAL_BET;
        }
    }

    /// <summary>
    /// Raised by the bet setters with the new amount, only when it differs.
    /// </summary>
    public event System.Action<float> tripsBetHasChanged;
    public event System.Action<float> anteBetHasChanged;
    public event System.Action<float> playBetHasChanged;

    /// <summary>
    /// Set in RevealFinalDone; the previous hand's values remain until the next final reveal.
    /// </summary>
    public PokerHandLogic playerHandResult {
        get;
        protected set;
    }

    public PokerHandLogic dealerHandResult {
        get;
        protected set;
    }

    /// <summary>
    /// Positive: player won; 0: tie; negative: player lost, or -1 when there is no play bet.
    /// </summary>
    public int handComparaison {
        get;
        protected set;
    }

    /// <summary>
    /// Blind profit multipliers for a winning player hand, e.g. 1.5 on a blind of 10 pays 15 for a
    /// flush; unlisted hands return the stake with no profit.
    /// </summary>
    protected System.Collections.Generic.Dictionary<PokerHandLogic.HandValueType, float> blindPayments = new System.Collections.Generic.Dictionary<PokerHandLogic.HandValueType, float>()
    {
        { PokerHandLogic.HandValueType.STRAIGHT, 1 },
        { PokerHandLogic.HandValueType.FLUSH, 1.5f },
        { PokerHandLogic.HandValueType.FULL_HOUSE, 3 },
        { PokerHandLogic.HandValueType.FOUR_OF_A_KIND, 10 },
        { PokerHandLogic.HandValueType.STRAIGHT_FLUSH, 50 },
        { PokerHandLogic.HandValueType.ROYAL_FLUSH, 500 },
    };

    /// <summary>
    /// Trips profit multipliers; any hand not listed loses the trips stake through the -1 default
    /// in RevealFinalDone.
    /// </summary>
    protected System.Collections.Generic.Dictionary<PokerHandLogic.HandValueType, float> tripsPayments = new System.Collections.Generic.Dictionary<PokerHandLogic.HandValueType, float>()
    {
        { PokerHandLogic.HandValueType.THREE_OF_A_KIND, 3 },
        { PokerHandLogic.HandValueType.STRAIGHT, 5 },
        { PokerHandLogic.HandValueType.FLUSH, 6 },
        { PokerHandLogic.HandValueType.FULL_HOUSE, 7 },
        { PokerHandLogic.HandValueType.FOUR_OF_A_KIND, 20 },
        { PokerHandLogic.HandValueType.STRAIGHT_FLUSH, 40 },
        { PokerHandLogic.HandValueType.ROYAL_FLUSH, 50 },
    };

    #endregion

    #region Debug

    #region Debug dealer AND community AND hole cards
    /// <summary>
    /// Card override for InitialDeal; value and colour lists are paired by index.
    /// </summary>
    [Header("Debug")]
    public bool useDebugCardSet = false;
    public System.Collections.Generic.List<CardLogic.CardValue> debugDealerCards_Value;
    public System.Collections.Generic.List<CardLogic.CardValue> debugCommunityCards_Value;
    public System.Collections.Generic.List<CardLogic.CardValue> debugHoleCards_Value;
    public System.Collections.Generic.List<CardLogic.CardColor> debugDealerCards_Color;
    public System.Collections.Generic.List<CardLogic.CardColor> debugCommunityCards_Color;
    public System.Collections.Generic.List<CardLogic.CardColor> debugHoleCards_Color;
    #endregion
    #endregion

    #region Cards

    [HideInInspector]
    public System.Collections.Generic.List<CardLogic> dealerCards;
    [HideInInspector]
    public System.Collections.Generic.List<CardLogic> holeCards;
    [HideInInspector]
    public System.Collections.Generic.List<CardLogic> communityCards;

    /// <summary>
    /// Deck for the current hand; cards are dealt from its end and it is rebuilt in each
    /// PrepareGame.
    /// </summary>
    protected System.Collections.Generic.List<CardLogic> cards;

    /// <summary>
    /// Adds one card per CardValue except JOKER for each colour index 0 to 3 cast to CardColor, so
    /// the deck holds four times the number of non-joker values. The list is cleared and reused
    /// between hands.
    /// </summary>
    protected void CreateCardset(bool shuffleIt = true){

        if(cards == null){
            cards = new System.Collections.Generic.List<CardLogic>(52);
        }else{
            cards.Clear();
        }

        for (int i = 0; i < 4; i++)
        {
            foreach (CardLogic.CardValue itemValue in System.Enum.GetValues(typeof(CardLogic.CardValue)))
            {
                if (itemValue != CardLogic.CardValue.JOKER)
                {
                    cards.Add(new CardLogic((CardLogic.CardColor)i, itemValue));
                }
            }
        }

        // With shuffleIt false the build order stays, so dealing from the end takes the last
        // colour's last value first.
        if (shuffleIt)
        {
            DALTELIXTools.Shuffle<CardLogic>(cards);
        }

        Debug.Log("cards ("+cards.Count+"): " + DALTELIXTools.ListToString<CardLogic>(cards, false, -1));
        
    }

    protected CardLogic DealCard ()
    {
        // Takes the last card and removes it; the deck must not be empty.
        int lastIndex = cards.Count - 1;
        CardLogic card = cards [lastIndex];
        cards.RemoveAt (lastIndex);
        return card;
    }
    #endregion

    #region Structure

    /// <summary>
    /// One betting tier: chip1 sets the minimum bet and the bet step, chip5 sets the maximum, and
    /// the two thresholds decide when CheckCurrentBetInterval leaves or enters it. Serializable so
    /// Unity can store the betIntervals array.
    /// </summary>
    [System.Serializable()]
    public class BetInterval
    {
        public CasinoCreditsManager.ChipConfiguration chip1;
        public CasinoCreditsManager.ChipConfiguration chip2;
        public CasinoCreditsManager.ChipConfiguration chip3;
        public CasinoCreditsManager.ChipConfiguration chip4;
        public CasinoCreditsManager.ChipConfiguration chip5;

        /// <summary>
        /// The floored balance must fall strictly below this to step down from this interval.
        /// </summary>
        public int totalOfChipsToGoDownFromIt;
        /// <summary>
        /// The floored balance must rise strictly above this to step up into this interval from the
        /// one below.
        /// </summary>
        public int totalOfChipsToGoUpToIt;

        public BetInterval(CasinoCreditsManager.ChipConfiguration _chip1, CasinoCreditsManager.ChipConfiguration _chip2, CasinoCreditsManager.ChipConfiguration _chip3, CasinoCreditsManager.ChipConfiguration _chip4, CasinoCreditsManager.ChipConfiguration _chip5, int _totalOfChipsToGoDownFromIt, int _totalOfChipsToGoUpToIt)
        {
            chip1 = _chip1;
            chip2 = _chip2;
            chip3 = _chip3;
            chip4 = _chip4;
            chip5 = _chip5;

            totalOfChipsToGoDownFromIt = _totalOfChipsToGoDownFromIt;
            totalOfChipsToGoUpToIt = _totalOfChipsToGoUpToIt;
        }
    }
    #endregion
}
