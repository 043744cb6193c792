using UnityEngine;

/// <summary>
/// The object tagged SceneManager: puts a stage (a copy of its prefab) into the scene for game play
/// and takes it out again. A stage has a child "StartPoint" where the slide begins.
/// </summary>
public class CSSceneManagerScript : MonoBehaviour
{
	/// <summary>
	/// Indexed by CSModuleSystemInterface.STAGE_TYPE.
	/// </summary>
	public GameObject[] m_Stages;

	protected GameObject m_Scene;

	/// <summary>
	/// Replaces the stage in the scene, if any, with this one.
	/// </summary>
	public void LoadScene(CSModuleSystemInterface.STAGE_TYPE stage)
	{
		DestroyScene();
		GameObject prefab = m_Stages[(int)stage];
		m_Scene = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
	}

	public void DestroyScene()
	{
		if (m_Scene != null)
		{
			Destroy(m_Scene);
		}
		m_Scene = null;
	}

	/// <summary>
	/// Where the slide begins; the stage's origin when it has no StartPoint.
	/// </summary>
	public Transform StartPoint()
	{
		Transform start = m_Scene.transform.Find("StartPoint");
		return (start != null) ? start : m_Scene.transform;
	}

	/// <summary>
	/// How many gold coins the stage holds.
	/// </summary>
	public int CountGold()
	{
		return CountGold(m_Scene.transform);
	}

	protected int CountGold(Transform parent)
	{
		int count = 0;
		CSObstacleScript obstacle = parent.GetComponent<CSObstacleScript>();
		if (obstacle != null && obstacle.m_type == CSObstacleScript.OBSTACLE_TYPE.GOLD)
		{
			count++;
		}
		foreach (Transform child in parent)
		{
			count += CountGold(child);
		}
		return count;
	}
}
