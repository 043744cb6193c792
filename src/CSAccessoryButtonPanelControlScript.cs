using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The accessory buttons beside the main menu (the object tagged AccessoryButton). They wait
/// m_FadeOffset away from where they are placed until FadeInOption slides them in, one after
/// another.
/// </summary>
public class CSAccessoryButtonPanelControlScript : MonoBehaviour {
	public GameObject[] m_Buttons;
	public Vector3 m_FadeOffset = new Vector3(0f, 200f, 0f);
	public float m_BlendingTime = 0.5f;
	/// <summary>
	/// Each button starts this much later than the one before it.
	/// </summary>
	public float m_DelayTime = 0.15f;
	
	protected Vector3[] m_Places;
	
	void Awake() {
		m_Places = new Vector3[m_Buttons.Length];
		for (int i = 0; i < m_Buttons.Length; i++) {
			m_Places[i] = m_Buttons[i].transform.localPosition;
			m_Buttons[i].transform.localPosition = m_Places[i] + m_FadeOffset;
		}
	}
	
	public void FadeInOption() {
		for (int i = 0; i < m_Buttons.Length; i++) {
			HOTween.Kill(m_Buttons[i].transform);
			CSCommonFunctionScript.LocalMoveTo(m_Buttons[i].transform, m_Places[i], m_BlendingTime, EaseType.EaseOutQuad, null, m_DelayTime * i);
		}
	}
}
