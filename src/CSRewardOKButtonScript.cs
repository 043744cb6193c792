/*
 * On click, sends Hide to the assigned reward UI root and plays the select sound.
 */
using UnityEngine;

public class CSRewardOKButtonScript : MonoBehaviour 
{
	public GameObject m_RewardUIRoot;

	void OnClick()
	{
		if(m_RewardUIRoot != null)
		{
			m_RewardUIRoot.SendMessage("Hide");
			CSAudioManager.PlaySound(CSAudioManager.eSoundName.SOUND_SELECT);
		}
	}
}
