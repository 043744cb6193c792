using UnityEngine;

/// <summary>
/// Runs the game modules. m_Modules holds one object per CSGlobalDefineScript.GAMEMODULE_TYPE,
/// indexed by its value; the initial module is entered at start.
/// </summary>
public class CSModuleSystemInterface : MonoBehaviour {
	
	public enum STAGE_TYPE {
		STAGE_LV1 = 0,
	}
	
	public static CSModuleSystemInterface Instance;
	
	public GameObject[] m_Modules;
	/// <summary>
	/// The stage the game-play module was last entered on.
	/// </summary>
	public STAGE_TYPE m_Stage = STAGE_TYPE.STAGE_LV1;
	
	protected int m_CurrentIndex = -1;
	protected CSModuleBaseScript m_CurrentModule;
	
	void Awake() {
		Instance = this;
	}
	
	void Start() {
		ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.INITIAL_MODULE);
	}
	
	void Update() {
		if (m_CurrentModule != null) {
			m_CurrentModule.DoRun();
		}
	}
	
	/// <summary>
	/// Leaves the current module (DoLastRun, Destroy) and enters the one at index (Initial,
	/// DoFirstRun). Changing to the current index enters it again.
	/// </summary>
	public void ChangeModule(int index) {
		if (m_CurrentModule != null) {
			m_CurrentModule.DoLastRun();
			m_CurrentModule.Destroy();
		}
		m_CurrentIndex = index;
		m_CurrentModule = m_Modules[index].GetComponent<CSModuleBaseScript>();
		m_CurrentModule.Initial();
		m_CurrentModule.DoFirstRun();
	}
	
	/// <summary>
	/// Enters the game-play module on this stage.
	/// </summary>
	public void ChangeModule(STAGE_TYPE stage) {
		m_Stage = stage;
		ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);
	}
	
	public GameObject CurrentModule() {
		if (m_CurrentIndex < 0) {
			return null;
		}
		return m_Modules[m_CurrentIndex];
	}
}
