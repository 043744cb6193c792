/*
 * Game-over module: on entry it plays the game-over music, shows the fail panel, puts the angel in
 * its fail pose and sets the follow camera to READY. Leaving hides the panel. Destroy tears down
 * the current scene through the scene manager found in Initial.
 */
using UnityEngine;

public class CSFailModuleScript : CSModuleBaseScript {
	
	protected GameObject m_UIInstance;
	protected CSAngelScript m_AngelScript;
	protected GameObject m_SceneManager;
	protected CSSceneManagerScript m_SceneManagerScript;
	
	override public void Initial(){
		// Initial throws if no object tagged SceneManager or Angel exists.
		m_SceneManager = GameObject.FindGameObjectWithTag("SceneManager"); 
		m_SceneManagerScript = m_SceneManager.GetComponent<CSSceneManagerScript>();
		
		m_AngelScript = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
	}
	override public void Destroy(){
		m_SceneManagerScript.DestroyScene();
	}
	override public void DoFirstRun(){
		CSAudioManager.PlayMusic(CSAudioManager.MUSIC_TYPE.GAMEOVER_MUSIC);
		
		CSPanelControllerScript.ShowFail();
		m_AngelScript.PlayFailPose();
		CSFollowCameraScript followCamera = Camera.mainCamera.GetComponent<CSFollowCameraScript>();
		followCamera.Mode = CSFollowCameraScript.MODE.READY;
	}
	override public void DoLastRun(){
		CSPanelControllerScript.HideFail();
		// Falling off stopped time (CSCheckOutOfBoundsScript.WaitFail); it runs again on leaving.
		Time.timeScale = 1.0f;
	}
	override public void DoRun(){
	}
}
