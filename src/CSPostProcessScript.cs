using UnityEngine;

/// <summary>
/// The main camera's screen effects. m_RadialBlur is the radial (speed) blur, on while set.
/// </summary>
public class CSPostProcessScript : MonoBehaviour {

	public bool m_RadialBlur = false;

	protected static CSPostProcessScript s_This;

	void Awake() {
		s_This = this;
	}

	public static void StopRadialBlur() {
		if (s_This != null) {
			s_This.m_RadialBlur = false;
		}
	}
}
