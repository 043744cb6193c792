using UnityEngine;

/// <summary>
/// A full-screen button in front of the menus that takes the clicks while they move. It is
/// hidden until Enable(true).
/// </summary>
public class CSFadeMaskButtonScript : MonoBehaviour {

	protected static CSFadeMaskButtonScript s_This;

	void Awake() {
		s_This = this;
		gameObject.SetActiveRecursively(false);
	}

	public static void Enable(bool enable) {
		if (s_This != null) {
			s_This.gameObject.SetActiveRecursively(enable);
		}
	}
}
