using UnityEngine;

/// <summary>
/// The player (the object tagged GamePlayer) sliding down the track: it speeds up to m_MaxSpeed
/// along its forward axis, scaled by its buffs, keeps to the ground (the GROUND layer) below it and
/// falls where there is none. The A and D keys move it one lane left or right; the track has no
/// walls, so a lane past its edge, or over a gap, drops the player off it.
/// </summary>
public class CSSlidingScript : MonoBehaviour
{
	public float m_MaxSpeed = 12.0f;
	public float m_Acceleration = 6.0f;
	public float m_LaneWidth = 2.0f;
	public float m_SteerSpeed = 10.0f;
	public float m_Gravity = 9.8f;
	/// <summary>
	/// The spray under the swimring, shown while it slides on the water.
	/// </summary>
	public GameObject m_WaterSpark;

	protected CSBuffScript m_Buff;
	protected bool m_IsSliding = false;
	protected bool m_IsFailed = false;
	protected float m_Speed = 0.0f;
	protected float m_VerticalSpeed = 0.0f;
	protected int m_Lane = 0;
	protected float m_Distance = 0.0f;

	public bool IsFailed
	{
		get { return m_IsFailed; }
	}

	void Start()
	{
		m_Buff = GetComponent<CSBuffScript>();
		EnableWaterSpark(false);
	}

	void Update()
	{
		if (!m_IsSliding)
		{
			return;
		}

		if (Input.GetKeyDown(KeyCode.A))
		{
			m_Lane--;
		}
		if (Input.GetKeyDown(KeyCode.D))
		{
			m_Lane++;
		}

		m_Speed = Mathf.Min(m_Speed + m_Acceleration * Time.deltaTime, m_MaxSpeed);
		float speedScale = (m_Buff != null) ? m_Buff.GetSpeedScale() : 1.0f;
		float move = m_Speed * speedScale * Time.deltaTime;
		m_Distance += move;
		CSSaveDataScript.m_GameplayDistance = (int)m_Distance;

		Vector3 position = transform.position + transform.forward * move;

		float laneX = m_Lane * m_LaneWidth;
		float steer = m_SteerSpeed * Time.deltaTime;
		if (Mathf.Abs(laneX - position.x) <= steer)
		{
			position.x = laneX;
		}
		else
		{
			position.x += (laneX > position.x) ? steer : -steer;
		}

		// The ground under the player holds it; without ground in reach this frame it falls.
		m_VerticalSpeed -= m_Gravity * Time.deltaTime;
		float drop = -m_VerticalSpeed * Time.deltaTime;
		RaycastHit hitInfo;
		if (Physics.Raycast(position + new Vector3(0, 0.5f, 0), -Vector3.up, out hitInfo, Mathf.Infinity, 1 << (int)CSGlobalDefineScript.LAYER.GROUND)
			&& hitInfo.distance - 0.5f <= drop + 0.01f)
		{
			position.y = hitInfo.point.y;
			m_VerticalSpeed = 0.0f;
		}
		else
		{
			position.y -= drop;
		}

		transform.position = position;
	}

	/// <summary>
	/// Starts a new slide from where the player stands, in the middle lane, at rest.
	/// </summary>
	public void StartSlide()
	{
		m_IsSliding = true;
		m_IsFailed = false;
		m_Speed = 0.0f;
		m_VerticalSpeed = 0.0f;
		m_Lane = 0;
		m_Distance = 0.0f;
	}

	/// <summary>
	/// Stops the slide at the finish.
	/// </summary>
	public void Stop()
	{
		m_IsSliding = false;
		EnableWaterSpark(false);
	}

	/// <summary>
	/// The slide failed (off the track): it stops where it is.
	/// </summary>
	public void Fail()
	{
		m_IsSliding = false;
		m_IsFailed = true;
		EnableWaterSpark(false);
	}

	public void EnableWaterSpark(bool enable)
	{
		if (m_WaterSpark != null)
		{
			m_WaterSpark.SetActiveRecursively(enable && m_IsSliding);
		}
	}
}
