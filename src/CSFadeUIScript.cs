/*
 * Full-screen fader built on an NGUI TweenAlpha: a fade-out tweens alpha from 1 to 0, and a
 * fade-in tweens it from 0 to 1. The static wrappers go through the single instance that Start
 * stores, so they must not be called before Start has run. Each fade adds its own tween, and when
 * the tween ends it calls FadeOutFinish or FadeInFinish, which destroy that tween, reset FadeType
 * to FADE_NONE and run the subscribed callbacks. FadeOutFinish also stops the radial blur and
 * deactivates the whole object, and FadeIn reactivates it.
 */
using UnityEngine;

public class CSFadeUIScript : MonoBehaviour {

	public enum FADE_TYPE{
		FADE_NONE	=0,
		FADE_OUT	=1,
		FADE_IN		=2,
	}
	
	protected static UIButton s_MaskButton;
	protected static GameObject s_ThisGO;
	protected static CSFadeUIScript m_This;
	
	/// <summary>
	/// Shared by all callers through FadeType. FADE_NONE means no fade is running, and other
	/// modules check for it before starting a fade.
	/// </summary>
	protected static FADE_TYPE m_FadeType;
	
	public event System.Action m_FadeOutDelegate;
	public event System.Action m_FadeInDelegate;
	
	public static GameObject Instance{
		get{
			return m_This.gameObject;
		}
	}
	public static FADE_TYPE FadeType{
		get{
			return m_FadeType;
		}
	}
	public void DestroyFadeIn(System.Action act){
		if(act == null){
			return;
		}
		
		m_FadeInDelegate -= act;
	}
	
	public void DestroyFadeOut(System.Action act){
		if(act == null){
			return;
		}
		
		m_FadeOutDelegate -= act;
	}
	
	void Awake () {
		// Each direct child overwrites the field, so the UIButton on the last child is the one
		// kept, or null if that child has none.
		foreach(Transform child in transform){
				s_MaskButton = child.GetComponent<UIButton>();
		}
	}
	void Start () {
		m_This = this;
		s_ThisGO = this.gameObject;
		
		// The scene opens with a one-second fade-out, which ends by deactivating this object.
		CallFadeOut(null,1f);
	}
	
	protected void FadeOut(System.Action act,float time){
		TweenAlpha fadeTween = gameObject.AddComponent<TweenAlpha>();
		fadeTween.method = UITweener.Method.EaseInOut;
		fadeTween.style = UITweener.Style.Once;
		fadeTween.ignoreTimeScale = true;
		fadeTween.delay = 0f;
		fadeTween.duration = time;
		fadeTween.steeperCurves = true;
		fadeTween.eventReceiver =  gameObject;
		// When the tween finishes, it calls this method by name on eventReceiver, so the name must
		// match FadeOutFinish.
		fadeTween.callWhenFinished = "FadeOutFinish";
		fadeTween.from = 1f;
		fadeTween.to = 0f;
		
		if(act != null){
			// Callbacks stay subscribed after they fire. Remove them with DestroyFadeOutAction or
			// DestroyFadeInAction, or they run on every later fade.
			m_FadeOutDelegate += act;
		}
		
		m_FadeType = FADE_TYPE.FADE_OUT;
		
	}
	protected void FadeIn(System.Action act,float time){
		// FadeOutFinish disabled the mask and deactivated the object, so both are restored before
		// the new tween starts.
		s_MaskButton.isEnabled = true;
		s_ThisGO.SetActiveRecursively( true );
		
		TweenAlpha fadeTween = gameObject.AddComponent<TweenAlpha>();
		fadeTween.method = UITweener.Method.EaseInOut;
		fadeTween.style = UITweener.Style.Once;
		fadeTween.ignoreTimeScale = true;
		fadeTween.delay = 0f;
		fadeTween.duration = time;
		fadeTween.steeperCurves = true;
		fadeTween.eventReceiver =  gameObject;
		fadeTween.callWhenFinished = "FadeInFinish";
		fadeTween.from = 0f;
		fadeTween.to = 1f;
		
		if(act != null){
			m_FadeInDelegate += act;
		}
		
		m_FadeType = FADE_TYPE.FADE_IN;
		
	}
	
	static public void CallFadeOut(System.Action act,float time = 1f){
		m_This.FadeOut(act,time);
	}
	static public void CallFadeIn(System.Action act,float time = 1f){
		m_This.FadeIn(act,time);
	}
	
	static public void DestroyFadeOutAction(System.Action act){
		m_This.DestroyFadeOut(act);
	}
	static public void DestroyFadeInAction(System.Action act){
		m_This.DestroyFadeIn(act);
	}
	
	protected void FadeOutFinish(TweenAlpha ta){
		if(ta != null){
			Destroy(ta);
		}
		if(m_FadeOutDelegate != null){
			m_FadeOutDelegate();
		}
		
		m_FadeType = FADE_TYPE.FADE_NONE;
		
		CSPostProcessScript.StopRadialBlur();
		
		s_MaskButton.isEnabled = false;
		s_ThisGO.SetActiveRecursively( false );
	}
	
	protected void FadeInFinish(TweenAlpha ta){
		if(ta != null){
			Destroy(ta);
		}
		// Cleared first, so a fade that a callback starts keeps its type.
		m_FadeType = FADE_TYPE.FADE_NONE;
		if(m_FadeInDelegate != null){
			m_FadeInDelegate();
		}
	}
}
