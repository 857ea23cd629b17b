using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pile of chips on the table, stacked upward from the pile's origin.
/// </summary>
public class PileOfChips : MonoBehaviour_CustomBase {
	public float chipHeight = 0.1f;
	public float scaleSpeed = 8f;

	protected List<GameObject> chipsSpawned = new List<GameObject>();
	protected bool isScaling = false;
	protected Vector3 targetScale = Vector3.one;

	/// <summary>
	/// Replaces the pile with the chips of value: at least minimumNumberOfChips when chips can be
	/// broken into smaller ones, at most maxNumberOfChips.
	/// </summary>
	public void CreatePileOfChips(float value, List<CasinoCreditsManager.ChipConfiguration> chips, int minimumNumberOfChips, int maxNumberOfChips = int.MaxValue) {
		SpawnPileOfChips(CreatePileComposition(value, chips, maxNumberOfChips, minimumNumberOfChips));
	}

	/// <summary>
	/// Largest chips first; then, while the pile is short of its target (the maximum when none is
	/// given), the largest chip that has a smaller denomination is broken into the smaller chips,
	/// as long as the pile stays within the maximum. At most maxNumberOfChips are kept, largest
	/// first.
	/// </summary>
	public static List<CasinoCreditsManager.ChipConfiguration> CreatePileComposition(float value, List<CasinoCreditsManager.ChipConfiguration> chips, int maxNumberOfChips, int targetNumberOfChips = -1) {
		List<CasinoCreditsManager.ChipConfiguration> denominations = new List<CasinoCreditsManager.ChipConfiguration>(chips);
		denominations.Sort((a, b) => b.value.CompareTo(a.value));
		List<CasinoCreditsManager.ChipConfiguration> pile = Decompose(value, denominations);
		int target = targetNumberOfChips < 0 ? maxNumberOfChips : Mathf.Min(targetNumberOfChips, maxNumberOfChips);

		bool broken = true;
		while (pile.Count < target && broken) {
			broken = false;
			for (int i = 0; i < pile.Count && !broken; i++) {
				List<CasinoCreditsManager.ChipConfiguration> smaller = denominations.FindAll(chip => chip.value < pile[i].value);
				List<CasinoCreditsManager.ChipConfiguration> pieces = Decompose(pile[i].value, smaller);
				if (pieces.Count > 1 && pile.Count - 1 + pieces.Count <= maxNumberOfChips) {
					pile.RemoveAt(i);
					pile.AddRange(pieces);
					pile.Sort((a, b) => b.value.CompareTo(a.value));
					broken = true;
				}
			}
		}

		if (pile.Count > maxNumberOfChips) {
			pile.RemoveRange(maxNumberOfChips, pile.Count - maxNumberOfChips);
		}
		return pile;
	}

	/// <summary>
	/// Greedy split of value over denominations sorted largest first; what no chip covers is left
	/// out.
	/// </summary>
	protected static List<CasinoCreditsManager.ChipConfiguration> Decompose(float value, List<CasinoCreditsManager.ChipConfiguration> denominations) {
		List<CasinoCreditsManager.ChipConfiguration> pile = new List<CasinoCreditsManager.ChipConfiguration>();
		float rest = value;
		foreach (CasinoCreditsManager.ChipConfiguration chip in denominations) {
			while (chip.value > 0f && rest >= chip.value - 0.0001f) {
				pile.Add(chip);
				rest -= chip.value;
			}
		}
		return pile;
	}

	/// <summary>
	/// Replaces the pile's chips with one chip per configuration, each an instance of its prefab
	/// (an empty object when none) named after its value.
	/// </summary>
	public void SpawnPileOfChips(List<CasinoCreditsManager.ChipConfiguration> composition) {
		DestroyChipsInPile();
		for (int i = 0; i < composition.Count; i++) {
			CasinoCreditsManager.ChipConfiguration chip = composition[i];
			GameObject newChip = chip.prefab != null ? Instantiate(chip.prefab) as GameObject : new GameObject();
			newChip.name = chip.value.ToString("0.##");
			Transform chipTransform = newChip.transform;
			chipTransform.parent = _transform;
			chipTransform.localPosition = Vector3.up * chipHeight * i;
			chipTransform.localEulerAngles = Vector3.zero;
			chipTransform.localScale = Vector3.one;
			chipsSpawned.Add(newChip);
		}
	}

	public bool HasChipsSpawned() {
		return chipsSpawned.Count > 0;
	}

	public void DestroyChipsInPile() {
		for (int i = 0; i < chipsSpawned.Count; i++) {
			if (chipsSpawned[i] != null) {
				Destroy(chipsSpawned[i]);
			}
		}
		chipsSpawned.Clear();
	}

	/// <summary>
	/// Instant sets the scale; otherwise the pile eases to it over the next frames.
	/// </summary>
	public void AnimeScale(Vector3 scale, bool instant = false) {
		targetScale = scale;
		isScaling = !instant;
		if (instant) {
			_transform.localScale = scale;
		}
	}

	protected void Update() {
		if (isScaling) {
			Vector3 scale = Vector3.Lerp(_transform.localScale, targetScale, scaleSpeed * Time.deltaTime);
			if (Vector3.Distance(scale, targetScale) < 0.001f) {
				scale = targetScale;
				isScaling = false;
			}
			_transform.localScale = scale;
		}
	}
}
