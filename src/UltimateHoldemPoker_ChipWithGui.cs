/*
 * A draggable chip that shows a bet amount. It records its local start position in Start, follows
 * the pointer while dragged, and snaps back with its collider re-enabled on release.
 */
using UnityEngine;

public class UltimateHoldemPoker_ChipWithGui : MonoBehaviour_CustomBase {

	public float			betValue		= 1;
	public UILabel			betLabel;
	public UISprite			betSprite;

	protected Vector3		originalPosition;

	protected void	Start() {
    	this.originalPosition = _transform.localPosition;
	}

	public void SetBetValue(float newBetValue) {
		this.betValue = newBetValue;
		if (this.betLabel == null) {
			this.betLabel = GetComponentInChildren<UILabel>();
		}
		if (this.betLabel != null) {
			// The label is rounded to a whole number, and only exact multiples are shortened: 2000
			// gives "2k", 3000000 gives "3m", while 1500 stays "1500".
			string labelText = this.betValue.ToString("0.");
			if (labelText.EndsWith("000000")) {
				labelText = (this.betValue * 0.000001f).ToString("0.") + "m";
			} else {
				if (labelText.EndsWith("000")) {
					 labelText = (this.betValue * 0.001f).ToString("0.") + "k";
				}
			}
			this.betLabel.text = labelText;
		}
	}

	public void SetSpriteName(string spriteName) {
		if (!string.IsNullOrEmpty(spriteName)) {
			if (this.betSprite == null) {
				this.betSprite = GetComponentInChildren<UISprite>();
			}
			if (this.betSprite != null) {
				this.betSprite.spriteName = spriteName;
			}
		}
	}
	
	public void		Reset() {
		_collider.enabled = true;
		this._transform.localPosition = this.originalPosition;
	}

	public void		OnPress(bool isDown) {
		if (isDown) {
			// With the collider disabled while the chip is held, raycasts no longer hit the chip
			// itself.
			_collider.enabled = false;
		} else {
			this.Reset();
		}
	}
	
	public void		OnDrag(Vector2 delta) {
		// Moves the chip to the pointer ray's origin with z forced to 0, converted into the
		// parent's local space. The delta is ignored.
		this._transform.localPosition = this._transform.parent.InverseTransformPoint(new Vector3(UICamera.currentRay.origin.x, UICamera.currentRay.origin.y, 0));
	}

}
