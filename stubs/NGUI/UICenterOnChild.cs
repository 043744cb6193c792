// Stand-in for the UI library (NGUI 2.x): on a grid inside a dragged panel, tells which child is centred.
// Plain rule, worked out on each read: dragging moves the panel (this object's parent), so the view centre,
// in this object's space, is -(parent.localPosition + localPosition); the centred object is the child whose
// localPosition is nearest to it (null when there is no child).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject
	{
		get
		{
			Vector3 c = transform.localPosition;
			if (transform.parent != null) c = c + transform.parent.localPosition;
			GameObject best = null;
			float bestDist = float.MaxValue;
			foreach (Transform t in transform)
			{
				Vector3 p = t.localPosition;
				float dx = p.x + c.x, dy = p.y + c.y, dz = p.z + c.z;
				float d = dx * dx + dy * dy + dz * dz;
				if (d < bestDist) { bestDist = d; best = t.gameObject; }
			}
			return best;
		}
	}
}
