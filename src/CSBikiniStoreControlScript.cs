/*
 * Slides this panel from 1500 units left of its parent's origin into place and back out; leaving
 * destroys the whole GameObject.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSBikiniStoreControlScript : MonoBehaviour {

	protected GameObject m_AngelView;
	protected CSAngelScript m_AngelScript;
	
	
	// Use this for initialization
	void Start () {
		this.transform.localPosition = new Vector3( -1500, 0 , 0 );
	}
	
	private void FadeIn()
	{
		this.transform.localPosition = new Vector3( -1500, 0 , 0 );
		CSCommonFunctionScript.LocalMoveTo( this.transform, Vector3.zero, 0.75f, EaseType.EaseInOutQuad, null );
	}
	
	private void FadeOut()
	{
		// FadeOutFinish runs only after this tween completes, so destruction waits until the panel
		// is off screen.
		CSCommonFunctionScript.LocalMoveTo( this.transform, new Vector3( -1500, 0 , 0 ), 0.5f, 
			EaseType.EaseInBack, new TweenDelegate.TweenCallback( FadeOutFinish ) );
	}
	
	void FadeOutFinish()
	{
		Destroy( this.gameObject );
	}
	
	
}
