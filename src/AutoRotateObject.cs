/*
 * Loops the idle1 animation and spins the object about its up axis; each click pauses or resumes
 * spinning, and each resume reverses its direction.
 */
using UnityEngine;

public class AutoRotateObject : MonoBehaviour
{
	bool rotating = false;
	public int dir = 1;
	float speed = 50.0f;

	// Use this for initialization
	void Start () 
	{
		animation.GetClip("idle1").wrapMode = WrapMode.Loop;
		animation.Play("idle1");
		speed += Random.Range(-10.0f, 10.0f);
		rotating = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(rotating == true)
			this.transform.Rotate(Vector3.up * 60.0f * Time.deltaTime * dir);
	}
	
	void OnMouseDown()
	{
		rotating = !rotating;
		if(rotating == true)
			dir = (dir < 0 ? 1 : -1);
	}
}
