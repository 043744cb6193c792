/*
 * Slides this panel in from x = -1500 to the origin over 0.75 s, and slides it back out over 0.5
 * s. When the outward move completes, FadeOutFinish destroys the object.
 */
using UnityEngine;

public class CSSwimringStoreControlScript : MonoBehaviour {
	
	protected GameObject m_AngelView;
	
	protected CSAngelScript m_AngelScript;
	
	
	private void Start () {	
		// Starts off-screen at the same x that FadeIn resets to, so the panel never shows at its
		// scene position before it slides in.
		transform.localPosition = new Vector3 (-1500.0f, 0, 0);
	}
	
	private void OnDestroy() {
	}
	
	private void FadeIn() {
		
		transform.localPosition = new Vector3 (-1500.0f, 0, 0);
		
		CSCommonFunctionScript.LocalMoveTo(transform, Vector3.zero, 0.75f, Holoville.HOTween.EaseType.EaseInOutQuad, null);
	}
	
	private void FadeOut() {
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(-1500,0,0), 0.50f, Holoville.HOTween.EaseType.EaseInBack, FadeOutFinish);
	}
	
	private void FadeOutFinish() {
		Destroy(gameObject);
	}
}
