using UnityEngine;

/// <summary>
/// The main menu module: shows the main menu (the prefab at Resources "UI/MainMenu", under the
/// object tagged UIAnchor) on entering and removes it on leaving.
/// </summary>
public class CSMainMenuModuleScript : CSModuleBaseScript {
	
	protected GameObject m_UIInstance;
	
	override public void Initial(){
	}
	override public void Destroy(){
	}
	override public void DoFirstRun(){
		GameObject prefab = Resources.Load("UI/MainMenu", typeof(GameObject)) as GameObject;
		if(prefab == null){
			return;
		}
		m_UIInstance = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		m_UIInstance.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;
		m_UIInstance.transform.localPosition = prefab.transform.localPosition;
		m_UIInstance.transform.localScale = Vector3.one;
	}
	override public void DoLastRun(){
		if(m_UIInstance != null){
			Destroy(m_UIInstance);
		}
	}
	override public void DoRun(){
	}
}
