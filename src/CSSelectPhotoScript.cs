using UnityEngine;

/// <summary>
/// One photo of the photo select screen: the angel's picture in a pose (Resources "Photo/" + the
/// angel's name + "_" + the pose index), with its attribute and its rank shown as icons. Clicking it
/// chooses it: the current module gets SelectPhoto with this photo.
/// </summary>
public class CSSelectPhotoScript : MonoBehaviour
{
	public UITexture m_Photo;
	public UISprite m_AttributeIcon;
	public UISprite m_RankIcon;

	public CSGlobalDefineScript.ATTRIBUTE_TYPE m_AttributeType = CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY;
	public CSGlobalDefineScript.STARRNAK_TYPE m_PhotoRank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR;
	public int m_PoseIndex = 0;

	public void SetPhotoType(CSGlobalDefineScript.ATTRIBUTE_TYPE attributeType, CSGlobalDefineScript.STARRNAK_TYPE photoRank, int poseIndex)
	{
		m_AttributeType = attributeType;
		m_PhotoRank = photoRank;
		m_PoseIndex = poseIndex;

		m_Photo.mainTexture = Resources.Load("Photo/" + CSSelectScript.m_SelectAngel.m_AngelType.ToString() + "_" + poseIndex.ToString(), typeof(Texture2D)) as Texture2D;
		m_Photo.MarkAsChanged();
		m_AttributeIcon.spriteName = attributeType.ToString();
		m_RankIcon.spriteName = photoRank.ToString();
	}

	void OnClick()
	{
		GameObject module = CSModuleSystemInterface.Instance.CurrentModule();
		if (module != null)
		{
			module.SendMessage("SelectPhoto", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
