/*
 * Each frame, grows x and y scale with the seal's height, so y = 2 with a factor of 0.5 gives a
 * scale of (2, 2, 1).
 */
using UnityEngine;

public class ScaleBasedOnHeight : MonoBehaviour {

	public float factor;

	// Update is called once per frame
	void Update () 
	{
		transform.localScale = Vector3.one + new Vector3(BabySeal.instance.rigidBody.transform.position.y, BabySeal.instance.rigidBody.transform.position.y, 0) * factor;
	}
}
