using UnityEngine;

/// <summary>
/// The level buttons of the level menu, one CSLevelTableScript per level in level order.
/// </summary>
public class CSLevelTableGroupScript : MonoBehaviour {
	public CSLevelTableScript[] m_LevelTables;
	
	/// <summary>
	/// Sets up every button for this scene: lock, new or open, or hidden in the tutorial.
	/// </summary>
	public void Initial(CSGlobalDefineScript.SCENE_TYPE type) {
		for (int i = 0; i < m_LevelTables.Length; ++i) {
			m_LevelTables[i].Initial(type, i);
		}
	}
	
	/// <summary>
	/// Raises the button of the chosen 0-based level and lowers the others.
	/// </summary>
	public void ChangeLevelTable(int level) {
		for (int i = 0; i < m_LevelTables.Length; ++i) {
			m_LevelTables[i].Select(i == level);
		}
	}
}
