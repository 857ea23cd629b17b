/*
 * Checks how hands are settled, how bet limits work, how the refill persists, and how chip piles
 * are built, using rigged cards and direct calls on the table manager. The settlement cases share
 * one Theory. Each case rigs the board, hole and dealer cards, stakes a 5 ante with its matching
 * blind and optionally 5 on the trips, deals, runs a '|'-separated action script, then checks the
 * final state, the sign of the hand comparison, the credits and the gains cells shown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameRulesTests : GameTest
{
	const string Board = "DEUX_TREFLE SEPT_CARREAU NEUF_PIQUE VALET_COEUR ROI_TREFLE";
	const string PairedBoard = "DEUX_TREFLE DEUX_CARREAU NEUF_PIQUE VALET_COEUR ROI_TREFLE";
	/// <summary>
	/// X4 bets four antes, which is 20 on a 5 ante.
	/// </summary>
	const string X4 = "click betX4Button|wait 6";
	const string PassX2 = "click passButton|wait 2.5|click betX2Button|wait 4";
	const string PassPassAbandon = "click passButton|wait 2.5|click passButton|wait 2|click abandonButton|wait 2";
	/// <summary>
	/// Continue begins with '|', so appending it to another script adds one more command.
	/// </summary>
	const string Continue = "|click continueButton";

	[Theory]
	// Dealer does not qualify: ante pushed (its stake shown), play paid, blind back (a pair pays nothing on the blind).
	[InlineData(Board, "AS_COEUR AS_PIQUE", "TROIS_PIQUE QUATRE_COEUR", false, X4 + Continue, 120, 1, "gainsResultDisplay_WinText: You win|gainsResultDisplay_Amount: 20|gainResult_Ante_Bet: 5|gainResult_Ante_Gain: 5|gainResult_Play_Gain: 20")]
	// Fold against a dealer who does not qualify: the ante is lost with the blind.
	[InlineData(Board, "TROIS_CARREAU QUATRE_TREFLE", "HUIT_PIQUE SIX_COEUR", false, PassPassAbandon, 90, -1, "gainsDisplay_LoseText: You lose|gainsDisplay_Amount: 10")]
	// Flush against a qualifying dealer: the blind pays 3 to 2, and its half credit shows.
	[InlineData("DEUX_TREFLE SEPT_TREFLE NEUF_PIQUE VALET_COEUR ROI_TREFLE", "AS_TREFLE QUATRE_TREFLE", "ROI_COEUR DEUX_PIQUE", false, X4 + Continue, 132.5f, 1, "gainsResultDisplay_Amount: 32.5|gainResult_Blind_Gain: 7.5|gainResult_Ante_Gain: 5|gainResult_Play_Gain: 20")]
	// Win with a straight: ante and play paid, blind paid 1 to 1.
	[InlineData(Board, "DIX_PIQUE DAME_CARREAU", "ROI_COEUR DEUX_PIQUE", false, X4, 130, 1)]
	// Tie against a qualifying dealer: every stake back.
	[InlineData(PairedBoard, "TROIS_CARREAU QUATRE_TREFLE", "TROIS_PIQUE QUATRE_COEUR", false, PassX2, 100, 0)]
	// Loss after passing twice and abandoning; the trips are lost too.
	[InlineData(Board, "TROIS_CARREAU QUATRE_TREFLE", "AS_COEUR AS_PIQUE", true, PassPassAbandon, 85, -1)]
	// Three of a kind: trips paid 3 to 1.
	[InlineData(Board, "SEPT_COEUR SEPT_PIQUE", "TROIS_PIQUE QUATRE_COEUR", true, X4, 135, 1)]
	public void A_hand_is_settled_by_the_paytables(string board, string hole, string dealer, bool trips, string actions, float credits, int comparison, string shown = null)
	{
		StartGame();
		ToBetting();
		RigCards(hole.Split(' '), board.Split(' '), dealer.Split(' '));
		Do("drop dragableChip2 anteBet_NGuiEvents");
		if (trips) Do("drop dragableChip2 tripsBet_NGuiEvents");
		Do("click panel_ButtonDeal", "wait 5");
		// Worked case, the first row: 5 ante, 5 blind and 20 play leave 70. The 30 staked comes
		// back, the play pays 20 and the ante and blind push, which gives 120. In the flush row
		// the blind pays 3 to 2, 7.5 on 5, so 70 + 30 + 5 + 20 + 7.5 = 132.5.
		string[] screen = Do(actions.Split('|')).Split('\n');
		Assert.Equal(UltimateHoldemPoker_GameManager.GameState.END_GAME, Table.gameState);
		Assert.Equal(comparison, System.Math.Sign(Table.handComparaison));
		Assert.Equal(credits, CasinoCreditsManager.manager.credits);
		// Invariant culture formats 132.5 with a dot, matching the label.
		Assert.Contains(screen, line => line.EndsWith("credits_Label: " + credits.ToString(System.Globalization.CultureInfo.InvariantCulture)));
		// Each cell must end some line right after a '/', so it matches the last path segment. A
		// null shown string gives no checks.
		foreach (string cell in (shown ?? string.Empty).Split('|', System.StringSplitOptions.RemoveEmptyEntries)) Assert.Contains(screen, line => line.EndsWith("/" + cell));
	}

	[Fact]
	public void Bets_keep_the_five_ante_reserve_and_the_trips_cap_and_play_once()
	{
		StartGame();
		ToBetting();
		// With 100 credits an ante of 19 is accepted and 21 is not, since 5 × 19 = 95 fits and 5 ×
		// 21 = 105 does not.
		Assert.False(Table.IncreaseInitialBet(21));
		Assert.True(Table.IncreaseInitialBet(19));
		// On the trips, 6 is refused and 5 accepted. After that even 1 more is refused, so the cap
		// is 5 in total.
		Assert.False(Table.IncreaseTrips(6));
		Assert.True(Table.IncreaseTrips(5));
		Assert.False(Table.IncreaseTrips(1));
		// Cancelling both bets returns the balance to 100 before the 5 ante.
		Table.CancelInitialBet();
		Table.CancelTrips();
		Assert.True(Table.IncreaseInitialBet(5));
		Table.InitialBetDone();
		Do("wait 5");
		// The 5 ante and blind leave 90, and the first four-times play bet of 20 leaves 70. The
		// second PlayBet changes nothing.
		Table.PlayBet(4);
		Table.PlayBet(4);
		Assert.Equal(20f, Table.bet_Play);
		Assert.Equal(70f, CasinoCreditsManager.manager.credits);
	}

	[Fact]
	public void The_first_refill_gives_100_once_a_day_and_the_stacks_persist()
	{
		StartGame();
		// Before any table visit the stack is 0.
		Assert.Contains("titleScreen_YourStacklabeL: Your stack: 0", Game.Render());
		string table = Do("click TitleScreen_StartGame");
		Assert.Contains("dailyRefillLabel: Daily refill: 100 credits are yours!", table);
		Assert.Contains("credits_Label: 100", table);
		// Returning to the table on the same day grants no second refill, and 2 credits trigger
		// the no-credits warning.
		CasinoCreditsManager.manager.credits = 2;
		Do("key escape", "click OptionsScreen_BackToMainMenu", "click TitleScreen_StartGame");
		Assert.Equal(2f, CasinoCreditsManager.manager.credits);
		Assert.Contains("screen_WaitingForInitialBet_Warning_Label: You have no more credits", Game.Render());

		// Restarting on the same prefs file reloads the stack of 2 and the best stack of 100.
		Host.Reset();
		StartGame();
		Assert.Contains("titleScreen_YourStacklabeL: Your stack: 2", Game.Render());
		Assert.Contains("titleScreen_YourBestStackLabel: Your best stack: 100", Game.Render());
	}

	static List<CasinoCreditsManager.ChipConfiguration> Chips(params float[] values)
	{
		// Builds chips that carry only a value, with an empty name and no further data.
		return values.Select(v => new CasinoCreditsManager.ChipConfiguration(v, string.Empty, null)).ToList();
	}

	[Fact]
	public void Pile_compositions_break_chips_up_to_the_target_within_the_maximum()
	{
		GameObject go = new GameObject("pile");
		PileOfChips pile = go.AddComponent<PileOfChips>();
		// A target of 10 breaks into one 5 and five 1s, and the child objects are named by their
		// values in that order.
		pile.CreatePileOfChips(10, Chips(1, 5, 25, 100), 5, 10);
		Assert.Equal(new[] { "5", "1", "1", "1", "1", "1" }, go.transform.Cast<Transform>().Select(t => t.name));

		// 100 from the chip values 1, 5, 25 and 100 with a maximum of 21 uses between 14 and 21
		// chips that sum to exactly 100.
		List<CasinoCreditsManager.ChipConfiguration> inApp = PileOfChips.CreatePileComposition(100, Chips(1, 5, 25, 100), 21);
		Assert.InRange(inApp.Count, 14, 21);
		Assert.Equal(100f, inApp.Sum(c => c.value));

		// With a maximum of 3 the pile has exactly 3 chips, even though three chips worth at most
		// 25 each cannot reach 99.
		Assert.Equal(3, PileOfChips.CreatePileComposition(99, Chips(1, 5, 25), 3).Count);
	}
}
