/*
 * Trigger box that checks whether an entering collider belongs to the baby seal.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PoacherNet : MonoBehaviour 
{
	public PoacherTarget poacher;

	void OnTriggerEnter(Collider other)
	{
		BabySeal seal = other.GetComponent<BabySeal>();

		if (seal != null)
		{
		}
	}
}
