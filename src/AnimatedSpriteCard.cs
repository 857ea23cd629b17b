/*
 * Shows a card on an NGUI sprite by swapping the sprite name between the face and the back, and
 * tints the sprite for the light states. Revealing is always instant. Every light method goes
 * through LightTo, which either sets the colour at once or starts a fade that Update steps each
 * frame; lightTime at -1 means no fade is running.
 */
using UnityEngine;

/// <summary>
/// A GUI card shown by an NGUI sprite: the face sprite "VALUE_COLOUR" (e.g. AS_COEUR) once
/// revealed, "back" while hidden. The light states tint the sprite.
/// </summary>
public class AnimatedSpriteCard : AnimatedGuiCard {
	public const string BACK_SPRITE_NAME = "back";

	public UISprite sprite;
	public Color normalColor = new Color(0.85f, 0.85f, 0.85f);
	public Color highlightColor = Color.white;
	public Color downlightColor = new Color(0.4f, 0.4f, 0.4f);
	public float lightDuration = 0.25f;

	protected Color lightFrom;
	protected Color lightTo;
	protected float lightTime = -1f;

	protected UISprite cardSprite {
		get {
			if (sprite == null) {
				sprite = GetComponentInChildren<UISprite>();
			}
			return sprite;
		}
	}

	public override void SetCardLogic(CardLogic newCardLogic, bool revealed = false) {
		cardLogic = newCardLogic;
		if (revealed) {
			InstantReveal();
		} else {
			Hide();
		}
	}

	public override void Reveal() {
		InstantReveal();
	}

	public override void InstantReveal() {
		// Without card logic the sprite keeps whatever name it had.
		if (cardSprite != null && cardLogic != null) {
			cardSprite.spriteName = cardLogic.value.ToString() + "_" + cardLogic.color.ToString();
		}
	}

	public override void Hide() {
		if (cardSprite != null) {
			cardSprite.spriteName = BACK_SPRITE_NAME;
		}
	}

	public override void Highlight() { LightTo(highlightColor, false); }
	public override void InstantHighlight() { LightTo(highlightColor, true); }
	public override void Downlight() { LightTo(downlightColor, false); }
	public override void InstantDownlight() { LightTo(downlightColor, true); }
	public override void Normallight() { LightTo(normalColor, false); }
	public override void InstantNormallight() { LightTo(normalColor, true); }

	protected void LightTo(Color color, bool instant) {
		if (cardSprite == null) {
			return;
		}
		// A zero or negative duration sets the colour at once, so Update never divides by a zero
		// duration.
		if (instant || lightDuration <= 0f) {
			lightTime = -1f;
			cardSprite.color = color;
		} else {
			// The fade starts from the current colour, so a light state asked mid-fade continues
			// from wherever the previous fade had reached.
			lightFrom = cardSprite.color;
			lightTo = color;
			lightTime = 0f;
		}
	}

	protected void Update() {
		if (lightTime >= 0f && cardSprite != null) {
			lightTime += Time.deltaTime;
			// With lightDuration 0.25 and a 0.1 s frame, lightTime 0.1 gives t = 0.4; Lerp clamps
			// t at 1, so the last frame lands exactly on lightTo before the fade stops.
			cardSprite.color = Color.Lerp(lightFrom, lightTo, lightTime / lightDuration);
			if (lightTime >= lightDuration) {
				lightTime = -1f;
			}
		}
	}
}
