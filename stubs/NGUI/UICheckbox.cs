// Stand-in for the UI library (NGUI 2.x): a checkbox; keeps whether it is checked.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	[SerializeField] protected bool mChecked = true;

	public bool isChecked { get { return mChecked; } set { mChecked = value; } }
}
