/*
 * Logo module: shows the logo, waits m_WaitTime seconds, then fades in. Once the screen is
 * covered, it sets CSConnectServerControlScript.ModuleType to the main menu, switches to the
 * connect-server module and fades back out.
 */
using UnityEngine;

public class CSInitialModuleScript :  CSModuleBaseScript {
	
	public GameObject m_UI;
	
	protected GameObject m_UIInstance;
	
	protected float m_Timer;
	public float m_WaitTime = 4f;
	protected bool m_ChangeToNext = true;
	
	void Start () {
		// The wait is timed from Start, not from DoFirstRun. For example, with Start at 2.0 s and
		// m_WaitTime at 4, the fade can begin from 6.0 s.
		m_Timer = Time.time;
	}
	
	override public void Initial(){
	}
	override public void Destroy(){
	}
	override public void DoFirstRun(){
		CSPanelControllerScript.ShowLogo();
	}
	override public void DoLastRun(){
		CSPanelControllerScript.HideLogo();
	}
	override public void DoRun(){
		
		if(m_ChangeToNext == true){
			
			if((Time.time - m_Timer) >= m_WaitTime){
				
				if(CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE){
					//change to next module
					CSFadeUIScript.Instance.SetActiveRecursively(true);
					CSFadeUIScript.CallFadeIn(FadeInFinish);
					// Cleared once the fade has started; while another fade runs, it is tried again.
					m_ChangeToNext = false;
				}
			}
		}
	}
	
	void FadeInFinish(){
		CSConnectServerControlScript.ModuleType = CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE;
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.CONNECTSERVER_MODULE);
		// This callback unsubscribes itself because fade callbacks stay attached and would run
		// again on the next fade-in.
		CSFadeUIScript.DestroyFadeInAction(FadeInFinish);
		CSFadeUIScript.CallFadeOut(null);
	}
}
