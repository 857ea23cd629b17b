/*
 * Drives the whole game through text commands and checks the rendered screen text, covering the
 * main menu, the initial bet drops, a full rigged hand and the screens opened from the table.
 * Every test begins with StartGame, and those that bet go through ToBetting, so they start at the
 * betting screen with the 100 credits of the daily refill. Assertions read the Render output, the
 * recorded reports, or the static managers' fields directly.
 */
using UnityEngine;
using Xunit;

public class GameJobTests : GameTest
{
	[Fact]
	public void Main_menu_pages_steps_back_opens_stores_leaves_and_plays()
	{
		StartGame();
		string title = Game.Render();
		Assert.Contains("MainMenu/adBanner: ad banner", title);
		Assert.Contains("titleScreen_SlotMachineInfosLabel: Slot machine: 3 of 4 pays 10 and 4 of 4 pays 100.", title);
		// Opening help and paging forward shows page 2. Two steps back from there show page 3:
		// page 2 goes back to page 1, and going back from page 1 wraps round to page 3.
		Assert.Contains("page2/pageLabel: 2", Do("click OpenHelpScreen", "click GoToNextPage"));
		Assert.Contains("page3/pageLabel: 3", Do("click GoToPreviousPage", "click GoToPreviousPage"));
		// The banner stays hidden while the help screen is open.
		Assert.DoesNotContain("adBanner", Game.Render());
		// Escape closes help and returns to the title screen, whose help button is rendered again.
		Assert.Contains("[MainMenu/titleScreen/OpenHelpScreen]", Do("key escape"));
		// The stack is still 0 here because the refill is only granted when a table is first
		// opened.
		Assert.Contains("inAppScreen/stacklabel: Your stack: 0", Do("click OpenInAppScreen"));
		// Choosing a game from the more-games list reports the store address it opens.
		Do("click inAppScreen/ScreenDispose", "click MoreGames", "click OpenGame_JokerPoker");
		Assert.Contains("url: https://play.google.com/store/apps/details?id=com.dalrovex.slotpoker", reports);
		// Two escapes from here reach the confirmation for leaving the app.
		Assert.Contains("[MainMenu/leavingAppScreen/LeavingAppScreen_Confirm]", Do("key escape", "key escape"));
		// Cancelling returns to the title screen with its stack label.
		Assert.Contains("titleScreen_YourStacklabeL", Do("click LeavingAppScreen_Cancel"));
		// Confirming the leave asks the host to quit.
		Do("key escape", "click LeavingAppScreen_Confirm");
		Assert.True(Host.quitRequested);

		// A second StartGame on the same prefs file comes back to the menu, and starting a game
		// loads the table scene, whose render begins with its header.
		StartGame();
		Assert.StartsWith("== UltimateHoldemPoker", Do("click TitleScreen_StartGame"));
	}

	[Fact]
	public void Initial_bets_follow_the_drops_refuse_past_the_limits_and_come_back()
	{
		StartGame();
		ToBetting();
		// Dropping the 5 chip on the ante also stakes an equal blind, so 100 credits fall to 90.
		// The deal button appears once an ante is on.
		string screen = Do("drop dragableChip2 anteBet_NGuiEvents");
		Assert.Contains("anteBet_Label: 5", screen);
		Assert.Contains("blindBet_Label: 5", screen);
		Assert.Contains("credits_Label: 90", screen);
		Assert.Contains("panel_ButtonDeal]", screen);
		// Cancel takes back both ante and blind. The trips bet alone then shows no ante and no
		// deal button, so trips by themselves cannot start a hand.
		screen = Do("click panel_ButtonCancel", "drop dragableChip2 tripsBet_NGuiEvents");
		Assert.Contains("tripsBet_Label: 5", screen);
		Assert.DoesNotContain("anteBet_Label", screen);
		Assert.DoesNotContain("panel_ButtonDeal]", screen);
		// A second 5 on the trips is refused with room 0, so at this balance the trips are capped
		// at 5 in total.
		Assert.Contains("Warning_Label: Not enough credits for this bet: you can add at most 0 to the trips.", Do("drop dragableChip2 tripsBet_NGuiEvents"));
		// With 95 left after the trips, the ante may rise by at most 19 (5 × 19 = 95). Chip 3 is
		// larger than that, so its drop is refused.
		Assert.Contains("Warning_Label: Not enough credits for this bet: you can add at most 19 to the ante.", Do("click WaitingForInitialBet_Warning_Done", "drop dragableChip3 anteBet_NGuiEvents"));
		// A hand staking 5 ante, 5 blind and 5 trips is passed twice and abandoned, which loses
		// all 15 and leaves 85.
		Do("click WaitingForInitialBet_Warning_Done", "drop dragableChip2 anteBet_NGuiEvents", "click panel_ButtonDeal", "wait 5", "click passButton", "wait 2.5", "click passButton", "wait 2", "click abandonButton", "wait 2");
		screen = Do("click playAgainButton");
		Assert.Contains("anteBet_Label: 5", screen);
		// The trips cap fell with the balance (85 gives 4), so the last trips bet is dropped.
		Assert.DoesNotContain("tripsBet_Label", screen);
		// 5000 becomes 5k and 2000000 becomes 2m, but 2500000 stays in thousands as 2500k rather
		// than turning into a fractional million.
		Assert.Equal("5k", UltimateHoldemPoker_GuiManager.ConvertFloatToShortString(5000));
		Assert.Equal("2m", UltimateHoldemPoker_GuiManager.ConvertFloatToShortString(2000000));
		Assert.Equal("2500k", UltimateHoldemPoker_GuiManager.ConvertFloatToShortString(2500000));
	}

	[Fact]
	public void A_hand_deals_reveals_with_skip_shows_the_result_then_the_gains_table()
	{
		StartGame();
		ToBetting();
		// The hole cards with the board make a straight, and the dealer's cards pair the board's
		// king and two for two pair.
		RigCards(new[] { "DIX_PIQUE", "DAME_CARREAU" }, new[] { "DEUX_TREFLE", "SEPT_CARREAU", "NEUF_PIQUE", "VALET_COEUR", "ROI_TREFLE" }, new[] { "ROI_COEUR", "DEUX_PIQUE" });
		// After 5 ante and 5 blind, 90 credits are left. Skip ends the deal animation, so the hand
		// waits for the first bet with the hole cards up and the flop still down.
		string screen = Do("drop dragableChip2 anteBet_NGuiEvents", "click panel_ButtonDeal", "click skipButton");
		Assert.Equal(UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET, Table.gameState);
		Assert.Contains("cardSprite_Hole_1: DIX_PIQUE", screen);
		Assert.Contains("cardSprite_Flop_1: back", screen);
		// Passing reveals the three flop cards while the turn stays face down.
		screen = Do("click passButton", "click skipButton");
		Assert.Contains("cardSprite_Flop_3: NEUF_PIQUE", screen);
		Assert.Contains("cardSprite_Turn: back", screen);
		// Betting twice the ante stakes 10 more, leaving 80. The two skips run the remaining
		// reveals through to the result.
		screen = Do("click betX2Button", "click skipButton", "click skipButton");
		Assert.Contains("cardSprite_Dealer_2: DEUX_PIQUE", screen);
		Assert.Contains("playerHandResult: Straight", screen);
		Assert.Contains("dealerHandResult: Two pair", screen);
		Assert.Contains("gainsDisplay_WinText: You win", screen);
		// The 20 won is 10 on the play, 5 on the blind and 5 on the ante. With the 20 staked also
		// returned, credits reach 120.
		Assert.Contains("gainsDisplay_Amount: 20", screen);
		// Continue replaces the result with the gains table, and the river card shows its back
		// again.
		screen = Do("click continueButton");
		Assert.Contains("gainResult_Play_Gain: 10", screen);
		Assert.Contains("gainResult_Blind_Gain: 5", screen);
		Assert.Contains("gainsResultDisplay_Amount: 20", screen);
		Assert.Contains("cardSprite_River: back", screen);
		screen = Do("click playAgainButton");
		Assert.Equal(UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_INITIAL_BET, Table.gameState);
		// The restored ante and blind are shown as already staked: 120 - 10.
		Assert.Contains("credits_Label: 110", screen);
	}

	[Fact]
	public void The_chips_offered_follow_the_balance_and_an_unfit_last_bet_is_cancelled()
	{
		StartGame();
		// The balance and a stored last ante of 1 are set before the table opens, so both are read
		// at table start.
		CasinoCreditsManager.manager.credits = 2000;
		PlayerPrefs.SetFloat(UltimateHoldemPoker_GameManager.PLAYER_PREFS_KEY_LASTBET_ANTE_AND_BLIND, 1);
		string screen = Do("click TitleScreen_StartGame");
		// At 2000 credits the offered chips run from 5 up to 500.
		Assert.Contains("dragableChip1/betLabel: 5", screen);
		Assert.Contains("dragableChip4/betLabel: 500", screen);
		// The stored bet of 1 does not fit this chip set, so both the live ante-and-blind bet and
		// the stored last bet are cleared to 0.
		Assert.Equal(0f, Table.bet_AnteAndBlind);
		Assert.Equal(0f, Table.lastBet_AnteAndBlind);

		CasinoCreditsManager.manager.credits = 900;
		// At 900 credits, opening and closing the options rebuilds the chip set, which now starts
		// at 1.
		Assert.Contains("dragableChip1/betLabel: 1", Do("key escape", "click ScreenDispose"));
	}

	[Fact]
	public void In_game_screens_open_options_help_and_shop_and_go_back_to_the_menu()
	{
		StartGame();
		ToBetting();
		// Escape at the table opens the options screen.
		Assert.Contains("[UltimateHoldemPoker/guiManager/optionsScreen/OpenHelpScreen]", Do("key escape"));
		Assert.Contains("helpScreen/page1/pageLabel: 1", Do("click optionsScreen/OpenHelpScreen"));
		// Closing help returns to the options screen it was opened from.
		Assert.Contains("[UltimateHoldemPoker/guiManager/optionsScreen/ScreenDispose]", Do("click helpScreen/ScreenDispose"));
		// Closing the options brings back the betting chips.
		Assert.Contains("dragableChip2]", Do("click optionsScreen/ScreenDispose"));
		Assert.Contains("inAppScreen/stacklabel: Your stack: 100", Do("click creditsRackButton"));
		Assert.Contains("dragableChip2]", Do("click inAppScreen/ScreenDispose"));
		// Going back to the main menu unloads the table.
		Assert.StartsWith("== MainMenu", Do("key escape", "click OptionsScreen_BackToMainMenu"));
		// The left table's GUI manager no longer hears the static credits event.
		System.Delegate creditHandlers = (System.Delegate)typeof(CasinoCreditsManager).GetField("onCasinoCreditChanged", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
		Assert.DoesNotContain(creditHandlers.GetInvocationList(), handler => handler.Target is UltimateHoldemPoker_GuiManager);
	}
}
