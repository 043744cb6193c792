// Stand-in for the UI library (NGUI 2.x): a text widget; keeps its text and its effect (outline/shadow) colour.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] protected string mText = "";
	[SerializeField] protected Color mEffectColor = Color.black;

	public string text { get { return mText; } set { mText = value ?? ""; } }

	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
}
