/*
 * Shows and hides a referee's portrait, coloured ring, frame, name and description with fades, and
 * advances the tutorial when the referee is clicked at the VIEW_REFEREE step. Initial fills the
 * widgets from the referee data and fades them in over 0.75 s. Disable fades them out over the
 * same time and deactivates the object when the head fade ends. Both first kill any running tween
 * on each widget, so a new call overrides one still in progress.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSRefereeButtonScript : MonoBehaviour 
{
	public CSGlobalDefineScript.REFEREE_TYPE m_RefereeType;
	
	public UISprite m_RefereeHead;
	public UISprite m_RefereeRing;
	public UISprite m_RefereeRingFrame;
	public UILabel m_RefereeName;
	public UILabel m_RefereeDesc;
	public UISprite m_DialogFrame;
	
	/// <summary>
	/// At the tutorial's referee hint, the referee seen moves the tutorial on and the level table is
	/// set up again, now with level 1.
	/// </summary>
	void OnClick()
	{
		if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.VIEW_REFEREE)
		{
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1;
			CSTutorialStepScript.ChangeStep(true);
			GameObject.FindGameObjectWithTag("LevelMenu").GetComponent<CSLevelMenuControlScript>().m_LevelTableGroup.Initial(CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL);
		}
	}
	
	void Initial(CSGlobalDefineScript.REFEREE_TYPE type)
	{
		// The type is stored before the lookup, so it changes even when no referee data is found;
		// in that case the widgets keep their old content.
		m_RefereeType = type;
		
		CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData(type);
		if(refereeData == null)
		{
			return;
		}
		
		m_RefereeHead.spriteName = refereeData.m_RefereePhotoName;
		// Scales the head to the pixel size of its atlas sprite's inner rect, because the sprite
		// name has just changed.
		m_RefereeHead.transform.localScale = new Vector3(m_RefereeHead.GetAtlasSprite().inner.width, m_RefereeHead.GetAtlasSprite().inner.height, 0f);
		// The name and description come from the CHT fields, and the name gets a trailing colon.
		m_RefereeName.text = refereeData.m_RefereeNameCHT + ":";
		m_RefereeDesc.text = refereeData.m_RefereeDescCHT;
		
		// Each listed type sets its own ring colour, and two of the types share the same blue. Any
		// other type keeps the ring's previous colour, which the fade below then reuses.
		if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_KINGFERS)
		{
			m_RefereeRing.color = new Color(1f, 0f, 17f / 255f, 1f);
		}
		else if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_BAKA)
		{
			m_RefereeRing.color = new Color(87f / 255f, 219f / 255f, 16f / 255f, 1f);
		}
		else if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_KIMTAOTI)
		{
			m_RefereeRing.color = new Color(0f, 155f / 255f, 1f, 1f);
		}
		else if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_SEANSEAN)
		{
			m_RefereeRing.color = new Color(1f, 242f / 255f, 0f, 1f);
		}	
		else if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_YUZONE)
		{
			m_RefereeRing.color = new Color(0f, 155f / 255f, 1f, 1f);
		}		
		
		// Killing the head tween also drops a pending FadeOutFinish from Disable, which would
		// otherwise deactivate the object after it has been shown again.
		HOTween.Kill(m_RefereeHead);
		m_RefereeHead.color = new Color(1f, 1f, 1f, 0f);
		CSCommonFunctionScript.ColorTo(m_RefereeHead, Color.white, 0.75f, EaseType.EaseOutSine);
		
		HOTween.Kill(m_RefereeRingFrame);
		m_RefereeRingFrame.color = new Color(1f, 1f, 1f, 0f);
		CSCommonFunctionScript.ColorTo(m_RefereeRingFrame, Color.white, 0.75f, EaseType.EaseOutSine);
		
		HOTween.Kill(m_RefereeRing);
		// Only the ring's alpha is faded; its RGB is read back from the colour chosen above.
		m_RefereeRing.color = new Color(m_RefereeRing.color.r, m_RefereeRing.color.g, m_RefereeRing.color.b, 0f);
		CSCommonFunctionScript.ColorTo(m_RefereeRing, new Color(m_RefereeRing.color.r, m_RefereeRing.color.g, m_RefereeRing.color.b, 1f), 0.75f, EaseType.EaseOutSine);
		
		HOTween.Kill(m_DialogFrame);
		m_DialogFrame.color = new Color(1f, 1f, 1f, 0f);
		CSCommonFunctionScript.ColorTo(m_DialogFrame, Color.white, 0.75f, EaseType.EaseOutSine);
		
		// The labels appear at once instead of fading.
		m_RefereeName.gameObject.SetActiveRecursively(true);
		m_RefereeDesc.gameObject.SetActiveRecursively(true);
	}
	
	void Disable()
	{
		HOTween.Kill(m_RefereeHead);
		// Only the head fade carries the FadeOutFinish callback, so the whole object is
		// deactivated when that tween completes.
		CSCommonFunctionScript.ColorTo(m_RefereeHead, new Color(1f, 1f, 1f, 0f), 0.75f, EaseType.EaseOutSine, FadeOutFinish);		
		
		HOTween.Kill(m_RefereeRing);
		CSCommonFunctionScript.ColorTo(m_RefereeRing, new Color(m_RefereeRing.color.r, m_RefereeRing.color.g, m_RefereeRing.color.b, 0f), 0.75f, EaseType.EaseOutSine);
		
		HOTween.Kill(m_RefereeRingFrame);
		CSCommonFunctionScript.ColorTo(m_RefereeRingFrame, new Color(1f, 1f, 1f, 0f), 0.75f, EaseType.EaseOutSine);
		
		HOTween.Kill(m_DialogFrame);
		CSCommonFunctionScript.ColorTo(m_DialogFrame, new Color(1f, 1f, 1f, 0f), 0.75f, EaseType.EaseOutSine);
		
		// The labels are hidden immediately, not at the end of the fade.
		m_RefereeName.gameObject.SetActiveRecursively(false);
		m_RefereeDesc.gameObject.SetActiveRecursively(false);
	}
	
	void FadeOutFinish()
	{
		gameObject.SetActiveRecursively(false);
	}
}
