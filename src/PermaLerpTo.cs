using UnityEngine;

/// <summary>
/// While lerpLocalPosition is set, eases the local position toward lerpLocalPositionTo each frame.
/// </summary>
public class PermaLerpTo : MonoBehaviour_CustomBase {
	public bool lerpLocalPosition = false;
	public Vector3 lerpLocalPositionTo;
	public float lerpSpeed = 10f;

	protected void Update() {
		if (lerpLocalPosition) {
			Vector3 position = Vector3.Lerp(_transform.localPosition, lerpLocalPositionTo, lerpSpeed * Time.deltaTime);
			if (Vector3.Distance(position, lerpLocalPositionTo) < 0.01f) {
				position = lerpLocalPositionTo;
			}
			_transform.localPosition = position;
		}
	}
}
