using UnityEngine;

/// <summary>
/// Base of the project's scripts: caches the transform and the collider on first use. It declares
/// no Unity message, so every subclass keeps its own.
/// </summary>
public class MonoBehaviour_CustomBase : MonoBehaviour {
	protected Transform cachedTransform;
	protected Collider cachedCollider;

	public Transform _transform {
		get {
			if (cachedTransform == null) {
				cachedTransform = transform;
			}
			return cachedTransform;
		}
	}

	public Collider _collider {
		get {
			if (cachedCollider == null) {
				cachedCollider = GetComponent<Collider>();
			}
			return cachedCollider;
		}
	}
}
