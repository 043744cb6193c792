// Stand-in for the UI library (NGUI 2.x): a slider; keeps its value, 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] protected float rawValue = 1f;

	public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}
