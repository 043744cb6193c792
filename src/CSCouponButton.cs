/*
 * Logs a coupon button click, opens the saved coupon URL in a web view and plays the button sound.
 */
using UnityEngine;

public class CSCouponButton : MonoBehaviour
{
	
	public GameObject m_StageMenu;
	
	public GameObject m_MenuRoot;
	
	protected GameObject m_StageMenuInstance;
	
    void OnDestroy()
	{
		// Destroys the stage menu instance when this button goes away; this class never assigns
		// it, so it is set elsewhere or left null.
		Destroy(m_StageMenuInstance);
	}
	
	void OnClick()
	{

        Debug.Log("coupon click");
        EtceteraAndroid.showWebView(CSSaveDataScript.m_CouponUrl);

        CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);
    }
}
