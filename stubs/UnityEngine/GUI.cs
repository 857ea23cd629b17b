// Stand-in for the Unity engine's immediate-mode GUI (GUILayout): it records the labels and
// buttons drawn each frame, and a button returns true on the frame the host clicks it.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUILayout
	{
		static List<string> drawing = new List<string>();
		static string clickText;

		/// <summary>What the last frame drew, in order: "gui: LABEL LINE" and "gui [BUTTON]".</summary>
		public static IList<string> lastFrame { get; private set; } = new List<string>();

		/// <summary>Host side: the button whose trimmed text matches returns true during the next frame.</summary>
		public static void Click(string buttonText) { clickText = buttonText.Trim(); }

		internal static void BeginFrame() { drawing = new List<string>(); }
		internal static void EndFrame() { lastFrame = drawing; clickText = null; }
		internal static void Reset() { drawing = new List<string>(); lastFrame = drawing; clickText = null; }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			string trimmed = text.Trim();
			drawing.Add("gui [" + trimmed + "]");
			if (clickText != null && clickText == trimmed) { clickText = null; return true; }
			return false;
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			foreach (string line in text.Split('\n')) if (line.Trim().Length > 0) drawing.Add("gui: " + line.Trim());
		}

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(string style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(string style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, string style) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void FlexibleSpace() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
	}
}
