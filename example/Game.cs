// The engine's part for the player: starts the game, takes the typed commands as clicks, keys
// and waits, runs the frames and prints what is on screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// State lives in Host and the scene; Program calls Start once, then Execute and Render for each
/// typed line.
/// </summary>
public static class Game
{
	/// <summary>
	/// FrameTime is the step of every frame run here; CommandTime is how long a command other than
	/// wait keeps the game running.
	/// </summary>
	public const float FrameTime = 0.05f;
	public const float CommandTime = 0.1f;

	/// <summary>Resets the engine, then registers the levels and loads the main menu.</summary>
	public static void Start(int? seed, string prefsPath, bool debugOverlay)
	{
		Host.Reset();
		// Seeded only when a seed was given, so the same seed and commands replay the same deals.
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		PlayerPrefs.UseFile(prefsPath);
		Scenes.debugOverlay = debugOverlay;
		// Levels must be registered before LoadLevelNow can build the main menu. The run that
		// follows lets its first frames happen before the first Render.
		Scenes.Register();
		Host.LoadLevelNow(Scenes.MainMenuLevel);
		Host.Run(CommandTime, FrameTime);
	}

	/// <summary>Runs one command and the frames of its time; false when it named nothing active.</summary>
	public static bool Execute(string line)
	{
		// At most two parts, the command word and the rest: "drop dragableChip1
		// anteBet_NGuiEvents" splits into "drop" and "dragableChip1 anteBet_NGuiEvents". A blank
		// line runs nothing and still counts as done.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		// Only wait replaces this default.
		float duration = CommandTime;
		bool done = true;
		switch (words[0])
		{
			case "click":
				GameObject button = Find(argument, go => go.GetComponent<ExampleButton>() != null);
				if (button == null) done = false; else button.GetComponent<ExampleButton>().onClick();
				break;
			case "drop":
				// Needs exactly two names, chip then zone. Any other count leaves both lookups
				// null and the command fails.
				string[] names = argument.Split(' ');
				GameObject chip = names.Length == 2 ? Find(names[0], go => go.GetComponent<UltimateHoldemPoker_ChipWithGui>() != null) : null;
				GameObject zone = names.Length == 2 ? Find(names[1], go => go.GetComponent<NGuiMessageDelegate>() != null) : null;
				if (chip == null || zone == null) { done = false; break; }
				// Replays what a player's drag sends: press, drag by the offset from chip to zone,
				// drop on the zone, release. The ray is set before OnDrag so the chip sees the
				// pointer over the zone.
				chip.SendMessage("OnPress", true);
				UICamera.currentRay = new Ray(zone.transform.position, Vector3.forward);
				chip.SendMessage("OnDrag", (Vector2)(zone.transform.position - chip.transform.position));
				zone.SendMessage("OnDrop", chip);
				chip.SendMessage("OnPress", false);
				break;
			case "key":
				if (argument != "escape") { done = false; break; }
				Input.PressKey(KeyCode.Escape);
				break;
			case "gui":
				// Only a button drawn in the last IMGUI frame can be clicked.
				done = GUILayout.lastFrame.Contains("gui [" + argument + "]");
				if (done) GUILayout.Click(argument);
				break;
			case "wait":
				// An unparsable or negative time fails the command.
				done = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out duration) && duration >= 0;
				break;
			default:
				done = false;
				break;
		}
		if (!done)
		{
			Console.Error.WriteLine("nothing active answers: " + line.Trim());
			return false;
		}
		// Math.Max keeps at least one frame, so "wait 0" still advances the game.
		Host.Run(Math.Max(duration, FrameTime), FrameTime);
		return true;
	}

	/// <summary>The first active object whose path is NAME or ends with /NAME.</summary>
	public static GameObject Find(string name, Predicate<GameObject> kind)
	{
		// The first match in traversal order wins, so a short name such as ScreenDispose reaches
		// the one on whichever screen is active.
		foreach (KeyValuePair<string, GameObject> node in ActiveObjects())
			if ((node.Key == name || node.Key.EndsWith("/" + name)) && kind(node.Value)) return node.Value;
		return null;
	}

	/// <summary>
	/// Depth-first in scene order: roots and children are pushed in reverse so they pop first to
	/// last. Paths join names with "/". An inactive object hides its whole subtree. A pile's chips
	/// are not walked, since Render prints them on the pile's own line.
	/// </summary>
	static IEnumerable<KeyValuePair<string, GameObject>> ActiveObjects()
	{
		Stack<KeyValuePair<string, GameObject>> stack = new Stack<KeyValuePair<string, GameObject>>();
		List<GameObject> roots = new List<GameObject>(Host.rootObjects);
		for (int i = roots.Count - 1; i >= 0; i--) stack.Push(new KeyValuePair<string, GameObject>(roots[i].name, roots[i]));
		while (stack.Count > 0)
		{
			KeyValuePair<string, GameObject> node = stack.Pop();
			if (!node.Value.activeInHierarchy) continue;
			yield return node;
			if (node.Value.GetComponent<PileOfChips>() != null) continue;
			Transform t = node.Value.transform;
			for (int i = t.childCount - 1; i >= 0; i--) stack.Push(new KeyValuePair<string, GameObject>(node.Key + "/" + t.GetChild(i).name, t.GetChild(i).gameObject));
		}
	}

	/// <summary>The screen as text: labels, sprites, piles, ad zones, clickable objects, then the overlay.</summary>
	public static string Render()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "== {0} t={1:0.00}", Application.loadedLevelName, Time.time));
		foreach (KeyValuePair<string, GameObject> node in ActiveObjects())
		{
			GameObject go = node.Value;
			PileOfChips pile = go.GetComponent<PileOfChips>();
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			// A pile is shown only once its chips are spawned and while its x scale is at least
			// 0.01, so a pile shrunk to nothing drops off the screen.
			if (pile != null && pile.HasChipsSpawned() && go.transform.localScale.x >= 0.01f)
			{
				List<string> chips = new List<string>();
				foreach (Transform chip in go.transform) chips.Add(chip.name);
				screen.AppendLine(node.Key + ": " + string.Join(" ", chips));
			}
			if (label != null) screen.AppendLine(node.Key + ": " + label.text);
			if (sprite != null) screen.AppendLine(node.Key + ": " + sprite.spriteName);
			if (go.GetComponent<AdBannerZone>() != null) screen.AppendLine(node.Key + ": ad banner");
			// Bracketed paths mark what click and drop can name.
			if (go.GetComponent<ExampleButton>() != null || go.GetComponent<UltimateHoldemPoker_ChipWithGui>() != null || go.GetComponent<NGuiMessageDelegate>() != null)
				screen.AppendLine("[" + node.Key + "]");
		}
		foreach (string line in GUILayout.lastFrame) screen.AppendLine(line);
		return screen.ToString();
	}
}
