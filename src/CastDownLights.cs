/*
 * While the seal controls report boosting, casts a ray straight down from this object, sizes a
 * beam and star to the hit distance and tells the hit object the seal is incoming; otherwise it
 * hides the beam and star. Independently, each frame it blends the beam and particle colours from
 * one colors entry to the next over changeColourTime. distance keeps the latest reading, set to
 * fixed larger values when nothing close enough is hit.
 */
using UnityEngine;

public class CastDownLights : MonoBehaviour {

	public static CastDownLights instance;
	public GameObject star;
	public UITexture beam;
	public GameObject tailParticles;
	public ParticleSystem lightParticles;
	public ParticleSystem darkParticles;
	
	private bool _canBoost;
	private int targetSize;
	public float starScaleFactor = 0.5f;
	
	public Color[] colors;
	public int currentIndex;
	int nextIndex;
	private float lastChange;
	private float timer;
	public float changeColourTime = 2f;
	
	public float distance;
	
	void Awake() {
		instance = this;
	}

	// Update is called once per frame
	void Update () {
		// Cancels any inherited rotation every frame.
		transform.rotation = Quaternion.identity;

		if (BabySealControls.instance.IsBoosting()) {
			CastDown();
		} else {
			StopCasting();
		}
		
		timer += Time.deltaTime;
		if( timer > changeColourTime ) {
			// Example: with 3 colours, index 2 wraps to 0 and blends toward 1. Until the first
			// change nextIndex is 0, so the first period blends toward entry 0. An empty array
			// makes % throw.
			currentIndex = ( currentIndex + 1 ) % colors.Length;
			nextIndex = (currentIndex+1) % colors.Length;
			timer = 0;
		}
		
		Color c = Color.Lerp( colors[currentIndex], colors[nextIndex], timer / changeColourTime );
		instance.beam.color = c;
		lightParticles.startColor = c;
		darkParticles.startColor = c;
	}
	
	public void StartCasting(){
		beam.width = 0;
	}

	public void StopCasting () {
		// Returns when the beam is already hidden, so the shutdown runs only on the frame boosting
		// stops.
		if (!beam.gameObject.activeSelf == true) {
			return;
		}
		beam.gameObject.SetActive(false);
		star.SetActive(false);
		_canBoost = false;
		
	}
	
	public void CastDown() {
		RaycastHit hitInfo;
		if (Physics.Raycast(transform.position, Vector3.down, out hitInfo)) {
			if (beam.gameObject.activeSelf == false) {
				beam.gameObject.SetActive(true);
			}
			if (hitInfo.distance < GameConstants.maxLightDistance) {
				hitInfo.collider.gameObject.SendMessage("SealIncoming", hitInfo.distance, SendMessageOptions.DontRequireReceiver);
				// Example: a hit at 1.2 units gives a target width of 1.2*250+20 = 320, approached
				// by a Lerp step of deltaTime*10 each frame.
				targetSize = (int)(hitInfo.distance * 250) + 20;

				beam.width = (int)Mathf.Lerp(beam.width, targetSize, Time.deltaTime *10f);
				star.SetActive(true);
				tailParticles.SetActive(false);
				distance = hitInfo.distance;
				
				Vector2 starBase = new Vector2(7,7);
				// Closer hits give a bigger star; a hit at 2 units gives (5,5) times
				// starScaleFactor.
				Vector2 starSize = starBase - new Vector2(hitInfo.distance, hitInfo.distance);
				
				star.transform.localScale = starSize * starScaleFactor;
								
				// A coin hit still shows the beam and star, but distance reports it as far away.
				if (hitInfo.collider.tag == "Coin") {
					distance = GameConstants.maxLightDistance * 2f;
				}
			}
			else {
				beam.width = (int)(GameConstants.maxLightDistance*250) + 20;
				distance = GameConstants.maxLightDistance * 2f;
				tailParticles.SetActive(true);
			}
			star.transform.position = new Vector3(transform.position.x, hitInfo.point.y, hitInfo.point.z);
		}
		else {
			tailParticles.SetActive(true);
			star.SetActive(false);
			distance = 100f;
		}
	}
}
