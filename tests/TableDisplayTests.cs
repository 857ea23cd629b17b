using System.Linq;
using UnityEngine;
using Xunit;

public class TableDisplayTests : GameTest
{
	static readonly string[] Board = { "DEUX_TREFLE", "SEPT_CARREAU", "NEUF_PIQUE", "VALET_COEUR", "ROI_TREFLE" };
	static ChipsManager Chips { get { return ChipsManager.manager; } }
	static UltimateHoldemPoker_AnimationsManager Dealer { get { return UltimateHoldemPoker_AnimationsManager.manager; } }

	static string Pile(PileOfChips pile) { return string.Join(" ", pile.transform.Cast<Transform>().Select(t => t.name)); }

	/// <summary>Ante 5, deal, x4, every reveal skipped.</summary>
	string PlayX4(string[] hole, string[] dealer, bool dropAnte = true)
	{
		// The board is the same in every hand; only the hole and dealer cards change.
		RigCards(hole, Board, dealer);
		if (dropAnte) Do("drop dragableChip2 anteBet_NGuiEvents");
		return Do("click panel_ButtonDeal", "click skipButton", "click betX4Button", "click skipButton", "click skipButton");
	}

	[Fact]
	public void Chip_piles_follow_the_bets_shrink_when_lost_and_spawn_gains_refill_and_pushes()
	{
		StartGame();
		Do("click TitleScreen_StartGame", "wait 2.1");
		Assert.Equal(UltimateHoldemPoker_GuiManager.GuiState.IN_APP_CHIPS_ANIMATION, UltimateHoldemPoker_GuiManager.manager.guiState);
		Do("wait 2.5");
		// The 100 refill is spread as 20 chips of 5: 6 + 7 + 7.
		Assert.Equal(new[] { "5 5 5 5 5 5", "5 5 5 5 5 5 5", "5 5 5 5 5 5 5" }, new[] { Pile(Chips.pileOfChips_InApp_1), Pile(Chips.pileOfChips_InApp_2), Pile(Chips.pileOfChips_InApp_3) });
		Assert.Equal(UltimateHoldemPoker_GuiManager.GuiState.WAITING_FOR_INITIAL_BET, UltimateHoldemPoker_GuiManager.manager.guiState);

		Do("click dailyRefillScreen/ScreenDispose", "drop dragableChip2 tripsBet_NGuiEvents");
		// The 5 on the trips is piled as five 1s.
		Assert.Equal("1 1 1 1 1", Pile(Chips.pileOfChips_Trips));
		PlayX4(new[] { "TROIS_CARREAU", "QUATRE_TREFLE" }, new[] { "AS_COEUR", "AS_PIQUE" });
		// The play of 20 is piled as three 5s and five 1s.
		Assert.Equal("5 5 5 1 1 1 1 1", Pile(Chips.pileOfChips_Play));
		Do("wait 1");
		// Lost piles shrink away, and no gain is spawned.
		Assert.True(Chips.pileOfChips_Play.transform.localScale.x < 0.01f);
		Assert.True(Chips.pileOfChips_Trips.transform.localScale.x < 0.01f);
		Assert.False(Chips.pileOfChips_PlayGain.HasChipsSpawned());

		// Dealer without a pair: the ante is pushed back and the play is paid by the clips.
		Do("click playAgainButton");
		// Playing again restores the pile's scale.
		Assert.Equal(Vector3.one, Chips.pileOfChips_Play.transform.localScale);
		// The ante is not dropped again, because playing again restored the last one.
		PlayX4(new[] { "AS_CARREAU", "AS_TREFLE" }, new[] { "TROIS_PIQUE", "QUATRE_COEUR" }, false);
		Do("wait 1.5");
		Assert.False(Chips.pileOfChips_Ante.HasChipsSpawned());
		// The pushed 5 is piled apart, and the ante spot is emptied.
		Assert.Equal("1 1 1 1 1", Pile(Chips.pileOfChips_AntePush));
		Assert.Equal("5 5 5 1 1 1 1 1", Pile(Chips.pileOfChips_PlayGain));
		Assert.Contains(GameObjectPoolManager.manager.transform.Cast<Transform>(), t => t.name == "chipsEffect" && t.gameObject.activeSelf);
	}

	[Fact]
	public void Dealer_clips_advance_the_game_and_reach_the_manager_through_the_relay_only()
	{
		StartGame();
		ToBetting();
		RigCards(new[] { "AS_CARREAU", "HUIT_TREFLE" }, Board, new[] { "TROIS_PIQUE", "QUATRE_COEUR" });
		Do("drop dragableChip2 anteBet_NGuiEvents", "click panel_ButtonDeal", "wait 4.6");
		// The deal lasts between 4.6 and 5 seconds.
		Assert.Equal(UltimateHoldemPoker_GameManager.GameState.INITIAL_DEALING, Table.gameState);
		Do("wait 0.4");
		Assert.Equal(UltimateHoldemPoker_GameManager.GameState.WAITING_FOR_FIRST_BET, Table.gameState);
		// One slide per card: 2 hole, 5 board and 2 dealer.
		Assert.Equal(9, reports.Count(r => r == "sound: sounds_cardSlide"));
		Assert.Contains("sound: voices_yourTurn", reports);
		Assert.DoesNotContain(reports, r => r.StartsWith("error"));
		// The fake relay on the second dealer swallows the same events.
		Assert.Single(UltimateHoldemPoker_AnimationsManager.manager.dealerAnimationComponents[1].GetComponents<UltimateHoldemPoker_Animations_Relay_Fake>());

		Do("click passButton", "wait 2", "click passButton", "wait 1.6", "click abandonButton", "wait 1.6", "click playAgainButton", "wait 3");
		// The welcome is heard once; playing again does not repeat it.
		Assert.Single(reports, r => r == "sound: voices_welcome");
	}

	[Fact]
	public void Skipping_the_chips_clip_does_not_cut_a_deal_started_soon_after()
	{
		StartGame();
		Do("click TitleScreen_StartGame", "wait 2.1", "click skipButton", "click dailyRefillScreen/ScreenDispose");
		RigCards(new[] { "AS_CARREAU", "HUIT_TREFLE" }, Board, new[] { "TROIS_PIQUE", "QUATRE_COEUR" });
		// A deal started soon after a skipped chips clip must still run to its end.
		string screen = Do("drop dragableChip2 anteBet_NGuiEvents", "click panel_ButtonDeal", "wait 5");
		Assert.Contains("cardSprite_Hole_1: AS_CARREAU", screen);
		Assert.DoesNotContain(reports, r => r.StartsWith("warning: Should not be in state"));
	}

	[Fact]
	public void Skipping_the_deal_after_the_first_hole_card_is_taken_leaves_both_at_their_reveal_places()
	{
		StartGame();
		ToBetting();
		RigCards(new[] { "AS_CARREAU", "HUIT_TREFLE" }, Board, new[] { "TROIS_PIQUE", "QUATRE_COEUR" });
		// Skip comes 3.6 s into the deal, once the first hole card is taken.
		Do("drop dragableChip2 anteBet_NGuiEvents", "click panel_ButtonDeal", "wait 3.6", "click skipButton", "wait 2");
		Assert.Equal(Dealer.cardBoard_Hole_1_RevealPlace.position, Dealer.cardBoard_Hole_1.transform.position);
		Assert.Equal(Dealer.cardBoard_Hole_2_RevealPlace.position, Dealer.cardBoard_Hole_2.transform.position);
	}

	[Fact]
	public void Well_done_plays_on_the_first_win_then_after_the_pacing_or_on_three_of_a_kind()
	{
		StartGame();
		ToBetting();
		string[] pairDealer = { "TROIS_PIQUE", "QUATRE_COEUR" };
		// The first win plays the well done.
		PlayX4(new[] { "AS_CARREAU", "AS_TREFLE" }, pairDealer);
		Do("wait 2.5", "click continueButton", "click playAgainButton", "click panel_ButtonCancel");
		Assert.Equal(1, reports.Count(r => r == "sound: voices_wellDone"));
		// A second win right after is held back by the pacing.
		PlayX4(new[] { "AS_CARREAU", "AS_TREFLE" }, pairDealer);
		Do("wait 2.5", "click continueButton", "click playAgainButton", "click panel_ButtonCancel");
		Assert.Equal(1, reports.Count(r => r == "sound: voices_wellDone"));
		// Three of a kind plays it even within the pacing.
		PlayX4(new[] { "SEPT_COEUR", "SEPT_PIQUE" }, pairDealer);
		Do("wait 2.5");
		Assert.Equal(2, reports.Count(r => r == "sound: voices_wellDone"));
	}

	[Fact]
	public void Cards_are_meshed_from_the_atlas_tweened_to_their_places_and_lit_on_the_gui()
	{
		StartGame();
		ToBetting();
		RigCards(new[] { "AS_COEUR", "AS_PIQUE" }, Board, new[] { "TROIS_PIQUE", "QUATRE_COEUR" });
		Do("drop dragableChip2 anteBet_NGuiEvents", "click panel_ButtonDeal", "wait 5");
		AnimatedMeshCard hole = Dealer.cardBoard_Hole_1;
		Vector2[] uv = hole.cardFrontMeshFilter.sharedMesh.uv;
		// The ace's cell spans 6/7 to 1 across and 0.5 to 0.75 down: one seventh by one quarter of
		// the atlas.
		Assert.Equal(new Vector2(6f / 7f, 0.5f), uv[3]);
		Assert.Equal(new Vector2(1f, 0.75f), uv[1]);
		Assert.Equal("cards_ace_to_seven", hole.cardFrontMeshRenderer.sharedMaterial.name);
		// Cards are split across two materials. The river king uses the eight-to-joker one.
		Assert.Equal("cards_eight_to_joker", Dealer.cardBoard_River.cardFrontMeshRenderer.sharedMaterial.name);
		Assert.Equal(Dealer.cardBoard_Hole_1_RevealPlace.position, hole.transform.position);
		// Before the first bet the flop waits at its deal place.
		Assert.Equal(Dealer.cardBoard_Flop_1_DealPlace.position, Dealer.cardBoard_Flop_1.transform.position);

		Do("click betX4Button", "wait 1");
		// One second after x4 the flop card is still moving, and skip lands it.
		Assert.NotEqual(Dealer.cardBoard_Flop_3_RevealPlace.position, Dealer.cardBoard_Flop_3.transform.position);
		Do("click skipButton");
		Assert.Equal(Dealer.cardBoard_Flop_3_RevealPlace.position, Dealer.cardBoard_Flop_3.transform.position);
		string screen = Do("click skipButton", "wait 0.5");
		Assert.Contains("cardSprite_Dealer_1: TROIS_PIQUE", screen);
		UltimateHoldemPoker_GuiManager gui = UltimateHoldemPoker_GuiManager.manager;
		AnimatedSpriteCard winning = (AnimatedSpriteCard)gui.cardSprite_Hole_1, other = (AnimatedSpriteCard)gui.cardSprite_Dealer_1;
		// The winning cards are highlighted and the others dimmed.
		Assert.Equal(winning.highlightColor, winning.sprite.color);
		Assert.Equal(other.downlightColor, other.sprite.color);

		screen = Do("click continueButton", "wait 1");
		// Continue turns the cards back and returns them to their start position and normal
		// colour.
		Assert.Contains("cardSprite_Hole_1: back", screen);
		Assert.Equal(winning.positionFrom, winning.transform.localPosition);
		Assert.Equal(winning.normalColor, winning.sprite.color);
	}
}
