// Stand-in for the UI library (NGUI 2.x): a sprite widget. There is no atlas image, so every sprite name has
// the same size (SpriteSize x SpriteSize pixels).
using UnityEngine;

public class UISprite : UIWidget
{
	public const float SpriteSize = 64f;

	[SerializeField] protected string mSpriteName = "";

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	public UIAtlas.Sprite GetAtlasSprite()
	{
		UIAtlas.Sprite sp = new UIAtlas.Sprite();
		sp.name = mSpriteName;
		sp.outer = new Rect(0f, 0f, SpriteSize, SpriteSize);
		sp.inner = new Rect(0f, 0f, SpriteSize, SpriteSize);
		return sp;
	}
}
