// Stand-in for the game engine (UnityEngine): PlayerPrefs, kept in memory and in the file FilePath (one "key TAB type TAB value" a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_FilePath;
		static bool s_Loaded;

		/// <summary>The file the values live in (the host sets it); null keeps them in memory only. Setting it drops
		/// the values in memory; the file is read on first use.</summary>
		public static string FilePath
		{
			get { return s_FilePath; }
			set
			{
				s_FilePath = value;
				s_Values.Clear();
				s_Loaded = false;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key) is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key) is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) is string s ? s : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static void Save()
		{
			Load();
			if (s_FilePath == null)
				return;
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in s_Values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
					: Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(s_FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(s_FilePath, sb.ToString());
		}

		static object Get(string key)
		{
			Load();
			return s_Values.TryGetValue(key, out object v) ? v : null;
		}

		static void Set(string key, object value)
		{
			Load();
			s_Values[key] = value;
			// Each Set writes the whole file straight away, whereas Unity keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}

		static void Load()
		{
			if (s_Loaded)
				return;
			s_Loaded = true;
			if (s_FilePath == null || !File.Exists(s_FilePath))
				return;
			foreach (string line in File.ReadAllLines(s_FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[0]), text = Unescape(parts[2]);
				if (parts[1] == "int")
					s_Values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[1] == "float")
					s_Values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else
					s_Values[key] = text;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
