/*
 * Starts effects when a BabySeal enters this trigger. It plays the particles unless they are
 * already playing. It shows and plays the sprite animation with an exclusive sound, unless that
 * animation is already running.
 */
using UnityEngine;

public class ObstaclePrePlayParticles : MonoBehaviour
{
	public ParticleSystem particles;
	public UISpriteAnimation playAnim;
	public string preplaySoundName;
	public float preplayDistance = 2f;

	public void SealIncoming(float distance)
	{
	}

	public void OnTriggerEnter(Collider other)
	{
		BabySeal seal = other.gameObject.GetComponent<BabySeal>();
		if (seal != null)
		{
			if (particles != null && !particles.isPlaying)
			{
				particles.Play();
			}
			// Restarts only when the animation is disabled or its object is inactive, so repeated
			// entries do not restart a running animation.
			if (playAnim != null && (!playAnim.enabled || !playAnim.gameObject.activeSelf))
			{
				PlayAnimation();
			}
		}
	}

	public void PlayAnimation()
	{
		this.playAnim.gameObject.SetActive(true);
		playAnim.enabled = true;
		this.playAnim.Play();
		SoundManager.instance.PlaySoundEffectExclusive(this.preplaySoundName);
	}
}
