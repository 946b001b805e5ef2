using UnityEngine;

[RequireComponent(typeof(ObstacleRun))]
public class TackleDeadSeal : MonoBehaviour {

    // Private Variables
	private ObstacleRun _obstacleRun;
	private Obstacle _obstacle;
	private bool _tackleSeal;
	private SealParticles _sealParticles;
	private bool _done;
	
    // Subscribe to the Application Seal Died 
	void OnEnable () {
		// Subscribed in OnEnable and removed in OnDisable, so pooled obstacles are never
		// subscribed twice.
		EventManager.onSealDied += CallTackleSeal;
		_tackleSeal = false;
		_done = false;
		// Resets the flip from an earlier tackle when the obstacle is used again.
		transform.rotation = Quaternion.Euler(Vector3.zero);
		// On the first enable Start has not run yet, so these are still null.
		if(_obstacleRun) {
			_obstacleRun.enabled = true;
		}
		if(_obstacle) {
			_obstacle.enabled = true;
		}
	}
	
    // Unsubscribe from the Application Seal Died
	void OnDisable () {
		EventManager.onSealDied -= CallTackleSeal;
	}
	
    // Get components
	void Start () {
		_obstacleRun = GetComponent<ObstacleRun>();
		_obstacle = GetComponent<Obstacle>();
		_sealParticles = BabySeal.instance.gameObject.GetComponent<SealParticles>();
	}

    // Let the seal die a second before tackle
	void CallTackleSeal () {
		// Invoke runs in scaled time, so the tackle waits longer if time is slowed.
		Invoke("TackleSeal", 1.0f);
	}
	
    // Every frame 
    // Move towards the seal 
	void Update () {
		if(_tackleSeal && _obstacle.isAlive) {
			// Moves 0.1 units each frame, so speed depends on frame rate.
			transform.position = Vector3.MoveTowards(transform.position, BabySeal.instance.transform.position, 0.1f );
		}
        // Play particals if close to seal
		if(Mathf.Abs(transform.position.x - BabySeal.instance.gameObject.transform.position.x) < 1.0f && !_done && _tackleSeal) {
			_done = true;
			_sealParticles.fightCloud.Play(false);
		}
	}

    // Disable movement and collison and slide towards the seal
	void TackleSeal () {
		_obstacleRun.enabled = false;
		_obstacle.enabled = false;
		_tackleSeal = true;
		// Turns round to face a seal that is to its left.
		if(transform.position.x > BabySeal.instance.transform.position.x) {
			transform.rotation = Quaternion.Euler(0, 180, 0);
		}
		Debug.Log("TackleSeal");
	}
}
