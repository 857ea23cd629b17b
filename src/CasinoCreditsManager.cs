using System;
using UnityEngine;

/// <summary>
/// The player's credits, kept in PlayerPrefs. One persistent instance, created on first use when
/// no scene holds one.
/// </summary>
public class CasinoCreditsManager : MonoBehaviour_CustomBase {
	public const string PLAYER_PREFS_KEY_CREDITS = "CASINO_CREDITS";
	public const string PLAYER_PREFS_KEY_CREDITS_BEST = "CASINO_CREDITS_BEST";

	[Serializable]
	public class ChipConfiguration {
		public float value;
		public string spriteName;
		public GameObject prefab;

		public ChipConfiguration(float value, string spriteName, GameObject prefab) {
			this.value = value;
			this.spriteName = spriteName;
			this.prefab = prefab;
		}
	}

	public delegate void OnCasinoCreditChanged(float newValue, bool isGreater);
	public static event OnCasinoCreditChanged onCasinoCreditChanged;

	private static CasinoCreditsManager _manager;
	public static CasinoCreditsManager manager {
		get {
			if (_manager == null) {
				_manager = new GameObject("CasinoCreditsManager (AutoInstantiated)").AddComponent<CasinoCreditsManager>();
			}
			return _manager;
		}
	}

	protected virtual void Awake() {
		if (_manager == null || _manager == this) {
			_manager = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Debug.LogError("More than one CasinoCreditsManager, destroying this one.");
			Destroy(this);
		}
	}

	/// <summary>
	/// 0 on first launch. Every change is saved and raises onCasinoCreditChanged; a new high also
	/// raises the best stack.
	/// </summary>
	public float credits {
		get {
			return PlayerPrefs.GetFloat(PLAYER_PREFS_KEY_CREDITS, 0f);
		}
		set {
			float oldValue = credits;
			PlayerPrefs.SetFloat(PLAYER_PREFS_KEY_CREDITS, value);
			if (value > credits_Best) {
				credits_Best = value;
			}
			if (onCasinoCreditChanged != null) {
				onCasinoCreditChanged(value, value > oldValue);
			}
		}
	}

	public float credits_Best {
		get {
			return PlayerPrefs.GetFloat(PLAYER_PREFS_KEY_CREDITS_BEST, 0f);
		}
		protected set {
			PlayerPrefs.SetFloat(PLAYER_PREFS_KEY_CREDITS_BEST, value);
		}
	}
}
