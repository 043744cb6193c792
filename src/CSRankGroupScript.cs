using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A level's best rank shown as stars: RANK_3STAR shows three, RANK_1STAR one and RANK_MAX (not
/// played yet) none. The menus send it SetRank, Initial and Disable.
/// </summary>
public class CSRankGroupScript : MonoBehaviour {
	public UISprite[] m_Stars;
	
	/// <summary>
	/// Shows the rank at once.
	/// </summary>
	void SetRank(CSGlobalDefineScript.STARRNAK_TYPE rank) {
		int count = CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX - rank;
		for (int i = 0; i < m_Stars.Length; ++i) {
			HOTween.Kill(m_Stars[i]);
			m_Stars[i].color = Color.white;
			m_Stars[i].gameObject.SetActiveRecursively(i < count);
		}
	}
	
	/// <summary>
	/// Shows the rank with the stars fading in, in step with the referee beside it.
	/// </summary>
	void Initial(CSGlobalDefineScript.STARRNAK_TYPE rank) {
		SetRank(rank);
		for (int i = 0; i < m_Stars.Length; ++i) {
			m_Stars[i].color = new Color(1f, 1f, 1f, 0f);
			CSCommonFunctionScript.ColorTo(m_Stars[i], Color.white, 0.75f, EaseType.EaseOutSine);
		}
	}
	
	/// <summary>
	/// Fades the stars out, then hides the group.
	/// </summary>
	void Disable() {
		for (int i = 0; i < m_Stars.Length; ++i) {
			HOTween.Kill(m_Stars[i]);
			if (i == 0) {
				CSCommonFunctionScript.ColorTo(m_Stars[i], new Color(1f, 1f, 1f, 0f), 0.75f, EaseType.EaseOutSine, FadeOutFinish);
			} else {
				CSCommonFunctionScript.ColorTo(m_Stars[i], new Color(1f, 1f, 1f, 0f), 0.75f, EaseType.EaseOutSine);
			}
		}
	}
	
	void FadeOutFinish() {
		gameObject.SetActiveRecursively(false);
	}
}
