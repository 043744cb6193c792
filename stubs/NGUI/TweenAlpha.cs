// Stand-in for the UI library (NGUI 2.x): tweens an alpha from `from` to `to`: of the UIPanel on this object,
// else of the UIWidget on it, else of every widget below it (found on the first step).
using System.Collections.Generic;
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	[System.NonSerialized] UIPanel mPanel;
	[System.NonSerialized] List<UIWidget> mWidgets;

	public float alpha
	{
		get
		{
			Find();
			if (mPanel != null) return mPanel.alpha;
			return mWidgets.Count > 0 ? mWidgets[0].alpha : 0f;
		}
		set
		{
			Find();
			if (mPanel != null) mPanel.alpha = value;
			foreach (UIWidget w in mWidgets)
				if (w != null) w.alpha = value;
		}
	}

	void Find()
	{
		if (mWidgets != null) return;
		mWidgets = new List<UIWidget>();
		mPanel = GetComponent<UIPanel>();
		if (mPanel != null) return;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) mWidgets.Add(w);
		else foreach (Transform t in transform) Collect(t);
	}

	void Collect(Transform t)
	{
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null) mWidgets.Add(w);
		foreach (Transform c in t) Collect(c);
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = from + (to - from) * factor;
	}
}
