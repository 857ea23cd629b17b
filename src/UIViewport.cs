using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it use the specified target's rectangle as a viewport.
/// Both the target camera and the source camera need to be orthographic.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		// With no source camera set, the main camera's projection defines the rectangle.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Get the source camera's rect coordinates in screen space
			Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Calculate the rectangle
			Rect rect = new Rect(
				a.x / Screen.width,
				b.y / Screen.height,
				(b.x - a.x) / Screen.width,
				(a.y - b.y) / Screen.height);

			// Ortho size scales with the viewport's height fraction, so content keeps its
			// on-screen scale: with fullSize 1 and a rectangle spanning 40% of the screen height,
			// size becomes 0.4.
			float s = fullSize * rect.height;

			// Assigning only on change avoids redundant camera updates every frame, including in
			// edit mode.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != s) mCam.orthographicSize = s;
		}
	}
}
