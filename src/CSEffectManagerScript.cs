using UnityEngine;

/// <summary>
/// Plays the effects. Each EFFECT is the prefab at Resources "Effect/" + its name.
/// </summary>
public class CSEffectManagerScript
{
	public enum EFFECT
	{
		GET_GOLD,
		BUFF_IN_OBSTACLE,
		GOOD_ITEM_IN_OBSTACLE,
	}

	/// <summary>
	/// The camera that shows the effect; CAMERA_3D is the main camera, so the effect lives in the world.
	/// </summary>
	public enum CAMERA_TYPE
	{
		CAMERA_3D,
	}

	/// <summary>
	/// A copy of the effect's prefab put under parent, at its origin; null when the prefab is missing.
	/// The caller owns the copy (it moves or destroys it).
	/// </summary>
	public static GameObject PlayEffect(EFFECT effect, Transform parent, CAMERA_TYPE cameraType)
	{
		GameObject prefab = Resources.Load("Effect/" + effect.ToString(), typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			return null;
		}

		GameObject goEffect = Object.Instantiate(prefab, parent.position, parent.rotation) as GameObject;
		goEffect.transform.parent = parent;
		goEffect.transform.localPosition = Vector3.zero;
		return goEffect;
	}
}
