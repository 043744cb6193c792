// Stand-in for the UI library (NGUI 2.x): a panel; keeps its alpha and its clip rectangle
// (x, y = centre offset, z, w = size).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] protected float mAlpha = 1f;
	[SerializeField] protected Vector4 mClipRange = Vector4.zero;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
}
