// Stand-in for the game engine (UnityEngine): Time, Debug, Application, SystemInfo, Input, GUILayout and the attributes.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_RealTime;

		/// <summary>Game time at the start of this frame (scaled).</summary>
		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get; internal set; } = Player.FrameTime;
		/// <summary>The frame's time ignoring timeScale (for tweens that ignore it).</summary>
		public static float unscaledDeltaTime { get; internal set; } = Player.FrameTime;
		/// <summary>Unscaled time of the simulated frames (not the wall clock), so runs repeat.</summary>
		public static float realtimeSinceStartup { get { return (float)s_RealTime; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	/// <summary>Writes to standard error.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown,
	}

	public static class Application
	{
		/// <summary>Set by Quit().</summary>
		public static bool HasQuit { get; internal set; }
		/// <summary>The device's language: the user's culture (LANG), English where it has no member here.</summary>
		public static SystemLanguage systemLanguage { get; set; } = Enum.TryParse(
			System.Globalization.CultureInfo.CurrentUICulture.Parent.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.English;
		public static bool isEditor { get { return false; } }

		public static void Quit() { HasQuit = true; }
	}

	public static class SystemInfo
	{
		/// <summary>The device's id (DEVICE_ID), by default a fixed id made from the machine and user names.</summary>
		public static string deviceUniqueIdentifier { get; set; } = Environment.GetEnvironmentVariable("DEVICE_ID") ?? Convert.ToHexString(
			SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Home = 278, Menu = 319,
	}

	public static class Input
	{
		static HashSet<KeyCode> s_Pending = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

		/// <summary>GetKeyDown(key) is true during the next frame.</summary>
		public static void Press(KeyCode key) { s_Pending.Add(key); }

		internal static void BeginFrame()
		{
			s_Down = s_Pending;
			s_Pending = new HashSet<KeyCode>();
		}

		internal static void EndFrame() { s_Down.Clear(); }
		internal static void Clear() { s_Pending.Clear(); s_Down.Clear(); }
	}

	public static class GUILayout
	{
		static HashSet<string> s_Pending = new HashSet<string>(), s_Pressed = new HashSet<string>();
		static List<string> s_Drawing = new List<string>();

		/// <summary>Labels of the buttons drawn in the last OnGUI pass.</summary>
		public static IReadOnlyList<string> Buttons { get; private set; } = new List<string>();

		/// <summary>During the next OnGUI pass, Button(label) returns true.</summary>
		public static void Press(string label) { s_Pending.Add(label); }

		public static bool Button(string text)
		{
			s_Drawing.Add(text);
			return s_Pressed.Contains(text);
		}

		internal static void BeginPass()
		{
			s_Pressed = s_Pending;
			s_Pending = new HashSet<string>();
			s_Drawing = new List<string>();
		}

		internal static void EndPass()
		{
			Buttons = s_Drawing;
			s_Pressed.Clear();
		}

		internal static void Clear()
		{
			s_Pending.Clear();
			s_Pressed.Clear();
			Buttons = s_Drawing = new List<string>();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
