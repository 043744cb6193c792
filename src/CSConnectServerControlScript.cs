using UnityEngine;

/// <summary>
/// Script of the connect panel (the object tagged ConnectServerPanel). It starts a connection
/// attempt when it appears and shows m_Connecting meanwhile; CSSaveDataScript answers with
/// ConnectFail, which shows m_Fail and lets the panel's button retry, or ConnectSucceed, which
/// asks for the announcement, starts the social sign-in and changes to ModuleType.
/// </summary>
public class CSConnectServerControlScript : MonoBehaviour {
	
	public static CSGlobalDefineScript.GAMEMODULE_TYPE ModuleType = CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE;
	
	public GameObject m_Connecting;
	public GameObject m_Fail;
	
	protected UIButton m_RetryButton;
	
	void Start () {
		m_RetryButton = GetComponent<UIButton>();
		Connect();
	}
	
	void Connect(){
		m_Connecting.SetActiveRecursively(true);
		m_Fail.SetActiveRecursively(false);
		m_RetryButton.isEnabled = false;
		CSSocketClient.Instance.Connect();
	}
	
	void OnClick(){
		Connect();
	}
	
	void ConnectFail(){
		m_Connecting.SetActiveRecursively(false);
		m_Fail.SetActiveRecursively(true);
		m_RetryButton.isEnabled = true;
	}
	
	void ConnectSucceed(){
		CSSaveDataScript.GetAnnounce();
		CSFacebookEventHandler.Instance.Login();
		CSModuleSystemInterface.Instance.ChangeModule((int)ModuleType);
	}
}
