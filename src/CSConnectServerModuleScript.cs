/*
 * Shows the connect-server panel while this module is active and hides it on leaving; the module
 * does no per-frame work.
 */
using UnityEngine;

public class CSConnectServerModuleScript : CSModuleBaseScript {
	
	override public void Initial(){
	}
	override public void Destroy(){
	}
	override public void DoFirstRun(){
		CSPanelControllerScript.ShowConnectServer();
	}
	override public void DoLastRun(){
		CSPanelControllerScript.HideConnectServer();
	}
	override public void DoRun(){
	}
}
