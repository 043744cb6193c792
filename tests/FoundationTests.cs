/*
 * Boots a fresh scene per test and steps time with Shell wait commands to check the start-up fade
 * overlay and CSFadeUIScript's fade-in callbacks, the model's spin that one click pauses and a
 * second click reverses, and the anchor's UI camera.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FoundationTests
{
	static void Boot()
	{
		// A new empty temporary file per boot, so tests never share a prefs path.
		TestGame.Boot("--prefs", Path.GetTempFileName());
	}

	[Fact]
	public void FadeOverlayClearsAtStartThenFadesInOnCall()
	{
		Boot();
		bool cleared = false;
		GameObject fade = Shell.Find("UI Root/Anchor/FadeUI");
		fade.GetComponent<CSFadeUIScript>().m_FadeOutDelegate += () => cleared = true;
		Shell.Run("wait 0.5");
		Assert.InRange(fade.GetComponent<UIPanel>().alpha, 0.1f, 0.9f);
		Assert.False(cleared);
		Shell.Run("wait 0.6");
		Assert.True(cleared);
		Assert.False(fade.activeSelf);

		int opaque = 0;
		System.Action count = () => opaque++;
		CSFadeUIScript.CallFadeIn(count, 0.5f);
		Assert.True(fade.activeSelf);
		Shell.Run("wait 0.7");
		Assert.Equal(1, opaque);
		Assert.Equal(1f, fade.GetComponent<UIPanel>().alpha, 2);
		// Removing the callback keeps the second fade-in from calling it, so the count stays at 1.
		CSFadeUIScript.DestroyFadeInAction(count);
		CSFadeUIScript.CallFadeIn(null, 0.5f);
		Shell.Run("wait 0.7");
		Assert.Equal(1, opaque);
	}

	[Fact]
	public void ModelSpinsPausesAndReverses()
	{
		Boot();
		Transform model = Shell.Find("Model").transform;
		Shell.Run("wait 1");
		Assert.True(model.GetComponent<Animation>().IsPlaying("idle1"));
		float turned = model.rotation.eulerAngles.y;
		Assert.InRange(turned, 55f, 62f);
		Shell.Run("click Model");
		Shell.Run("wait 1");
		Assert.Equal(turned, model.rotation.eulerAngles.y, 2);
		Shell.Run("click Model");
		Shell.Run("wait 0.5");
		// Yaw is 28 to 32 degrees lower after 0.5 s: the first second's roughly 60 degrees, run
		// backwards.
		Assert.InRange(model.rotation.eulerAngles.y, turned - 32f, turned - 28f);
	}

	[Fact]
	public void AnchorGetsTheUICamera()
	{
		Boot();
		Shell.Run("wait 0.1");
		Assert.Same(Shell.Find("UI Root/Camera").GetComponent<Camera>(), Shell.Find("UI Root/Anchor").GetComponent<UIAnchor>().uiCamera);
	}
}
