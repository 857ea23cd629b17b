// Stand-in for the NGUI interface kit: widgets (UILabel text, UISprite sprite name, colour),
// UICamera's current ray, position / rotation tweens on the engine stand-in's clock, and
// Localization reading Resources/Localization.txt beside the program.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public static class UICamera
{
	/// <summary>The ray under the pointer that the host last set.</summary>
	public static Ray currentRay;
}

/// <summary>Plays once from "from" to "to" over duration after delay, linearly, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	float startTime;
	bool started;

	public void ResetToBeginning()
	{
		started = false;
		Sample(0f);
	}

	public void PlayForward() { enabled = true; }

	protected void Update()
	{
		if (!started) { started = true; startTime = Time.time + delay; }
		if (Time.time < startTime) return;
		float factor = duration > 0f ? Mathf.Clamp01((Time.time - startTime) / duration) : 1f;
		Sample(factor);
		if (factor >= 1f) enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) { transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor); }
}

/// <summary>"KEY,English" header, then one "KEY,text" line per key; an unknown key gives the key.</summary>
public static class Localization
{
	static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			string path = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Localization.txt");
			string[] lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
			for (int i = 1; i < lines.Length; i++)
			{
				int comma = lines[i].IndexOf(',');
				if (comma > 0) texts[lines[i].Substring(0, comma)] = lines[i].Substring(comma + 1).Replace("\\n", "\n");
			}
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
