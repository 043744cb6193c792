using UnityEngine;

/// <summary>
/// The picture of a theme or level, on its sprite. SwitchPhoto shows another picture with a tint,
/// e.g. white when the level is open and grey when it is locked.
/// </summary>
public class CSLevelSceneSwitchScript : MonoBehaviour {
	
	public void SwitchPhoto(string spriteName, Color color) {
		UISprite photo = GetComponent<UISprite>();
		photo.spriteName = spriteName;
		photo.color = color;
	}
}
