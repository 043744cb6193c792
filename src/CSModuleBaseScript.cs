using UnityEngine;

/// <summary>
/// A game module: one object per CSGlobalDefineScript.GAMEMODULE_TYPE in the scene.
/// CSModuleSystemInterface calls Initial then DoFirstRun when the module is entered, DoRun every
/// frame while it is current, and DoLastRun then Destroy when it is left.
/// </summary>
public abstract class CSModuleBaseScript : MonoBehaviour {
	
	public abstract void Initial();
	public abstract void Destroy();
	public abstract void DoFirstRun();
	public abstract void DoLastRun();
	public abstract void DoRun();
}
