/// <summary>
/// One entry of a string table: a positive id and its text.
/// </summary>
[System.Serializable]
public class CSStringData {
	public int m_id;
	public string m_content;
}
