/*
 * Shows the photo selection screen and fills its three photo slots. FadeIn fades each photo panel
 * from transparent to opaque over 1.5s, each panel starting 0.5s after the one before. It then
 * shows the selected referee's face and description and advances the tutorial if it is waiting at
 * photo selection. SetSelectPhotoAttribute copies attribute, rank, pose and texture from three
 * given photos into this screen's three slots.
 */
using UnityEngine;
using System.Xml.Serialization;

using Holoville.HOTween;

public class CSSelectPhotoControlScript : MonoBehaviour
{
	public CSSelectPhotoScript[] m_SelectPhotoScript;

	public UISprite m_RefereeFace;
	public UILabel m_RefereeDesc;

	public UIPanel[] m_PhotoRootArray;
	
	public void FadeIn()
	{
		for (int i = 0; i < m_PhotoRootArray.Length; i++)
		{
			m_PhotoRootArray[i].alpha = 0.0f;
			// The delay grows with the index. Example: panel 2 starts at 1.0s and is fully visible
			// at 2.5s.
			CSCommonFunctionScript.BlendingToOne(m_PhotoRootArray[i], "alpha", 1.5f, EaseType.EaseOutSine, null, 0.5f * i);
		}

		// Without a database instance or referee data, the face and description keep their
		// previous values.
		if (CSDataBaseScript.GetInstance() != null)
		{
			CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);
			if (refereeData != null)
			{
				m_RefereeFace.spriteName = refereeData.m_RefereePhotoName;
				m_RefereeDesc.text = refereeData.m_RefereeDescCHT;
			}
		}

		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_PHOTO)
		{
			// The step value itself is not changed here; only ChangeStep is called.
			CSTutorialStepScript.ChangeStep(true);
		}
	}
	
	public void FadeOut()
	{
	}

	void FadeInFinish()
	{
	}
	
	void FadeOutFinish()
	{
	}

	/// <summary>
	/// Needs at least three entries in m_SelectPhotoScript. Slot i takes its values from the i-th
	/// argument.
	/// </summary>
	public void SetSelectPhotoAttribute(CSSelectPhotoScript photo1, CSSelectPhotoScript photo2, CSSelectPhotoScript photo3)
	{
		m_SelectPhotoScript[0].SetPhotoType(photo1.m_AttributeType, photo1.m_PhotoRank, photo1.m_PoseIndex);
		m_SelectPhotoScript[1].SetPhotoType(photo2.m_AttributeType, photo2.m_PhotoRank, photo2.m_PoseIndex);
		m_SelectPhotoScript[2].SetPhotoType(photo3.m_AttributeType, photo3.m_PhotoRank, photo3.m_PoseIndex);

		// Each photo widget is turned off while its texture is replaced and marked changed. It is
		// then turned back on, so it reappears drawn with the new texture.
		NGUITools.SetActive(m_SelectPhotoScript[0].m_Photo.gameObject, false);
		m_SelectPhotoScript[0].m_Photo.mainTexture = photo1.m_Photo.mainTexture;
		m_SelectPhotoScript[0].m_Photo.MarkAsChanged();
		NGUITools.SetActive(m_SelectPhotoScript[0].m_Photo.gameObject, true);
		
		NGUITools.SetActive(m_SelectPhotoScript[1].m_Photo.gameObject, false);
		m_SelectPhotoScript[1].m_Photo.mainTexture = photo2.m_Photo.mainTexture;
		m_SelectPhotoScript[1].m_Photo.MarkAsChanged();
		NGUITools.SetActive(m_SelectPhotoScript[1].m_Photo.gameObject, true);
		
		NGUITools.SetActive(m_SelectPhotoScript[2].m_Photo.gameObject, false);
		m_SelectPhotoScript[2].m_Photo.mainTexture = photo3.m_Photo.mainTexture;
		m_SelectPhotoScript[2].m_Photo.MarkAsChanged();
		NGUITools.SetActive(m_SelectPhotoScript[2].m_Photo.gameObject, true);
	}
}
