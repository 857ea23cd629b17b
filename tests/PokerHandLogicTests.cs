/*
 * Unit tests of hand ranking and comparison that build hands straight from card names, without
 * starting the game. Hand turns space-separated VALUE_COLOR names into cards through
 * GameTest.Card. Seven cards are reduced to the best five, and Compare returns a positive, zero or
 * negative result.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class PokerHandLogicTests
{
	/// <summary>
	/// Card names are split on spaces, and each one must follow GameTest.Card's VALUE_COLOR form.
	/// </summary>
	static PokerHandLogic Hand(string cards) { return new PokerHandLogic(cards.Split(' ').Select(GameTest.Card).ToList()); }

	[Theory]
	[InlineData("DEUX_TREFLE SEPT_CARREAU NEUF_PIQUE VALET_COEUR ROI_TREFLE TROIS_PIQUE QUATRE_COEUR", PokerHandLogic.HandValueType.HIGH_CARD)]
	[InlineData("DEUX_TREFLE SEPT_CARREAU NEUF_PIQUE VALET_COEUR ROI_TREFLE ROI_PIQUE QUATRE_COEUR", PokerHandLogic.HandValueType.ONE_PAIR)]
	[InlineData("DEUX_TREFLE SEPT_CARREAU NEUF_PIQUE VALET_COEUR ROI_TREFLE ROI_PIQUE DEUX_COEUR", PokerHandLogic.HandValueType.TWO_PAIR)]
	[InlineData("DEUX_TREFLE SEPT_CARREAU NEUF_PIQUE VALET_COEUR ROI_TREFLE ROI_PIQUE ROI_COEUR", PokerHandLogic.HandValueType.THREE_OF_A_KIND)]
	[InlineData("DEUX_TREFLE SEPT_CARREAU NEUF_PIQUE VALET_COEUR ROI_TREFLE DIX_PIQUE DAME_COEUR", PokerHandLogic.HandValueType.STRAIGHT)]
	[InlineData("DEUX_TREFLE SEPT_TREFLE NEUF_PIQUE VALET_TREFLE ROI_TREFLE DIX_PIQUE QUATRE_TREFLE", PokerHandLogic.HandValueType.FLUSH)]
	[InlineData("DEUX_TREFLE SEPT_CARREAU NEUF_PIQUE ROI_CARREAU ROI_TREFLE DEUX_PIQUE ROI_COEUR", PokerHandLogic.HandValueType.FULL_HOUSE)]
	[InlineData("DEUX_TREFLE ROI_CARREAU NEUF_PIQUE VALET_COEUR ROI_TREFLE ROI_PIQUE ROI_COEUR", PokerHandLogic.HandValueType.FOUR_OF_A_KIND)]
	[InlineData("DEUX_TREFLE HUIT_PIQUE NEUF_PIQUE VALET_PIQUE ROI_TREFLE DIX_PIQUE SEPT_PIQUE", PokerHandLogic.HandValueType.STRAIGHT_FLUSH)]
	[InlineData("DEUX_TREFLE AS_PIQUE DAME_PIQUE VALET_PIQUE ROI_PIQUE DIX_PIQUE SEPT_COEUR", PokerHandLogic.HandValueType.ROYAL_FLUSH)]
	[InlineData("AS_TREFLE DEUX_CARREAU TROIS_PIQUE QUATRE_COEUR CINQ_TREFLE VALET_PIQUE ROI_COEUR", PokerHandLogic.HandValueType.STRAIGHT)]
	[InlineData("AS_PIQUE DEUX_PIQUE TROIS_PIQUE QUATRE_PIQUE CINQ_PIQUE VALET_COEUR ROI_COEUR", PokerHandLogic.HandValueType.STRAIGHT_FLUSH)]
	// The run of spades restarts under the 9 of hearts at the 8 of spades, not at the 8's lower twin.
	[InlineData("NEUF_COEUR HUIT_COEUR HUIT_PIQUE SEPT_PIQUE SIX_PIQUE CINQ_PIQUE QUATRE_PIQUE", PokerHandLogic.HandValueType.STRAIGHT_FLUSH, "HUIT_PIQUE SEPT_PIQUE SIX_PIQUE CINQ_PIQUE QUATRE_PIQUE")]
	public void Ranks_every_hand_from_high_card_to_royal_flush(string cards, PokerHandLogic.HandValueType expected, string best = null)
	{
		// The rows include ace-low runs, which must rank as a straight and as a straight flush.
		PokerHandLogic hand = Hand(cards);
		Assert.Equal(expected, hand.handValue);
		// Every hand, even one built from seven cards, keeps exactly five cards.
		Assert.Equal(5, hand.handCards.Count);
		if (best != null)
		{
			// The expected best five are written as value_color in the order handCards holds them.
			Assert.Equal(best, string.Join(" ", hand.handCards.Select(card => card.value + "_" + card.color)));
			// The straight flush must outrank a plain five-card spade flush.
			Assert.True(PokerHandLogic.Compare(hand, Hand("DEUX_PIQUE SEPT_PIQUE NEUF_PIQUE VALET_PIQUE AS_PIQUE")) > 0);
		}
	}

	[Fact]
	public void Compare_orders_ranks_then_pairs_then_kickers_and_is_zero_on_a_tie()
	{
		string board = "DEUX_TREFLE SEPT_CARREAU NEUF_PIQUE VALET_COEUR ROI_TREFLE ";
		// A straight beats the pair of kings.
		Assert.True(PokerHandLogic.Compare(Hand(board + "DIX_PIQUE DAME_COEUR"), Hand(board + "ROI_PIQUE ROI_COEUR")) > 0);
		// A pair of aces beats a pair of kings with a low kicker.
		Assert.True(PokerHandLogic.Compare(Hand(board + "AS_PIQUE AS_COEUR"), Hand(board + "ROI_PIQUE QUATRE_COEUR")) > 0);
		// Both hands hold a pair of kings, but the first plays K-K-J-9-7 while the second plays
		// K-K-Q-J-9. The queen kicker decides, so the first hand loses.
		Assert.True(PokerHandLogic.Compare(Hand(board + "ROI_PIQUE TROIS_COEUR"), Hand(board + "ROI_COEUR DAME_COEUR")) < 0);
		// Both hands play K-J-9-7-4, whatever the suits of their hole cards, so they tie at 0.
		Assert.Equal(0, PokerHandLogic.Compare(Hand(board + "TROIS_PIQUE QUATRE_COEUR"), Hand(board + "TROIS_COEUR QUATRE_TREFLE")));
		// The ace-low straight is the lowest straight.
		Assert.True(PokerHandLogic.Compare(Hand("AS_TREFLE DEUX_CARREAU TROIS_PIQUE QUATRE_COEUR CINQ_TREFLE"), Hand("DEUX_TREFLE TROIS_CARREAU QUATRE_PIQUE CINQ_COEUR SIX_TREFLE")) < 0);
	}
}
