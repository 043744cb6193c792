using UnityEngine;

/// <summary>
/// On the main camera: keeps the player (the object tagged GamePlayer) in view. READY looks at the
/// angel from the front (poses, the fail screen); FOLLOW rides behind it down the track. While
/// following, a locked camera keeps its place behind the player exactly; a free one trails after
/// it and catches up over time.
/// </summary>
public class CSFollowCameraScript : MonoBehaviour
{
	public enum MODE
	{
		READY,
		FOLLOW,
	}

	public Vector3 m_FollowOffset = new Vector3(0.0f, 4.0f, -8.0f);
	public Vector3 m_ReadyOffset = new Vector3(0.0f, 1.5f, 5.0f);
	/// <summary>
	/// How fast a free camera catches up, per second.
	/// </summary>
	public float m_FreeFollowRate = 2.0f;

	protected MODE m_Mode = MODE.READY;
	protected bool m_LockCamera = true;
	protected Transform m_Target;

	public MODE Mode
	{
		get { return m_Mode; }
		set { m_Mode = value; }
	}

	public bool LockCamera
	{
		get { return m_LockCamera; }
		set { m_LockCamera = value; }
	}

	void LateUpdate()
	{
		if (m_Target == null)
		{
			GameObject player = GameObject.FindGameObjectWithTag("GamePlayer");
			if (player == null)
			{
				return;
			}
			m_Target = player.transform;
		}

		if (m_Mode == MODE.READY)
		{
			transform.position = m_Target.position + m_ReadyOffset;
			transform.rotation = Quaternion.Euler(10.0f, 180.0f, 0.0f);
			return;
		}

		Vector3 place = m_Target.position + m_FollowOffset;
		if (m_LockCamera)
		{
			transform.position = place;
		}
		else
		{
			transform.position = Vector3.Lerp(transform.position, place, m_FreeFollowRate * Time.deltaTime);
		}
		transform.rotation = Quaternion.Euler(20.0f, 0.0f, 0.0f);
	}
}
