/*
 * Shared base for the game tests. Each test instance gets its own report list and prefs file path,
 * and Dispose resets the static host so the next test starts clean. Host, the managers and
 * PlayerPrefs are static and shared, so parallel test runs are turned off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as Program does, with a fresh prefs file, and records what is reported.</summary>
public abstract class GameTest : System.IDisposable
{
	/// <summary>
	/// Each entry reads "kind: text", which is how tests match reports with Contains and EndsWith.
	/// </summary>
	protected readonly List<string> reports = new List<string>();
	protected readonly string prefsPath = System.IO.Path.GetTempFileName();

	protected GameTest()
	{
		// GetTempFileName creates an empty file, which is deleted so that the first StartGame
		// finds no saved prefs.
		System.IO.File.Delete(prefsPath);
		Host.echoReports = false;
		// Errors raised in game code fail the test instead of only being reported.
		Host.throwExceptions = true;
		Host.onReport += Record;
		// This flag is static and one test sets it, so it is cleared for each test.
		GoogleIAB.testPaysPurchases = false;
	}

	void Record(string kind, string text) { reports.Add(kind + ": " + text); }

	public void Dispose()
	{
		Host.onReport -= Record;
		Host.Reset();
		// PlayerPrefs is detached from the file before the file is deleted.
		PlayerPrefs.UseFile(null);
		System.IO.File.Delete(prefsPath);
	}

	protected void StartGame(int seed = 1, bool debug = false) { Game.Start(seed, prefsPath, debug); }

	protected string Do(params string[] commands)
	{
		// A refused command fails the test with its own text. The screen is rendered only after
		// all commands have run.
		foreach (string command in commands) Assert.True(Game.Execute(command), "command refused: " + command);
		return Game.Render();
	}

	/// <summary>From the main menu to the betting screen, the refill screen closed.</summary>
	protected string ToBetting() { return Do("click TitleScreen_StartGame", "wait 5", "click dailyRefillScreen/ScreenDispose"); }

	protected static UltimateHoldemPoker_GameManager Table { get { return UltimateHoldemPoker_GameManager.manager; } }

	/// <summary>The next hand deals these cards: hole, community, dealer ("AS_COEUR" ...).</summary>
	protected static void RigCards(string[] hole, string[] community, string[] dealer)
	{
		// Values and colors are parallel lists, matched index by index for each card.
		Table.useDebugCardSet = true;
		Table.debugHoleCards_Value = Values(hole); Table.debugHoleCards_Color = Colors(hole);
		Table.debugCommunityCards_Value = Values(community); Table.debugCommunityCards_Color = Colors(community);
		Table.debugDealerCards_Value = Values(dealer); Table.debugDealerCards_Color = Colors(dealer);
	}

	public static CardLogic Card(string card)
	{
		// The part before the underscore names the value and the part after it names the color. An
		// unknown name makes Enum.Parse throw.
		string[] parts = card.Split('_');
		return new CardLogic((CardLogic.CardColor)System.Enum.Parse(typeof(CardLogic.CardColor), parts[1]), (CardLogic.CardValue)System.Enum.Parse(typeof(CardLogic.CardValue), parts[0]));
	}
	static List<CardLogic.CardValue> Values(string[] cards) { return System.Array.ConvertAll(cards, c => Card(c).value).ToList(); }
	static List<CardLogic.CardColor> Colors(string[] cards) { return System.Array.ConvertAll(cards, c => Card(c).color).ToList(); }
}
