// Stand-in for the UI library (NGUI 2.x): the one NGUITools helper the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Activates or deactivates the object and all its children.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActiveRecursively(state);
	}
}
