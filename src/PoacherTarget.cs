/*
 * Aims and fires a net at the seal. Entering the trigger starts two coroutines together.
 * Targetting keeps the target marker on the seal while it stays within 300 units and hasShot is
 * false. TakeShot launches the net after 0.5 seconds if targeting is still on, then sets hasShot
 * one second later, which ends the aiming loop. CatchSeal stops both coroutines and parks the net,
 * and it runs on enable and disable.
 */
using UnityEngine;
using System.Collections;

public class PoacherTarget : MonoBehaviour 
{
	public Transform target;
	public Rigidbody netBody;

	private bool isTargetting = false;
	private bool hasShot = false;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnEnable ()
	{
		CatchSeal();
	}

	void OnDisable ()
	{
		CatchSeal();
	}

	void OnTriggerEnter(Collider other)
	{
		// Ignores re-entry while aiming, so overlapping colliders cannot start duplicate coroutine
		// pairs.
		if (!isTargetting)
	    {
			if (other.GetComponent<BabySeal>() != null)
			{
				StartCoroutine("Targetting");
				StartCoroutine("TakeShot");
			}
		}
	}

	IEnumerator Targetting ()
	{
	    isTargetting = true;
		hasShot = false;
		netBody.transform.localPosition = Vector3.zero;
		netBody.velocity = Vector3.zero;
		netBody.gameObject.SetActive(false);
		Vector3 desiredImpactPoint = BabySeal.instance.transform.position;
	    // Leaves the loop when the seal is 300 or more units away or when TakeShot sets hasShot,
	    // about 1.5 seconds after the start.
	    while ((transform.position - desiredImpactPoint).magnitude < 300 && !hasShot)
	    {
	       target.transform.position = desiredImpactPoint;
		   yield return null;
	       desiredImpactPoint = BabySeal.instance.transform.position;
	    }
		yield return null;
		// Waits one more frame before clearing the flag, which keeps the next trigger entry from
		// restarting in the same frame.
		isTargetting = false;
	}

	IEnumerator TakeShot ()
	{
		hasShot = false;
		yield return new WaitForSeconds(0.5f);
		if (isTargetting) {
			LaunchNet();
		}
		yield return new WaitForSeconds(1);
		hasShot = true;
	}

	public void LaunchNet ()
	{
		netBody.transform.localPosition = Vector3.zero;
		netBody.velocity = Vector3.zero;
		netBody.gameObject.SetActive(true);
	    // Aims at where the seal is predicted to be 0.1 ahead. Normalising the direction makes the
	    // force 800 whatever the distance.
	    Vector3 pos = GameConstants.PredictPoint(BabySeal.instance.transform, 0.1f);
	    netBody.AddForce((pos - netBody.transform.position).normalized * 800f);
	}

	public void CatchSeal ()
	{
		StopCoroutine("Targetting");
		StopCoroutine("TakeShot");
		netBody.transform.localPosition = Vector3.zero;
		netBody.velocity = Vector3.zero;
		netBody.gameObject.SetActive(false);
		hasShot = false;
		isTargetting = false;
	}
}
