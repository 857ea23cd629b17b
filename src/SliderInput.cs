using UnityEngine;

/// <summary>
/// Turns drags around a world point into slider deltas scaled by a chosen radius.
/// </summary>
public class CircularSliderInput : SliderInput {
	public enum CircularInputType {
		INSIDE_OUTER_RADIUS,
		BETWEEN_INNER_AND_OUTER_RADIUSES,
		OUTSIDE_OUTER_RADIUS
	};

	public Camera cameraUsedForInputs = null;
	protected Camera cameraUsed {
		get {
			// Falls back to Camera.main when no camera is assigned.
			return cameraUsedForInputs != null ? cameraUsedForInputs : Camera.main;
		}
	}

	public Transform centerOfInputCircle;
	public CircularInputType circularInputType = CircularInputType.INSIDE_OUTER_RADIUS;
	[Range(0,100)]public float innerRadius = 1;
	[Range(0,100)]public float outerRadius = 2;

	public override float GetDeltaSliderValueForInputs( Vector2 position, Vector2 deltaPosition ) {
		float deltaSliderValue = 0; // this delta slider value is supposed to be in "degrees"
		if( deltaPosition != Vector2.zero ) {
			// Circular angle algorithm V2

			// Compute world space center position
			Vector3 circleCenterPosition = Vector3.zero;

			// Update circle center whether or not it's specified
			if( centerOfInputCircle != null ) {
				circleCenterPosition = centerOfInputCircle.position;
			} else {
				circleCenterPosition = Vector3.zero;
			}
			// This scale is measured at the resolved centre. It is the on-screen pixel length of
			// one world unit along the camera's right axis.
			float pixelAmountFor1UnitDeltaAroundCenter = Vector3.Distance( cameraUsed.WorldToScreenPoint(circleCenterPosition), cameraUsed.WorldToScreenPoint(circleCenterPosition + cameraUsed.transform.TransformDirection(Vector3.right)) );
			// Compute screen space Depth for equivalence between screen and world
			float depthForCircleCenterOnScreen = cameraUsed.WorldToScreenPoint(circleCenterPosition).z;

			// Compute relative distance to world space
			Vector3 previousLocalProjection = cameraUsed.ScreenToWorldPoint( new Vector3( position.x - deltaPosition.x, position.y - deltaPosition.y, depthForCircleCenterOnScreen ) );
			Vector3 currentLocalProjection = cameraUsed.ScreenToWorldPoint( new Vector3( position.x, position.y, depthForCircleCenterOnScreen ) );

			// Compute circular angle delta
			float circularAngleDelta = Mathf.Sign( Vector3.Dot( cameraUsed.transform.TransformDirection(Vector3.forward), Vector3.Cross( previousLocalProjection - circleCenterPosition, currentLocalProjection - circleCenterPosition) ) ) // This sign determine the direction of surrounding
				* Vector3.Angle( circleCenterPosition - previousLocalProjection, circleCenterPosition - currentLocalProjection ) // This angle determination is good too
				* Mathf.Deg2Rad
				* pixelAmountFor1UnitDeltaAroundCenter; // This multiplier convert delta from world space to screen space

			// Compute projectedAngle defined with the inner/outer radiuses
			switch( circularInputType ) {
			case CircularInputType.INSIDE_OUTER_RADIUS:
				deltaSliderValue = circularAngleDelta * outerRadius;
				break;
			case CircularInputType.BETWEEN_INNER_AND_OUTER_RADIUSES:
				deltaSliderValue = circularAngleDelta * (innerRadius + outerRadius) * .5f;
				break;
			case CircularInputType.OUTSIDE_OUTER_RADIUS:
				deltaSliderValue = circularAngleDelta * outerRadius;
				break;
			default:
				deltaSliderValue = 0;
				break;
			}
		}

		return deltaSliderValue;
	}

	public override bool IsInInputZone( Vector2 position ) {
		// Compute a point in world space which operates for projection's Z axis
		Vector3 circleCenterPosition = Vector3.zero;

		// Update circle center whether or not it's specified
		if( centerOfInputCircle != null ) {
			circleCenterPosition = centerOfInputCircle.position;
		} else {
			circleCenterPosition = Vector3.zero;
		}

		// Compute screen space Depth for equivalence between screen and world
		float depthForCircleCenterOnScreen = cameraUsed.WorldToScreenPoint(circleCenterPosition).z;

		// Compute relative distance to world space
		Vector3 currentLocalProjection = cameraUsed.ScreenToWorldPoint( new Vector3( position.x, position.y, depthForCircleCenterOnScreen ) );

		// Define distance from center
		float distanceFromCenter = Vector3.SqrMagnitude( circleCenterPosition - currentLocalProjection );

		// Check if input is in range depending whether or not inner/outer radiuses are set
		bool isInRange = false;
		switch( circularInputType ) {
		case CircularInputType.INSIDE_OUTER_RADIUS:
			// Compares squared distances, which avoids a square root. The radii are squared to
			// match.
			isInRange = distanceFromCenter <= outerRadius*outerRadius;
			break;
		case CircularInputType.BETWEEN_INNER_AND_OUTER_RADIUSES:
			isInRange = innerRadius*innerRadius <= distanceFromCenter && distanceFromCenter <= outerRadius*outerRadius;
			break;
		case CircularInputType.OUTSIDE_OUTER_RADIUS:
			isInRange = distanceFromCenter >= outerRadius*outerRadius;
			break;
		default:
			isInRange = false;
			break;
		}

		// Return deciding if point is in the right range
		return isInRange;
	}

	public override float GetInputAngleForPositiveDelta( Vector2 position ) {
		// Compute a point in world space which operates for projection's Z axis
		Vector3 circleCenterPosition = Vector3.zero;

		// Update circle center whether or not it's specified
		if( centerOfInputCircle != null ) {
			circleCenterPosition = centerOfInputCircle.position;
		} else {
			circleCenterPosition = Vector3.zero;
		}

		// Compute screen space Depth for equivalence between screen and world
		float depthForCircleCenterOnScreen = cameraUsed.WorldToScreenPoint(circleCenterPosition).z;

		// Compute relative distance to world space
		Vector3 zeroDegreeDirection = cameraUsed.transform.TransformDirection(Vector3.right);
		Vector3 currentLocalProjection = cameraUsed.ScreenToWorldPoint( new Vector3( position.x, position.y, depthForCircleCenterOnScreen ) );

		// Compute delta depending on projection's Z axis
		float deltaAngle = Mathf.Sign( Vector3.Dot( cameraUsed.transform.TransformDirection(Vector3.forward), Vector3.Cross( zeroDegreeDirection, currentLocalProjection - circleCenterPosition) ) ) // This sign determine the direction of surrounding
			* Vector3.Angle( zeroDegreeDirection, currentLocalProjection - circleCenterPosition ); // This angle determination is good too

		// The angle is signed against the camera's right axis, and the 90 is added so that right
		// maps to 90.
		return deltaAngle + 90f;
	}
}

public class HorizontalSliderInput : SliderInput {
	public float borderSizeFromBottom;

	/// <summary>
	/// Only drags below the bottom border count. A value in (0, 1] is a fraction of screen height,
	/// and any other value is pixels. On a 1000 px screen, 0.2 means y &lt; 200.
	/// </summary>
	public override float GetDeltaSliderValueForInputs( Vector2 position, Vector2 deltaPosition ) {
		float deltaSliderValue = 0; // this delta slider value is supposed to be a scale multiplier "degrees"
		// Check if input is valid and not canceled by borders
		if( position.y < (Mathf.RoundToInt( borderSizeFromBottom > 0 && borderSizeFromBottom <= 1 ? borderSizeFromBottom * Screen.height : borderSizeFromBottom )) ) {
			deltaSliderValue += deltaPosition.x;
		}
		return deltaSliderValue;
	}

	public override bool IsInInputZone( Vector2 position ) {
		return true; // We don't need it for an horizontal slider, global input is enough
	}
}

/// <summary>
/// A value driven by single-touch drags: a drag that starts in the input zone adds the derived
/// class's delta to sliderValue every frame it moves.
/// </summary>
public abstract class SliderInput : MonoBehaviour_CustomBase {
	public float sliderValue = 0f;
	protected bool isDragging = false;

	public abstract float GetDeltaSliderValueForInputs( Vector2 position, Vector2 deltaPosition );

	public abstract bool IsInInputZone( Vector2 position );

	/// <summary>
	/// The screen direction, in degrees, of a drag that increases the value: 0 is a drag to the
	/// right.
	/// </summary>
	public virtual float GetInputAngleForPositiveDelta( Vector2 position ) {
		return 0f;
	}

	protected void Update() {
		TouchInputManager.manager.UpdateInputs();
		if( TouchInputManager.manager.isFirstFrameOfSingleInput ) {
			isDragging = IsInInputZone( TouchInputManager.manager.cursorPosition_SingleInput );
		} else if( !TouchInputManager.manager.hasSingleInput ) {
			isDragging = false;
		}
		if( isDragging && TouchInputManager.manager.deltaPosition_SingleInput != Vector2.zero ) {
			sliderValue += GetDeltaSliderValueForInputs( TouchInputManager.manager.cursorPosition_SingleInput, TouchInputManager.manager.deltaPosition_SingleInput );
		}
	}
}
