// Stand-in for the UI library (NGUI 2.x): the base of every widget; keeps a colour (alpha is its a) and a depth.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>Nothing is drawn here, so there is nothing to rebuild.</summary>
	public virtual void MarkAsChanged() { }
}
