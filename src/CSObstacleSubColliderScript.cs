using UnityEngine;

/// <summary>
/// Sits on the collider of an obstacle's skin (CSObstacleScript adds it) and hands each trigger hit
/// to the obstacle, with this collider as the source, so the obstacle can switch it off.
/// </summary>
public class CSObstacleSubColliderScript : MonoBehaviour
{
	public CSObstacleScript m_parent;

	void OnTriggerEnter(Collider other)
	{
		if (m_parent != null)
		{
			m_parent.OnCollision(other, collider);
		}
	}
}
