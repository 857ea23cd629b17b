/*
 * Turns two-finger input from TouchInputManager into pinch events each frame: start when the
 * double input begins, update with the change in finger distance, stop on its last frame. While
 * exactly two touches are down it also disables a list of other behaviours, re-enabling them
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class PinchInput : MonoBehaviour_CustomBase {
	#region Pinch events
	public delegate void OnPinchStart();
	public event OnPinchStart onPinchStart;

	public delegate void OnPinchUpdate(float deltaFromBeginning);
	public event OnPinchUpdate onPinchUpdate;

	public delegate void OnPinchStop();
	public event OnPinchStop onPinchStop;
	#endregion

	#region Double input pluggin
	public List<MonoBehaviour> componentsToDisableOnDoubleTouch;
	#endregion

	#region Compute values
	protected float distanceAtPinchStart;
	/// <summary>
	/// Shorter screen side in pixels; dividing by it makes the pinch delta independent of
	/// resolution.
	/// </summary>
	public static float unitPixelDistance {
		get {
			return Mathf.Min( Screen.width, Screen.height );
		}
	}
	#endregion

	#region Algorithm parameters
	protected float lastMouseScrollWheelInput = 0;
	public float scrollMouseWheel_DeltaMultiplier = 1;
	#endregion

	protected void Update() {
		TouchInputManager.manager.UpdateInputs();

		#region Handle pinch update
		// Start of pinch event
		if( TouchInputManager.manager.isFirstFrameOfDoubleInput ) {
			// Measured from the recorded start positions, fixing the baseline for every update of
			// this pinch.
			distanceAtPinchStart = Vector2.Distance( TouchInputManager.manager.lastDoubleInputStartPosition_FirstTouch, TouchInputManager.manager.lastDoubleInputStartPosition_SecondTouch );

			// Send event
			if( onPinchStart != null ) {
				onPinchStart();
			}
		}

		// During pinch
		if( TouchInputManager.manager.hasDoubleInput ) {
			// Compute new distance
			float newDistance = Vector2.Distance( TouchInputManager.manager.cursorPosition_DoubleInput_FirstTouch, TouchInputManager.manager.cursorPosition_DoubleInput_SecondTouch );
			// Send distance
			if( onPinchUpdate != null ) {
				// Example: fingers moving from 200 to 500 px apart on a screen whose short side is
				// 1080 px report (500 - 200) / 1080 ≈ 0.28; closing the pinch gives negative
				// values.
				onPinchUpdate( (newDistance - distanceAtPinchStart) / unitPixelDistance );
			}
		}

		// Stop of pinch event
		if( TouchInputManager.manager.isLastFrameOfDoubleInput ) {
			// Send event
			if( onPinchStop != null ) {
				onPinchStop();
			}
		}
		#endregion

		#region Handle Pinch event on double input
		// Checked against Input.touchCount rather than TouchInputManager, and the components are
		// forced enabled on every frame without two touches, even ones disabled elsewhere.
		if( componentsToDisableOnDoubleTouch != null && componentsToDisableOnDoubleTouch.Count > 0 ) {
			// Apply on/off
			if( Input.touchCount == 2 ) {
				// Disable other components
				for( int i = 0; i < componentsToDisableOnDoubleTouch.Count; i++ ) {
					componentsToDisableOnDoubleTouch[i].enabled = false;
				}
			} else {
				// Re-enable other components
				for( int i = 0; i < componentsToDisableOnDoubleTouch.Count; i++) {
					componentsToDisableOnDoubleTouch[i].enabled = true;
				}
			}
		}
		#endregion
	}
}
