using UnityEngine;

/// <summary>
/// The store test screen: a camera and the object carrying TestHamiIAP, which draws its buttons with
/// GUILayout (press them with `gui LABEL`).
/// </summary>
public static class HamiScene
{
	public static void Make()
	{
		Build.Go("Main Camera", null, "MainCamera").AddComponent<Camera>();
		Build.Go("HamiIAP").AddComponent<TestHamiIAP>();
	}
}
