using UnityEngine;

/// <summary>
/// The buffs on the player (the object tagged GamePlayer). Items give good buffs for
/// m_BuffDuration seconds; bad items give their debuff (a slow-down) for m_DebuffDuration seconds.
/// Taking a buff again restarts its time.
/// </summary>
public class CSBuffScript : MonoBehaviour
{
	public enum BUFF_TYPE
	{
		DOUBLE_SCORE,
		MAGNET,
		WING,
		BUBBLE,
		ROCKET,
		OCTOPUS,
		JELLYFISH,
		TORTOISE,
		CROCODILE,
		SEABALL,
		STELE,
		UFOLIGHT,
		ICE,
		MAX
	}

	public float m_BuffDuration = 5.0f;
	public float m_DebuffDuration = 2.0f;
	/// <summary>
	/// The box on the MAGNET_COLLIDER layer that pulls in the gold; active only while MAGNET runs.
	/// </summary>
	public GameObject m_MagnetCollider;

	protected float[] m_TimeLeft = new float[(int)BUFF_TYPE.MAX];

	void Start()
	{
		ClearBuff();
	}

	void Update()
	{
		for (int i = 0; i < m_TimeLeft.Length; i++)
		{
			if (m_TimeLeft[i] > 0.0f)
			{
				m_TimeLeft[i] -= Time.deltaTime;
			}
		}

		EnableMagnet(IsBuffExist(BUFF_TYPE.MAGNET));
	}

	/// <summary>
	/// useItem: the buff comes from the player's own items rather than from the track; the run then
	/// counts as one that used an item.
	/// </summary>
	public void AddBuff(BUFF_TYPE type, bool useItem)
	{
		m_TimeLeft[(int)type] = IsDebuff(type) ? m_DebuffDuration : m_BuffDuration;
		if (useItem)
		{
			CSSaveDataScript.m_GameplayUseItem = true;
		}
		EnableMagnet(IsBuffExist(BUFF_TYPE.MAGNET));
	}

	public bool IsBuffExist(BUFF_TYPE type)
	{
		return m_TimeLeft[(int)type] > 0.0f;
	}

	/// <summary>
	/// True when a running buff makes this obstacle harmless: the bubble and the rocket shield the
	/// player from every bad item.
	/// </summary>
	public bool CheckObstacleInvalid(CSObstacleScript.OBSTACLE_TYPE type)
	{
		switch (type)
		{
		case CSObstacleScript.OBSTACLE_TYPE.OCTOPUS:
		case CSObstacleScript.OBSTACLE_TYPE.JELLYFISH:
		case CSObstacleScript.OBSTACLE_TYPE.TORTOISE:
		case CSObstacleScript.OBSTACLE_TYPE.CROCODILE:
		case CSObstacleScript.OBSTACLE_TYPE.SEABALL:
		case CSObstacleScript.OBSTACLE_TYPE.STELE:
		case CSObstacleScript.OBSTACLE_TYPE.UFOLIGHT:
		case CSObstacleScript.OBSTACLE_TYPE.ICE:
			return IsBuffExist(BUFF_TYPE.BUBBLE) || IsBuffExist(BUFF_TYPE.ROCKET);
		}
		return false;
	}

	/// <summary>
	/// The factor on the sliding speed: the rocket doubles it, the wing adds half, and any debuff
	/// halves it.
	/// </summary>
	public float GetSpeedScale()
	{
		float scale = 1.0f;
		if (IsBuffExist(BUFF_TYPE.ROCKET))
		{
			scale *= 2.0f;
		}
		else if (IsBuffExist(BUFF_TYPE.WING))
		{
			scale *= 1.5f;
		}

		for (int i = (int)BUFF_TYPE.OCTOPUS; i < (int)BUFF_TYPE.MAX; i++)
		{
			if (m_TimeLeft[i] > 0.0f)
			{
				scale *= 0.5f;
				break;
			}
		}
		return scale;
	}

	/// <summary>
	/// Ends every buff, for a new run.
	/// </summary>
	public void ClearBuff()
	{
		for (int i = 0; i < m_TimeLeft.Length; i++)
		{
			m_TimeLeft[i] = 0.0f;
		}
		EnableMagnet(false);
	}

	protected bool IsDebuff(BUFF_TYPE type)
	{
		return type >= BUFF_TYPE.OCTOPUS;
	}

	protected void EnableMagnet(bool enable)
	{
		if (m_MagnetCollider != null && m_MagnetCollider.activeSelf != enable)
		{
			m_MagnetCollider.SetActiveRecursively(enable);
		}
	}
}
