/*
 * Toggles the follow camera's LockCamera flag on each click. The slider tweens over 0.25s to show
 * the new state: unlocking snaps the slider to 0 and blends it to 1, and locking snaps it to 1 and
 * blends it to 0.
 */
using UnityEngine;

using Holoville.HOTween;

public class CSFreeCameraSwitchScript : MonoBehaviour
{
	public UISlider m_Slider;
	
	void OnClick()
	{
		CSFollowCameraScript script = Camera.mainCamera.GetComponent<CSFollowCameraScript>();
		// Nothing happens if the main camera has no CSFollowCameraScript.
		if (script == null)
			return;
		
		if (script.LockCamera == true)
		{
			m_Slider.sliderValue = 0.0f;
			CSCommonFunctionScript.BlendingToOne(m_Slider, "sliderValue", 0.25f, EaseType.EaseOutSine, null, 0.0f);
			
			script.LockCamera = false;
		}
		else
		{
			script.LockCamera = true;
			m_Slider.sliderValue = 1.0f;
			CSCommonFunctionScript.BlendingToZero(m_Slider, "sliderValue", 0.25f, EaseType.EaseOutSine, null, 0.0f);
		}
	}
}
