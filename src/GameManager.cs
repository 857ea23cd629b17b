using UnityEngine;

/// <summary>
/// Base of a game's manager: the first instance becomes the static manager, and Start runs Init.
/// </summary>
public class GameManager : MonoBehaviour_CustomBase {
	public static GameManager manager { get; protected set; }

	protected virtual void Awake() {
		if (manager == null) {
			manager = this;
		} else {
			Debug.LogError("More than one GameManager, destroying this one.");
			Destroy(this);
		}
	}

	protected virtual void Start() {
		Init();
	}

	/// <summary>
	/// The game's own set-up, once every script has run its Awake.
	/// </summary>
	protected virtual void Init() {
	}

	protected virtual void Update() {
	}

	protected virtual void FixedUpdate() {
	}

	protected virtual void LateUpdate() {
	}
}
