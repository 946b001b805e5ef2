/*
 * Copies the chosen x and/or y of a target's local position each frame. It can also disable a
 * collider while a 3-unit downward ray hits something tagged Water or Hole. A seal colliding with
 * it triggers a ground bounce, a bounce sound while the seal is alive, and above speed 2 one
 * random seal voice line out of six.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {

	public Collider collider;
	public Transform target;
	public bool followX;
	public bool followY;
	public bool disableOverWater;
	private Vector3 downVect = new Vector3(0,-1,0);
	
	void Update () {
		
		if (followX && followY) {
			// Local coordinates are copied as plain numbers, so they line up only when both
			// objects sit in the same parent space.
			transform.localPosition = new Vector3(target.transform.localPosition.x, target.transform.localPosition.y, transform.localPosition.z);
		}
		else if (followX) { 
			transform.localPosition = new Vector3(target.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		}
		else if (followY) {
			transform.localPosition = new Vector3(transform.localPosition.x, target.transform.localPosition.y, transform.localPosition.z);
		}

		if (disableOverWater == true) {
			RaycastHit hitInfo;
			// A miss or any other surface keeps the collider on; only Water or Hole within 3 units
			// below turns it off.
			if (Physics.Raycast(transform.position, downVect, out hitInfo, 3)) {
				if (hitInfo.collider.CompareTag("Water") || hitInfo.collider.CompareTag("Hole")) {
					collider.enabled = false;
				}
				else {
					collider.enabled = true;
				}
			}
			else {
				collider.enabled = true;
			}
		}
	}
	
	void OnCollisionEnter(Collision other) {
		BabySeal seal = other.gameObject.GetComponent<BabySeal>();
		if (seal != null) {
			// The colliding component only detects a seal; the bounce and checks go through the
			// singleton.
			BabySeal.instance.GroundBounce();
			if (!BabySeal.instance.isDead){
				SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Bounce);
				if(BabySeal.instance.rigidBody.velocity.magnitude > 2f) {
					// Integer Random.Range(0, 6) returns 0 to 5, one per voice line, each with a
					// 1/6 chance.
					int sound = Random.Range(0, 6);
					if (sound == 0) {
						SoundManager.instance.PlaySealSoundEffect(GameConstants.SOUND_BabySealOoh);
					}
					else if (sound == 1) {
						SoundManager.instance.PlaySealSoundEffect(GameConstants.SOUND_BabySealHey);
					}
					else if (sound == 2) {
						SoundManager.instance.PlaySealSoundEffect(GameConstants.SOUND_BabySealAah);
					}
					else if (sound == 3) {
						SoundManager.instance.PlaySealSoundEffect(GameConstants.SOUND_BabySealGrunt1);
					}
					else if (sound == 4) {
						SoundManager.instance.PlaySealSoundEffect(GameConstants.SOUND_BabySealGrunt2);
					}
					else if (sound == 5) {
						SoundManager.instance.PlaySealSoundEffect(GameConstants.SOUND_BabySealYeah);
					}
				}
				
				
			}
		}
	}
}
