/*
 * Aligns a tutorial page with the screen anchors held by its CSTutorialControlScript. FirstUpdate
 * disables each of the page's assigned UIAnchors and copies the local position and scale of the
 * control's matching anchor onto it. It then slides pages after the first to the right.
 * m_TutorialControlScript must be set before FirstUpdate runs.
 */
using UnityEngine;

using Holoville.HOTween;

public class CSTutorialPageScript : MonoBehaviour 
{
	public	UIAnchor				m_LeftAnchor;
	public	UIAnchor				m_LeftTopAnchor;
	public	UIAnchor				m_LeftBottomAnchor;
	public	UIAnchor				m_RightAnchor;
	public	UIAnchor				m_RightTopAnchor;
	public	UIAnchor				m_RightBottomAnchor;

	/// <summary>
	/// Zero-based page position; page 0 keeps its own transform position.
	/// </summary>
	public	int						m_Index = 0;
	public	CSTutorialControlScript m_TutorialControlScript = null;

	void FirstUpdate()
	{
		// Unassigned page anchors are skipped, but once one is assigned the control's matching
		// anchor must exist too.
		if (m_LeftAnchor)
		{
			// Disabled first so the anchor stops repositioning its transform and the copied values
			// are kept.
			m_LeftAnchor.enabled = false;
			m_LeftAnchor.transform.localPosition = m_TutorialControlScript.m_LeftAnchor.transform.localPosition;
			m_LeftAnchor.transform.localScale = m_TutorialControlScript.m_LeftAnchor.transform.localScale;
		}

		if (m_LeftTopAnchor)
		{
			m_LeftTopAnchor.enabled = false;
			m_LeftTopAnchor.transform.localPosition = m_TutorialControlScript.m_LeftTopAnchor.transform.localPosition;
			m_LeftTopAnchor.transform.localScale = m_TutorialControlScript.m_LeftTopAnchor.transform.localScale;
		}

		if (m_LeftBottomAnchor)
		{
			m_LeftBottomAnchor.enabled = false;
			m_LeftBottomAnchor.transform.localPosition = m_TutorialControlScript.m_LeftBottomAnchor.transform.localPosition;
			m_LeftBottomAnchor.transform.localScale = m_TutorialControlScript.m_LeftBottomAnchor.transform.localScale;
		}

		if (m_RightAnchor)
		{
			m_RightAnchor.enabled = false;
			m_RightAnchor.transform.localPosition = m_TutorialControlScript.m_RightAnchor.transform.localPosition;
			m_RightAnchor.transform.localScale = m_TutorialControlScript.m_RightAnchor.transform.localScale;
		}

		if (m_RightTopAnchor)
		{
			m_RightTopAnchor.enabled = false;
			m_RightTopAnchor.transform.localPosition = m_TutorialControlScript.m_RightTopAnchor.transform.localPosition;
			m_RightTopAnchor.transform.localScale = m_TutorialControlScript.m_RightTopAnchor.transform.localScale;
		}

		if (m_RightBottomAnchor)
		{
			m_RightBottomAnchor.enabled = false;
			m_RightBottomAnchor.transform.localPosition = m_TutorialControlScript.m_RightBottomAnchor.transform.localPosition;
			m_RightBottomAnchor.transform.localScale = m_TutorialControlScript.m_RightBottomAnchor.transform.localScale;
		}

		if (m_Index > 0)
		{
			// Each page sits two right-anchor offsets past the previous one, plus 50: with the
			// control's right anchor at (400,0,0), index 2 gives (1650,0,0).
			transform.localPosition = 
				(m_TutorialControlScript.m_RightAnchor.transform.localPosition * 2 * m_Index) + new Vector3(50, 0, 0);
		}
	}
}
