/*
 * Evaluates the best poker hand from a set of cards and ranks two evaluated hands. The constructor
 * counts cards per value and per suit. It then scans values from high to low to find straights,
 * straight flushes and groups of 2, 3 or 4. It picks the best category in rank order, storing five
 * cards in handCards plus the value indices used as tie-breakers. Compare reads those results:
 * category first, then the category's key indices, then the cards in descending order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PokerHandLogic
{
	/// <summary>
	/// This order fixes the cardsByColor slots and the suit order of built four-of-a-kind cards.
	/// </summary>
	protected static CardLogic.CardColor[] indexedCardColors = new CardLogic.CardColor[] { CardLogic.CardColor.CARREAU, CardLogic.CardColor.COEUR, CardLogic.CardColor.PIQUE, CardLogic.CardColor.TREFLE };
	/// <summary>
	/// The ace sits at both ends: index 0 lets it close a five-high straight, index 13 is the high
	/// ace. All stored indices point into this array, so a higher index means a higher rank.
	/// </summary>
	protected static CardLogic.CardValue[] indexedCardValues = new CardLogic.CardValue[] { CardLogic.CardValue.AS, CardLogic.CardValue.DEUX, CardLogic.CardValue.TROIS, CardLogic.CardValue.QUATRE, CardLogic.CardValue.CINQ, CardLogic.CardValue.SIX, CardLogic.CardValue.SEPT, CardLogic.CardValue.HUIT, CardLogic.CardValue.NEUF, CardLogic.CardValue.DIX, CardLogic.CardValue.VALET, CardLogic.CardValue.DAME, CardLogic.CardValue.ROI, CardLogic.CardValue.AS };

	/// <summary>
	/// Compare subtracts these ordinals, so declaration order is the ranking.
	/// </summary>
	public enum HandValueType
	{
		HIGH_CARD,		// 0
		ONE_PAIR,		// 1
		TWO_PAIR,		// 2
		THREE_OF_A_KIND,// 3
		STRAIGHT,		// 4
		FLUSH,			// 5
		FULL_HOUSE,		// 6
		FOUR_OF_A_KIND,	// 7
		STRAIGHT_FLUSH,	// 8
		ROYAL_FLUSH		// 9
	};
	public HandValueType handValue { get; protected set; }
	public List<CardLogic> handCards { get; protected set; }

	// data
	public int highestStraightIndex { get; protected set; }
	/// <summary>
	/// These indices point into indexedCardValues and stay -1 when absent; all are set regardless
	/// of the winning category.
	/// </summary>
	public int highestStraightFlushIndex { get; protected set; }
	public int indexOfCardsBy4 { get; protected set; }
	public int indexOfCardsBy3 { get; protected set; }
	public int indexOfCardsBy2 { get; protected set; }
	public int indexOfCardsBy2Bis { get; protected set; }

	// static method
	public static int Compare(PokerHandLogic a, PokerHandLogic b)
	{
		// Use handValue
		if (a.handValue != b.handValue) {
			// Positive means a ranks above b, negative below, zero a tie; e.g. FLUSH (5) against
			// STRAIGHT (4) gives 1.
			return (int)a.handValue - (int)b.handValue;
		}

		// Same hand type, special case
		int result = 0;
		// Same category: the defining index decides first, e.g. a nine-high straight flush (index
		// 8) beats an eight-high one (index 7).
		switch (a.handValue) {
			case PokerHandLogic.HandValueType.STRAIGHT_FLUSH:
				result = a.highestStraightFlushIndex - b.highestStraightFlushIndex;
				break;
			case PokerHandLogic.HandValueType.FOUR_OF_A_KIND:
				result = a.indexOfCardsBy4 - b.indexOfCardsBy4;
				break;
			case PokerHandLogic.HandValueType.FULL_HOUSE:
				result = a.indexOfCardsBy3 - b.indexOfCardsBy3;
				if (result == 0)
					result = a.indexOfCardsBy2 - b.indexOfCardsBy2;
				break;
			// A five-high straight using the low ace has index 4, so it loses to a six-high
			// straight at index 5.
			case PokerHandLogic.HandValueType.STRAIGHT:
				result = a.highestStraightIndex - b.highestStraightIndex;
				break;
			case PokerHandLogic.HandValueType.THREE_OF_A_KIND:
				result = a.indexOfCardsBy3 - b.indexOfCardsBy3;
				break;
			// The higher pair is compared before the lower; the high-to-low scan always stores the
			// higher pair in indexOfCardsBy2.
			case PokerHandLogic.HandValueType.TWO_PAIR:
				result = a.indexOfCardsBy2 - b.indexOfCardsBy2;
				if (result == 0)
					result = a.indexOfCardsBy2Bis - b.indexOfCardsBy2Bis;
				break;
			case PokerHandLogic.HandValueType.ONE_PAIR:
				result = a.indexOfCardsBy2 - b.indexOfCardsBy2;
				break;
			default:
				// ROYAL_FLUSH -> nothing to do, royal flush don't need it
				// FLUSH -> use card by card
				// HIGH_CARD -> use card by card
				break;
		}

		// if no difference after special case, us card by card
		if (result == 0 && a.handValue != PokerHandLogic.HandValueType.ROYAL_FLUSH) {
			// Kicker pass: both hands are sorted by CardValue integer, highest first, and the
			// first differing position decides. Group cards already tied cancel out, so the
			// remaining cards settle it.
			List<CardLogic> newHandCardList_A = a.handCards.OrderByDescending(card => (int)card.value).ToList();
			List<CardLogic> newHandCardList_B = b.handCards.OrderByDescending(card => (int)card.value).ToList();
			for (int cardIndex = 0; cardIndex < newHandCardList_A.Count && cardIndex < newHandCardList_B.Count && result == 0; cardIndex++)
			{
				if (newHandCardList_A[cardIndex].value != newHandCardList_B[cardIndex].value)
				{
					result = (int)newHandCardList_A[cardIndex].value - (int)newHandCardList_B[cardIndex].value;
				}
			}
		}
		return result;
	}

	// constructor
	public PokerHandLogic(List<CardLogic> cardsAvailableForHand)
	{
		// sort cards by value and color
		int[] cardsByValue = new int[indexedCardValues.Length];
		for (int cardValueIndex = 0; cardValueIndex < cardsByValue.Length; cardValueIndex++)
		{
			cardsByValue[cardValueIndex] = 0;
		}
		int[] cardsByColor = new int[indexedCardColors.Length];
		for (int cardColorIndex = 0; cardColorIndex < cardsByColor.Length; cardColorIndex++)
		{
			cardsByColor[cardColorIndex] = 0;
		}
		// An ace adds to both index 0 and 13 because the value loop has no break; the suit loop
		// stops at its first match.
		for (int cardIndex = 0; cardIndex < cardsAvailableForHand.Count; cardIndex++)
		{
			CardLogic card = cardsAvailableForHand[cardIndex];
			for (int cardValueIndex = 0; cardValueIndex < indexedCardValues.Length; cardValueIndex++)
			{
				if (indexedCardValues[cardValueIndex] == card.value)
				{
					cardsByValue[cardValueIndex]++;
				}
			}

			for (int cardColorIndex = 0; cardColorIndex < indexedCardColors.Length; cardColorIndex++)
			{
				if (indexedCardColors[cardColorIndex] == card.color)
				{
					cardsByColor[cardColorIndex]++;
					break;
				}
			}
		}
		// Search for each combination
		bool isStraight = false;
		// Each -1 means not found; the scan runs from index 13 down to 0, so the first hit of any
		// kind is the highest.
		highestStraightIndex = -1;
		bool isStraightFlush = false;
		highestStraightFlushIndex = -1;
		List<CardLogic.CardColor> allStraightFlushColor = null;
		indexOfCardsBy4 = -1;
		indexOfCardsBy3 = -1;
		indexOfCardsBy2 = -1;
		indexOfCardsBy2Bis = -1;
		for (int cardValueIndex = indexedCardValues.Length - 1; cardValueIndex >= 0; cardValueIndex--)
		{
			// highestStraightIndex marks the top of the current run and resets at a gap; once it
			// is four above the current index, isStraight freezes it. E.g. A-2-3-4-5 without a
			// king or six: the run restarts at 4 and reaches the low ace at 0, giving 4.
			if (!isStraight)
			{
				// Straight test
				if (cardsByValue[cardValueIndex] > 0)
				{
					if (highestStraightIndex == -1)
					{
						highestStraightIndex = cardValueIndex;
					}
					if (highestStraightIndex - cardValueIndex >= 4)
					{
						isStraight = true;
					}
				}
				else
				{
					highestStraightIndex = -1;
				}
			}

			// Same run test, but allStraightFlushColor must keep at least one suit present at
			// every value of the run.
			if (!isStraightFlush)
			{
				// StraightFlush test
				if (cardsByValue[cardValueIndex] > 0)
				{
					if (highestStraightFlushIndex == -1)
					{
						highestStraightFlushIndex = cardValueIndex;

						allStraightFlushColor = cardsAvailableForHand.Where( card => card.value == indexedCardValues[cardValueIndex] ).GroupBy( card => card.color).Select( group => group.First().color ).ToList();
					}
					else
					{
						allStraightFlushColor = allStraightFlushColor.Intersect( cardsAvailableForHand.Where( card => card.value == indexedCardValues[cardValueIndex] ).GroupBy( card => card.color).Select( group => group.First().color )).ToList();
						// No common color left, so the run restarts at the highest value above this one
						// whose cards still share a color with it, with those shared colors.
						if (allStraightFlushColor.Count <= 0)
						{
							highestStraightFlushIndex = cardValueIndex;
							allStraightFlushColor = cardsAvailableForHand.Where( card => card.value == indexedCardValues[cardValueIndex] ).GroupBy( card => card.color).Select( group => group.First().color ).ToList();
							while (highestStraightFlushIndex + 1 < indexedCardValues.Length && allStraightFlushColor.Intersect( cardsAvailableForHand.Where( card => card.value == indexedCardValues[highestStraightFlushIndex + 1] ).Select( card => card.color )).Any())
							{
								highestStraightFlushIndex++;
								allStraightFlushColor = allStraightFlushColor.Intersect( cardsAvailableForHand.Where( card => card.value == indexedCardValues[highestStraightFlushIndex] ).Select( card => card.color )).ToList();
							}
						}
					}
					if (highestStraightFlushIndex - cardValueIndex >= 4)
					{
						isStraightFlush = true;
					}
				}
				else
				{
					highestStraightFlushIndex = -1;
				}
			}

			// Index 0 is skipped so an ace is grouped once, as the high ace.
			if (cardValueIndex > 0) // no need to test the aces end
			{
				// Each value takes one role, highest first; a second triple falls through as a
				// pair. E.g. K-K-K-9-9-9-2 gives indexOfCardsBy3 12 and indexOfCardsBy2 8, a full
				// house.
				if (indexOfCardsBy4 == -1 && cardsByValue[cardValueIndex] == 4)
				{
					indexOfCardsBy4 = cardValueIndex;
				}
				else if (indexOfCardsBy3 == -1 && cardsByValue[cardValueIndex] >= 3)
				{
					indexOfCardsBy3 = cardValueIndex;
				}
				else if (cardsByValue[cardValueIndex] >= 2)
				{
					if (indexOfCardsBy2 == -1)
					{
						indexOfCardsBy2 = cardValueIndex;
					}
					else if (indexOfCardsBy2Bis == -1 && indexedCardValues[cardValueIndex] != indexedCardValues[indexOfCardsBy2])
					{
						indexOfCardsBy2Bis = cardValueIndex;
					}
				}
			}
		}

		// FLUSH
		List<CardLogic.CardColor> allFlushColors = new List<CardLogic.CardColor>();
		// Suits with five or more cards are collected in indexedCardColors order; only the first
		// is used.
		for (int cardColorIndex = 0; cardColorIndex < indexedCardColors.Length; cardColorIndex++)
		{
			if (cardsByColor[cardColorIndex] >= 5)
			{
				allFlushColors.Add(indexedCardColors[cardColorIndex]);
			}
		}

		// Set hand value and selected cards
		handCards = new List<CardLogic>(5);
		if (isStraightFlush)
		{
			// Only a run topped by index 13 is royal; a five-high run tops at index 4.
			if (indexedCardValues[highestStraightFlushIndex] == CardLogic.CardValue.AS)
			{
				// Royal flush
				handValue = HandValueType.ROYAL_FLUSH;
				CardLogic.CardColor color = allStraightFlushColor.First();
				// These are new CardLogic objects built from suit and value, not the input cards;
				// the suit is the run's first shared suit.
				handCards.Add(new CardLogic(color, CardLogic.CardValue.AS));
				handCards.Add(new CardLogic(color, CardLogic.CardValue.ROI));
				handCards.Add(new CardLogic(color, CardLogic.CardValue.DAME));
				handCards.Add(new CardLogic(color, CardLogic.CardValue.VALET));
				handCards.Add(new CardLogic(color, CardLogic.CardValue.DIX));
			}
			else
			{
				// Straight flush
				handValue = HandValueType.STRAIGHT_FLUSH;
				CardLogic.CardColor color = allStraightFlushColor.First();
				handCards.Add(new CardLogic(color, indexedCardValues[highestStraightFlushIndex]));
				handCards.Add(new CardLogic(color, indexedCardValues[highestStraightFlushIndex - 1]));
				handCards.Add(new CardLogic(color, indexedCardValues[highestStraightFlushIndex - 2]));
				handCards.Add(new CardLogic(color, indexedCardValues[highestStraightFlushIndex - 3]));
				handCards.Add(new CardLogic(color, indexedCardValues[highestStraightFlushIndex - 4]));
			}
		}
		else if (indexOfCardsBy4 != -1)
		{
			handValue = HandValueType.FOUR_OF_A_KIND;

			handCards.Add(new CardLogic(CardLogic.CardColor.CARREAU, indexedCardValues[indexOfCardsBy4]));
			handCards.Add(new CardLogic(CardLogic.CardColor.COEUR,   indexedCardValues[indexOfCardsBy4]));
			handCards.Add(new CardLogic(CardLogic.CardColor.PIQUE,   indexedCardValues[indexOfCardsBy4]));
			handCards.Add(new CardLogic(CardLogic.CardColor.TREFLE,  indexedCardValues[indexOfCardsBy4]));

			// The kicker is the highest card of another value; First needs at least one such card.
			handCards.Add(
				cardsAvailableForHand.Where( card => card.value != indexedCardValues[indexOfCardsBy4] ).
					OrderByDescending( card => (int)card.value ).
					First());
		}
		else if (indexOfCardsBy3 != -1 && indexOfCardsBy2 != -1)
		{
			handValue = HandValueType.FULL_HOUSE;

			handCards.AddRange(cardsAvailableForHand.Where( card => card.value == indexedCardValues[indexOfCardsBy3]).Take(3));
			// The pair value may come from a second triple, of which two cards are taken.
			handCards.AddRange(cardsAvailableForHand.Where( card => card.value == indexedCardValues[indexOfCardsBy2]).Take(2));
		}
		else if (allFlushColors.Count > 0)
		{
			handValue = HandValueType.FLUSH;

			CardLogic.CardColor flushColor = allFlushColors.First();
			// Keeps the five highest cards of the flush suit, dropping any lower extras.
			handCards.AddRange( cardsAvailableForHand.Where( card => card.color == flushColor ).
					OrderByDescending( card => (int)card.value ).
					Take(5));
		}
		else if (isStraight)
		{
			handValue = HandValueType.STRAIGHT;

			// The first input card of each run value is taken, top down; in a five-high straight
			// the last lookup, index 0, picks the ace.
			handCards.Add(cardsAvailableForHand.Where(card => card.value == indexedCardValues[highestStraightIndex]).First());
			handCards.Add(cardsAvailableForHand.Where(card => card.value == indexedCardValues[highestStraightIndex - 1]).First());
			handCards.Add(cardsAvailableForHand.Where(card => card.value == indexedCardValues[highestStraightIndex - 2]).First());
			handCards.Add(cardsAvailableForHand.Where(card => card.value == indexedCardValues[highestStraightIndex - 3]).First());
			handCards.Add(cardsAvailableForHand.Where(card => card.value == indexedCardValues[highestStraightIndex - 4]).First());
		}
		else if (indexOfCardsBy3 != -1)
		{
			handValue = HandValueType.THREE_OF_A_KIND;

			handCards.AddRange(cardsAvailableForHand.Where(card => card.value == indexedCardValues[indexOfCardsBy3]).Take(3));
			// The two highest cards outside the triple; fewer given cards leave handCards short.
			handCards.AddRange(cardsAvailableForHand.Where(card => card.value != indexedCardValues[indexOfCardsBy3]).OrderByDescending( card => (int)card.value).Take(2));
		}
		else if (indexOfCardsBy2 != -1)
		{
			if (indexOfCardsBy2Bis != -1)
			{
				handValue = HandValueType.TWO_PAIR;

				handCards.AddRange(cardsAvailableForHand.Where(card => card.value == indexedCardValues[indexOfCardsBy2]).Take(2));
				handCards.AddRange(cardsAvailableForHand.Where(card => card.value == indexedCardValues[indexOfCardsBy2Bis]).Take(2));
				// A third, lower pair can supply this fifth card.
				handCards.Add(cardsAvailableForHand.Where(card => card.value != indexedCardValues[indexOfCardsBy2] && card.value != indexedCardValues[indexOfCardsBy2Bis]).OrderByDescending( card => (int)card.value).First());
			}
			else
			{
				handValue = HandValueType.ONE_PAIR;

				handCards.AddRange(cardsAvailableForHand.Where(card => card.value == indexedCardValues[indexOfCardsBy2]).Take(2));
				handCards.AddRange(cardsAvailableForHand.Where(card => card.value != indexedCardValues[indexOfCardsBy2]).OrderByDescending( card => (int)card.value).Take(3));
			}
		}
		else
		{
			handValue = HandValueType.HIGH_CARD;
			// The five highest cards by CardValue integer, fewer if fewer were given.
			handCards.AddRange(cardsAvailableForHand.OrderByDescending( card => (int)card.value).Take(5));
		}
	}
}
