using UnityEngine;

public class CSBikiniStoreItemGetScript : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		
		// Scaled by deltaTime, so spin speed stays constant across frame rates.
		this.transform.RotateAroundLocal( Vector3.forward, Time.deltaTime * 0.5f );
	}
}
