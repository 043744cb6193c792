using UnityEngine;

/// <summary>
/// Builds the game's scene: the root objects, the UI root with its camera and anchor, the fade overlay, the main
/// camera, and each area's objects and prefabs.
/// </summary>
public static class SceneBuilder
{
	public static Transform Anchor;

	public static void Make()
	{
		GameObject uiRoot = Build.Go("UI Root");
		Build.Go("Camera", uiRoot.transform, "UICamera").AddComponent<Camera>();
		GameObject anchor = Build.Go("Anchor", uiRoot.transform, "UIAnchor");
		anchor.AddComponent<UIAnchor>();
		anchor.AddComponent<CSAnchorScript>();
		Anchor = anchor.transform;

		// The fade overlay: opaque at start, its last child is the mask button that blocks clicks.
		GameObject fade = Build.Go("FadeUI", anchor.transform);
		fade.AddComponent<UIPanel>();
		fade.AddComponent<CSFadeUIScript>();
		GameObject mask = Build.Button("Mask", fade.transform);
		mask.GetComponent<UISprite>().color = Color.black;

		GameObject mainCamera = Build.Go("Main Camera", null, "MainCamera");
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CSPostProcessScript>();

		// A model on show: loops its idle clip and turns until clicked.
		GameObject model = Build.Go("Model");
		model.AddComponent<Animation>().AddClip(new AnimationClip(), "idle1");
		model.AddComponent<BoxCollider>();
		model.AddComponent<AutoRotateObject>();

		Panels.Make(anchor.transform);
		Data.Make();
		Startup.Make();
		Menus.Make();
		MainMenu.Make();
		GamePlay.Make();
		Store.Make();
	}
}
