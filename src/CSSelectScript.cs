using UnityEngine;

/// <summary>
/// The player's current choices, shared by the menus and game play.
/// </summary>
public class CSSelectScript {

	public class CSSelectAngel {
		public CSGlobalDefineScript.ANGEL_TYPE m_AngelType = CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01;
	}

	public class CSSelectBikini {
		public CSGlobalDefineScript.BIKINI_TYPE m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01;
	}

	public class CSSelectSwimring {
		public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01;
	}

	public class CSSelectScene {
		public CSGlobalDefineScript.SCENE_TYPE m_SceneType = CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL;
		/// <summary>
		/// 1-based: level 1 is index 0 of the level arrays.
		/// </summary>
		public int m_SceneLevel = 1;
	}

	public static CSSelectAngel m_SelectAngel = new CSSelectAngel();
	public static CSSelectBikini m_SelectBikini = new CSSelectBikini();
	public static CSSelectSwimring m_SelectSwimring = new CSSelectSwimring();
	public static CSSelectScene m_SelectScene = new CSSelectScene();
	public static CSGlobalDefineScript.REFEREE_TYPE SelectReferee = CSGlobalDefineScript.REFEREE_TYPE.REFEREE_BAKA;
}
