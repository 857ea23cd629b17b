/*
 * Card identity made of a suit color and a rank, compared by value so that two instances of the
 * same card are equal and share a hash code.
 */
using System;
using UnityEngine;


[Serializable]
public class CardLogic {
	public enum CardColor {
		TREFLE,
		CARREAU,
		COEUR,
		PIQUE
	}
	public enum CardValue {
		DEUX = 2,
		TROIS = 3,
		QUATRE = 4,
		CINQ = 5,
		SIX = 6,			
		SEPT = 7,
		HUIT = 8,
		NEUF = 9,
		DIX = 10,
		VALET = 11,
		DAME = 12,
		ROI = 13,
		AS = 15,
		JOKER = 100
	}

	public CardColor color { get; protected set; }
	public CardValue value { get; protected set; }
	
	public CardLogic(CardColor cardColor, CardValue cardValue) {
		color = cardColor;
		value = cardValue;
	}

	public override bool Equals(object obj) {
		// A null or non-CardLogic argument fails the type test and returns false.
		if (obj is CardLogic) {
			CardLogic cardLogic = obj as CardLogic;
			if ((cardLogic.color == color) && (cardLogic.value == value)) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	public override int GetHashCode() {
		// Combines color then value with the 17 and 23 multipliers in unchecked arithmetic, so
		// overflow wraps instead of throwing, and equal cards always hash alike.
		int result = 17;
		int prime2 = 23;
		unchecked {
			result = result * prime2 + this.color.GetHashCode();
			result = result * prime2 + this.value.GetHashCode();
		}
		return result;
	}

	public override string ToString() {
		return string.Format("[" + this.GetType().ToString() + ": color={0}, value={1}]", color, value);
	}
}
