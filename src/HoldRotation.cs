/*
 * Keeps the object unrotated every frame and eases its local scale toward a target. Squish points
 * that target at targetScale for 1/speed seconds, then back to unit scale.
 */
using UnityEngine;
using System.Collections;

public class HoldRotation : MonoBehaviour 
{
	public Vector3 targetScale;
	public float speed;
	
	private Vector3 target;
	
	// Use this for initialization
	void Start () 
	{
		target = Vector3.one;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.rotation = Quaternion.identity;
		transform.localScale = Vector3.Lerp(transform.localScale,this.target,Time.deltaTime*speed);
	}
	
	public void Squish()
	{
		// Stopping first means a repeated squish restarts the timer instead of running two
		// coroutines.
		StopCoroutine("SquishSelf");
		StartCoroutine("SquishSelf");
	}		
	
	private IEnumerator SquishSelf()
	{		
		this.target = this.targetScale;
		yield return new WaitForSeconds(1.0f/this.speed);
		this.target = Vector3.one;
	}
}
