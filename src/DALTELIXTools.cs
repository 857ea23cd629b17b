using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Small shared helpers.
/// </summary>
public static class DALTELIXTools {
	/// <summary>
	/// Fisher-Yates shuffle in place, drawn from UnityEngine.Random.
	/// </summary>
	public static void Shuffle<T>(List<T> list) {
		for (int i = list.Count - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			T swap = list[i];
			list[i] = list[j];
			list[j] = swap;
		}
	}

	/// <summary>
	/// The first count items (all with -1), one per line, or separated by commas when
	/// oneItemPerLine is false.
	/// </summary>
	public static string ListToString<T>(List<T> list, bool oneItemPerLine = true, int count = -1) {
		int itemCount = count < 0 ? list.Count : Mathf.Min(count, list.Count);
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < itemCount; i++) {
			if (i > 0) {
				builder.Append(oneItemPerLine ? "\n" : ", ");
			}
			builder.Append(list[i]);
		}
		return builder.ToString();
	}
}
