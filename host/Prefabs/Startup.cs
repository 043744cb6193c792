using System;
using UnityEngine;

/// <summary>
/// The start-up objects: the saved progress (CSSaveDataScript), the social sign-in
/// (CSFacebookEventHandler), the module system with one module object per GAMEMODULE_TYPE (named
/// after it; Modules[i] is the object of module i), and the connect panel prefab, put into the
/// panel controller. The game-play module's object is made here without a script: the game-play
/// area adds CSGamePlayModule to Modules[GAMEPLAY_MODULE]. Make after Panels.
/// </summary>
public static class Startup
{
	public static GameObject[] Modules;

	public static void Make()
	{
		Build.Go<CSSaveDataScript>("SaveData");
		Build.Go<CSFacebookEventHandler>("FacebookEventHandler");

		CSModuleSystemInterface system = Build.Go<CSModuleSystemInterface>("ModuleSystem");
		string[] names = Enum.GetNames(typeof(CSGlobalDefineScript.GAMEMODULE_TYPE));
		Modules = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
			Modules[i] = Build.Go(names[i], system.transform);
		Modules[(int)CSGlobalDefineScript.GAMEMODULE_TYPE.INITIAL_MODULE].AddComponent<CSInitialModuleScript>();
		Modules[(int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE].AddComponent<CSMainMenuModuleScript>();
		Modules[(int)CSGlobalDefineScript.GAMEMODULE_TYPE.FAIL_MODULE].AddComponent<CSFailModuleScript>();
		Modules[(int)CSGlobalDefineScript.GAMEMODULE_TYPE.CONNECTSERVER_MODULE].AddComponent<CSConnectServerModuleScript>();
		system.m_Modules = Modules;

		Panels.Controller.m_ConnectServerPanel = ConnectServerPanel();
	}

	/// <summary>
	/// The connect panel: a label while connecting, another when it failed; the panel is its own
	/// retry button, enabled only after a failure.
	/// </summary>
	static GameObject ConnectServerPanel()
	{
		CSConnectServerControlScript script = Build.Go<CSConnectServerControlScript>("ConnectServerPanel", null, "ConnectServerPanel");
		script.gameObject.AddComponent<UIPanel>();
		script.gameObject.AddComponent<BoxCollider>();
		script.gameObject.AddComponent<UIButton>();
		UILabel connecting = Build.Go<UILabel>("Connecting", script.transform);
		connecting.text = "Connecting to the server...";
		script.m_Connecting = connecting.gameObject;
		UILabel fail = Build.Go<UILabel>("Fail", script.transform);
		fail.text = "No connection to the server. Tap to retry.";
		script.m_Fail = fail.gameObject;
		script.m_Fail.SetActive(false);
		return Build.Prefab(script.gameObject);
	}
}
