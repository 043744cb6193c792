using UnityEngine;

/// <summary>
/// The store test screen: a camera and the object carrying TestHamiIAP.
/// </summary>
public static class HamiScene
{
	public static void Make()
	{
		Build.Go("Main Camera", null, "MainCamera").AddComponent<Camera>();
	}
}
