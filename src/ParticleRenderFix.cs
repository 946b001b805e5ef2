/*
 * On Start, sets the render queue of the renderer under this particle system and each child system
 * to useRenderQueue.
 */
using UnityEngine;

public class ParticleRenderFix : MonoBehaviour 
{
	public int useRenderQueue = 3100;

	// Use this for initialization
	void Start () 
	{
		ParticleSystem ps = GetComponent<ParticleSystem> ();
		Fix (ps);

		// Fix all children too!
		foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) {
			Fix (p);
		}
	}

	void Fix (ParticleSystem ps)
	{
		if (ps == null)
			return;
		
		// Writes to sharedMaterial, so every renderer using that material gets the new queue, not
		// just this one.
		Renderer r = ps.gameObject.GetComponentInChildren<Renderer> ();
		if (r != null)
			r.sharedMaterial.renderQueue = useRenderQueue;
	}
}
