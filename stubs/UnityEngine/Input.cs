// Stand-in for the Unity engine: input, time, screen, GUI and logging. The host sets the frame's
// input; the GUI records what each frame draws so that the host can print it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Return, Escape, BackQuote, Alpha1, Alpha2, E, Q, R, W, Y }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		internal static bool[] held = new bool[3], buttonPressed = new bool[3];
		internal static string typed = "";
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return buttonPressed[button]; }
	}

	public class Event
	{
		public KeyCode keyCode;
		public static Event current { get; internal set; } = new Event();
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600 in this stub, while Unity gives the current window size in pixels.
		/// </summary>
		public const int width = 800, height = 600;
	}

	public static class GUI
	{
		internal static List<string> drawn = new List<string>();
		static string nextControlName, focused = "";

		public static void Box(Rect position, string text) { drawn.Add("box " + position + " " + text.Replace("\n", " | ")); }

		// The focused field takes the text typed this frame.
		public static string TextField(Rect position, string text)
		{
			if (nextControlName == focused) text += Input.typed;
			nextControlName = null;
			drawn.Add("field " + position + " [" + text + "]");
			return text;
		}

		public static void SetNextControlName(string name) { nextControlName = name; }
		public static void FocusControl(string name) { focused = name; }
		public static void UnfocusWindow() { focused = ""; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
