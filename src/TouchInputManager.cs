/*
 * Turns Unity's touches into shared state once per frame: input scripts call UpdateInputs, and
 * only the first call in a frame recomputes the double and single touch flags and positions.
 * Exactly two touches count as double input and exactly one as single, so three or more touches
 * clear both. The manager is created on first access and survives scene loads.
 */
using UnityEngine;

/// <summary>
/// Reads the touches once per frame and keeps the single- and double-touch state the input
/// scripts share. Created on first use.
/// </summary>
public class TouchInputManager : MonoBehaviour_CustomBase {
	protected static TouchInputManager _manager = null;

	public static TouchInputManager manager {
		get {
			if (_manager == null) {
				GameObject go = new GameObject();
				go.name = "TouchInputManager (AutoInstantiated)";
				_manager = go.AddComponent<TouchInputManager>();
			}
			return _manager;
		}
	}

	/// <summary>
	/// -1 matches no frame count, so the first call always reads the touches.
	/// </summary>
	protected int lastUpdatedFrame = -1;

	public bool hasDoubleInput { get; protected set; }
	public bool isFirstFrameOfDoubleInput { get; protected set; }
	public bool isLastFrameOfDoubleInput { get; protected set; }
	public Vector2 lastDoubleInputStartPosition_FirstTouch { get; protected set; }
	public Vector2 lastDoubleInputStartPosition_SecondTouch { get; protected set; }
	public Vector2 cursorPosition_DoubleInput_FirstTouch { get; protected set; }
	public Vector2 cursorPosition_DoubleInput_SecondTouch { get; protected set; }

	public bool hasSingleInput { get; protected set; }
	public bool isFirstFrameOfSingleInput { get; protected set; }
	public Vector2 cursorPosition_SingleInput { get; protected set; }
	public Vector2 deltaPosition_SingleInput { get; protected set; }

	protected void Awake() {
		if (_manager == null || _manager == this) {
			_manager = this;
			DontDestroyOnLoad(gameObject);
		} else {
			// Only the extra component is destroyed; its GameObject stays.
			Destroy(this);
		}
	}

	/// <summary>
	/// Safe to call from several scripts in one frame: only the first call reads the touches.
	/// </summary>
	public void UpdateInputs() {
		if (lastUpdatedFrame == Time.frameCount) {
			return;
		}
		lastUpdatedFrame = Time.frameCount;

		bool hadDoubleInput = hasDoubleInput;
		// Touch counts 1, 2, 2, 0 over four frames set isFirstFrameOfDoubleInput on the second
		// frame and isLastFrameOfDoubleInput on the fourth.
		hasDoubleInput = Input.touchCount == 2;
		isFirstFrameOfDoubleInput = hasDoubleInput && !hadDoubleInput;
		isLastFrameOfDoubleInput = !hasDoubleInput && hadDoubleInput;
		// Without double input the positions keep their last values, so on the last frame they
		// still hold where the two fingers were.
		if (hasDoubleInput) {
			cursorPosition_DoubleInput_FirstTouch = Input.GetTouch(0).position;
			cursorPosition_DoubleInput_SecondTouch = Input.GetTouch(1).position;
			if (isFirstFrameOfDoubleInput) {
				lastDoubleInputStartPosition_FirstTouch = cursorPosition_DoubleInput_FirstTouch;
				lastDoubleInputStartPosition_SecondTouch = cursorPosition_DoubleInput_SecondTouch;
			}
		}

		bool hadSingleInput = hasSingleInput;
		hasSingleInput = Input.touchCount == 1;
		isFirstFrameOfSingleInput = hasSingleInput && !hadSingleInput;
		// Reset each update, so the delta is zero whenever there is not exactly one touch.
		deltaPosition_SingleInput = Vector2.zero;
		if (hasSingleInput) {
			Touch touch = Input.GetTouch(0);
			cursorPosition_SingleInput = touch.position;
			// The platform delta is ignored on the frame the finger goes down, so a drag always
			// starts from zero movement.
			if (!isFirstFrameOfSingleInput) {
				deltaPosition_SingleInput = touch.deltaPosition;
			}
		}
	}
}
