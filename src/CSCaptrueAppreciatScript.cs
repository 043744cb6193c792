/*
 * Shows a label that fades in while rising, then fades out again. Start records the label's
 * resting position and hides it by setting the alpha of its text and effect colors to zero. FadeIn
 * puts the label back at that position and fades both colors to opaque over 0.75s while moving it
 * 50 units up over 2.5s. When the fade-in completes, FadeInFinish waits 1s and then fades both
 * colors back out over 0.75s.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSCaptrueAppreciatScript : MonoBehaviour
{
	public UILabel m_Appreciat;
	protected Vector3 m_AppreciatPosition;
	
	void Start()
	{
		// The resting position is captured once, so each FadeIn starts the rise from the same spot
		// and not from where the last rise ended.
		m_AppreciatPosition = m_Appreciat.transform.localPosition;

		// Only alpha changes here, so the label keeps its RGB tint through every fade.
		CSCommonFunctionScript.FontColorTo(m_Appreciat, 
										   new Color(m_Appreciat.color.r, m_Appreciat.color.g, m_Appreciat.color.b, 0.0f), 
										   new Color(m_Appreciat.effectColor.r, m_Appreciat.effectColor.g, m_Appreciat.effectColor.b, 0.0f), 
										   0.0f, EaseType.EaseOutQuad, null, 0.0f);
	}

	public void FadeIn(int plus)
	{
		m_Appreciat.transform.localPosition = m_AppreciatPosition;

		CSCommonFunctionScript.FontColorTo(m_Appreciat,
										   new Color(m_Appreciat.color.r, m_Appreciat.color.g, m_Appreciat.color.b, 1.0f), 
										   new Color(m_Appreciat.effectColor.r, m_Appreciat.effectColor.g, m_Appreciat.effectColor.b, 1.0f), 
										   0.75f, EaseType.EaseOutQuad, new TweenDelegate.TweenCallback(FadeInFinish), 0.0f);

		
		CSCommonFunctionScript.LocalMoveTo(m_Appreciat.transform, m_AppreciatPosition + new Vector3(0.0f, 50.0f, 0.0f), 2.5f, EaseType.EaseOutQuad, null, 0.0f);
	}
	
	void FadeInFinish()
	{
		// The 1.0 delay holds the label fully visible for a second before it fades out.
		CSCommonFunctionScript.FontColorTo(m_Appreciat, 
										   new Color(m_Appreciat.color.r, m_Appreciat.color.g, m_Appreciat.color.b, 0.0f), 
										   new Color(m_Appreciat.effectColor.r, m_Appreciat.effectColor.g, m_Appreciat.effectColor.b, 0.0f), 
										   0.75f, EaseType.EaseOutQuad, null, 1.0f);
	}
}
