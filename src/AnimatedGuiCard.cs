/*
 * Base for cards drawn as GUI widgets: subclasses supply reveal, hide and highlight behaviour,
 * while this class moves a card between its off-game position positionFrom and its in-game
 * position positionTo through a PermaLerpTo component. Each move method does nothing if
 * permaLerpTo is unassigned.
 */
using UnityEngine;

public abstract class AnimatedGuiCard : MonoBehaviour_CustomBase {
	public CardLogic cardLogic { get; protected set; }
	public Vector3 positionFrom;
	public Vector3 positionTo;
	public PermaLerpTo permaLerpTo;

	public abstract void SetCardLogic(CardLogic newCardLogic, bool revealed = false);

	public abstract void Reveal();
	public abstract void InstantReveal();
	public abstract void Hide();
	public abstract void Highlight();
	public abstract void InstantHighlight();
	public abstract void Downlight();
	public abstract void InstantDownlight();
	public abstract void Normallight();
	public abstract void InstantNormallight();

	public void MoveFromGame() {
		// The card snaps to the in-game spot first and only then gets positionFrom as its lerp
		// target, so it always starts the outward trip from positionTo even if it was mid-move.
		if (permaLerpTo != null) {
			permaLerpTo._transform.localPosition = positionTo;
			permaLerpTo.lerpLocalPosition = true;
			permaLerpTo.lerpLocalPositionTo = positionFrom;
		}
	}

	public void InstantMoveFromGame() {
		if (permaLerpTo != null) {
			permaLerpTo.lerpLocalPosition = true;
			permaLerpTo.lerpLocalPositionTo = positionFrom;
			permaLerpTo._transform.localPosition = positionFrom;
		}
	}

	public void MoveToGame() {
		if (permaLerpTo != null) {
			permaLerpTo._transform.localPosition = positionFrom;
			permaLerpTo.lerpLocalPosition = true;
			permaLerpTo.lerpLocalPositionTo = positionTo;
		}
	}

	public void InstantMoveToGame() {
		if (permaLerpTo != null) {
			permaLerpTo.lerpLocalPosition = true;
			permaLerpTo.lerpLocalPositionTo = positionTo;
			permaLerpTo._transform.localPosition = positionTo;
		}
	}
}
