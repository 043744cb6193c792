// Stand-in for the UI library (NGUI 2.x): a widget showing a whole texture; its material is made on first use.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] protected Texture mTexture;
	[System.NonSerialized] protected Material mMat;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public Material material
	{
		get
		{
			if (mMat == null) mMat = new Material(Shader.Find("Unlit/Transparent Colored"));
			return mMat;
		}
		set { mMat = value; }
	}
}
