// Stand-in for the UI library (NGUI 2.x): anchors an object to a screen side of uiCamera. Nothing is drawn,
// so it only keeps the camera; it is switched on and off through Behaviour.enabled.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera = null;
}
