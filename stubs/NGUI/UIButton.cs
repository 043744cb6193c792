// Stand-in for the UI library (NGUI 2.x): a button. A disabled button takes no click (the host checks
// isEnabled); like NGUI, setting isEnabled also switches the object's collider, if it has one.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] protected bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return mIsEnabled; }
		set
		{
			mIsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
		}
	}
}
