/*
 * Boots a chosen scene and turns each typed line into an action on it, returning the text to
 * print. Boot reads `--scene`/`--prefs` pairs, resets the player, points PlayerPrefs at the prefs
 * file and loads either the hami scene or the game scene. Run splits a line into a command and an
 * argument; `click` and `show` reach objects through Find, which walks the live roots by name.
 * `show` also empties the list of played sounds, so each sound is reported once.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: boots the scene and answers the typed commands, one a line.
/// </summary>
public static class Shell
{
	/// <summary>Set by the start: `wait` lets that much real time pass, frame by frame (tests run the frames at once).</summary>
	public static bool RealTime;

	public static void Boot(params string[] args)
	{
		string scene = "game";
		string prefs = "game.prefs";
		// Each flag takes the next argument as its value, so a trailing flag with no value is
		// ignored and unknown arguments are skipped.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--scene") scene = args[++i];
			else if (args[i] == "--prefs") prefs = args[++i];
		}
		Player.Reset();
		// A relative prefs path is resolved against the current directory at boot.
		PlayerPrefs.FilePath = Path.GetFullPath(prefs);
		if (scene == "hami")
			Player.Load(HamiScene.Make);
		else
			Player.Load(SceneBuilder.Make);
	}

	/// <summary>Runs one command and returns what it prints.</summary>
	public static string Run(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		string cmd = space < 0 ? line : line.Substring(0, space);
		// Only the first space splits the line, so a path like "UI Root/Anchor" keeps its inner
		// space.
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (cmd)
		{
		case "":
			return "";
		case "wait":
			// Invariant culture makes "0.5" parse the same under any system locale.
			float seconds = float.Parse(arg, CultureInfo.InvariantCulture);
			if (RealTime)
				WaitInRealTime(seconds);
			else
				Player.Run(seconds);
			return "";
		case "click":
			return Click(arg);
		case "show":
			return Show(arg);
		case "prefs":
			PlayerPrefs.Save();
			return File.Exists(PlayerPrefs.FilePath) ? File.ReadAllText(PlayerPrefs.FilePath) : "";
		case "gui":
			GUILayout.Press(arg);
			// One frame is stepped after the press, before the button labels are read.
			Player.Step();
			return "buttons: " + string.Join(" | ", GUILayout.Buttons) + "\n";
		case "key":
			// The key name ignores case, so "space" gives KeyCode.Space.
			Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			Player.Step();
			return "";
		case "quit":
			Application.Quit();
			return "";
		default:
			return "unknown command: " + cmd + " (wait SECONDS, click PATH, show [PATH], prefs, gui LABEL, key NAME, quit)\n";
		}
	}

	/// <summary>Runs the frames of these seconds, each once its moment of real time has come.</summary>
	static void WaitInRealTime(float seconds)
	{
		DateTime start = DateTime.Now;
		// Rounded to whole frames: with a frame time of 0.02 s, `wait 1` runs 50 frames.
		int frames = (int)Math.Round(seconds / Player.FrameTime);
		for (int i = 1; i <= frames; i++)
		{
			Player.Step();
			// Each frame's due time is measured from the start, so a slow frame is made up by
			// skipping later sleeps instead of adding drift.
			TimeSpan early = start.AddSeconds(i * Player.FrameTime) - DateTime.Now;
			if (early > TimeSpan.Zero)
				Thread.Sleep(early);
		}
	}

	/// <summary>The live object at a path of names joined by '/' (a name may end in [N]), or null.</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		foreach (GameObject root in Player.Roots)
		{
			// Several roots may share the first name; each is tried until the whole path resolves.
			if (root.name != names[0])
				continue;
			Transform t = root.transform;
			for (int i = 1; i < names.Length && t != null; i++)
			{
				// "Name[N]" picks the Nth (from 0) child of that name, for copies that share one.
				string name = names[i];
				int nth = 0;
				int open = name.LastIndexOf('[');
				// For "Item[2]", nth becomes 2 and the name becomes "Item". A leading '[' or a
				// non-number leaves the name whole, with nth 0.
				if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out nth))
					name = name.Substring(0, open);
				Transform next = null;
				foreach (Transform child in t)
				{
					// nth counts down only on matching names, so 0 picks the first match.
					if (child.name == name && nth-- == 0) { next = child; break; }
				}
				t = next;
			}
			if (t != null)
				return t.gameObject;
		}
		return null;
	}

	static string Click(string path)
	{
		GameObject go = Find(path);
		if (go == null || !go.activeInHierarchy)
			return "refused: no active object " + path + "\n";
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
			return "refused: button disabled " + path + "\n";
		// OnClick is sent first, then OnMouseDown. An object without a receiver is not an error.
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		return "";
	}

	static string Show(string path)
	{
		StringBuilder sb = new StringBuilder();
		if (path.Length > 0)
		{
			GameObject go = Find(path);
			if (go == null)
				return "no object " + path + "\n";
			Describe(go.transform, 0, sb);
		}
		else
		{
			foreach (GameObject root in Player.Roots)
				Describe(root.transform, 0, sb);
		}
		if (AudioSource.Played.Count > 0)
		{
			sb.Append("played: ").Append(string.Join(", ", AudioSource.Played)).Append('\n');
			AudioSource.Played.Clear();
		}
		return sb.ToString();
	}

	static void Describe(Transform t, int depth, StringBuilder sb)
	{
		// An inactive object is left out together with its whole subtree.
		if (!t.gameObject.activeSelf)
			return;
		sb.Append(' ', depth * 2).Append(t.name);
		UILabel label = t.GetComponent<UILabel>();
		// A disabled label or sprite is not printed, but the object's line still is.
		if (label != null && label.enabled)
			sb.Append(" label=\"").Append(label.text).Append('"');
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled)
			sb.Append(" sprite=").Append(sprite.spriteName);
		UIButton button = t.GetComponent<UIButton>();
		if (button != null)
			sb.Append(" button=").Append(button.isEnabled ? "on" : "off");
		UIPanel panel = t.GetComponent<UIPanel>();
		if (panel != null)
			sb.Append(" alpha=").Append(panel.alpha.ToString("0.00", CultureInfo.InvariantCulture));
		sb.Append('\n');
		foreach (Transform child in t)
			Describe(child, depth + 1, sb);
	}
}
