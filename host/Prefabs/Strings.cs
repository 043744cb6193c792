using UnityEngine;

/// <summary>
/// The string manager with its tables, one per language it picks from the system language; each
/// table reads its file from src/Resources/Strings/. There is no simplified Chinese table.
/// </summary>
public static class Strings
{
	public static void Make()
	{
		CSStringTableManagerScript manager = Build.Go<CSStringTableManagerScript>("StringTable");
		manager.m_chineseCht = Table("ChineseCht", manager.transform);
		manager.m_english = Table("English", manager.transform);
		manager.m_japanese = Table("Japanese", manager.transform);
	}

	static CSStringTableScript Table(string language, Transform parent)
	{
		CSStringTableScript table = Build.Go<CSStringTableScript>(language, parent);
		table.m_TableFile = Resources.Load("Strings/" + language, typeof(TextAsset)) as TextAsset;
		return table;
	}
}
