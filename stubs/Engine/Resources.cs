// Stand-in for the game engine (UnityEngine): Resources (registered prefabs and assets, text files from src/Resources) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string m_Text;

		public TextAsset(string text) { m_Text = text; }

		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		static string s_Folder;

		/// <summary>The folder of data files (src/Resources): the program's
		/// Resources folder (copied beside it by the build), else found by walking up from there and the current folder.</summary>
		public static string Folder
		{
			get
			{
				if (s_Folder == null && Directory.Exists(Path.Combine(AppContext.BaseDirectory, "Resources")))
					s_Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (s_Folder == null)
					foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
						for (DirectoryInfo d = new DirectoryInfo(start); d != null && s_Folder == null; d = d.Parent)
							if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources")))
								s_Folder = Path.Combine(d.FullName, "src", "Resources");
				return s_Folder;
			}
		}

		/// <summary>Registers an asset under a path; a GameObject becomes a prefab.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject)
				Player.MakePrefab((GameObject)asset);
			s_Assets[path] = asset;
		}

		/// <summary>A registered asset; else a TextAsset from Folder/path.* ; else a blank AudioClip, Texture2D or
		/// AnimationClip named after the path; else null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (s_Assets.TryGetValue(path, out Object asset) && asset && systemTypeInstance.IsInstanceOfType(asset))
				return asset;
			string name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
			{
				string file = Find(path);
				return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = name };
			}
			string key = path + "\n" + systemTypeInstance.Name;
			if (s_Assets.TryGetValue(key, out asset) && asset)
				return asset;
			if (systemTypeInstance == typeof(AudioClip))
				asset = new AudioClip();
			else if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture))
				asset = new Texture2D(64, 64);
			else if (systemTypeInstance == typeof(AnimationClip))
				asset = new AnimationClip();
			else
				return null;
			asset.name = name;
			s_Assets[key] = asset;
			return asset;
		}

		static string Find(string path)
		{
			string dir = Folder == null ? null : Path.GetDirectoryName(Path.Combine(Folder, path));
			if (dir == null || !Directory.Exists(dir))
				return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(path) + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
					return f;
			return null;
		}
	}
}
