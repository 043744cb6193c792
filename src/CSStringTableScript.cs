using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One language's strings, read from its text file: one entry a line, the id, a tab, the text.
/// Lines whose id is not a number are skipped. The file is read on first use, so the manager may
/// wake before this script.
/// </summary>
public class CSStringTableScript : MonoBehaviour {

	public TextAsset m_TableFile;

	protected List<CSStringData> m_StringDatas;

	public List<CSStringData> m_stringDataList {
		get {
			if (m_StringDatas == null) {
				m_StringDatas = new List<CSStringData>();
				foreach (string line in m_TableFile.text.Split('\n')) {
					string[] parts = line.TrimEnd('\r').Split(new char[] { '\t' }, 2);
					if (parts.Length == 2 && IsDigits(parts[0])) {
						CSStringData data = new CSStringData();
						data.m_id = int.Parse(parts[0]);
						data.m_content = parts[1];
						m_StringDatas.Add(data);
					}
				}
			}
			return m_StringDatas;
		}
	}

	/// <summary>
	/// True for a non-empty text of the digits 0-9 only.
	/// </summary>
	public static bool IsDigits(string text) {
		if (string.IsNullOrEmpty(text)) {
			return false;
		}
		foreach (char c in text) {
			if (c < '0' || c > '9') {
				return false;
			}
		}
		return true;
	}
}
