using UnityEngine;

/// <summary>
/// Remembers where its object starts. A menu that moves its buttons to pos + GetOffset() keeps
/// their layout, and a move to zero plus the offset puts a button back where it started.
/// </summary>
public class CSResetPositionScript : MonoBehaviour {

	protected Vector3 m_Offset;

	void Awake() {
		m_Offset = transform.localPosition;
	}

	public Vector3 GetOffset() {
		return m_Offset;
	}
}
