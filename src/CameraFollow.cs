/*
 * Moves an orthographic camera after the target. In the menu it uses a menu offset and zoom; in
 * play it uses an offset that leads downward when falling, a clamped height, and a zoom that grows
 * with height. FixedUpdate drives it normally, and Update takes over only while timeScale is 0,
 * since FixedUpdate is not called then. Both skip all work while hanging, with no seal, or while a
 * flying seal is still left of startFollowX.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour {

	public static CameraFollow instance;
	public Transform target;
	public Vector3 offset;
	public float smoothingY;
	public float minY, maxY = 10, smoothingZoom = 5;
	public float offscreenOffset = 1f;
	public float fallingOffset = 2f;
	
	public static System.Action WentOffScreen = delegate{};
	public static System.Action BackOnScreen = delegate{};
	public float minZoom = 2;
	public float maxZoom = 4;
	public float startingZoom;
	public float startingMin;
	public float groundHeightMax = -10;
	public float startFollowX = 5;
	public Camera cam;
	private bool isOffScreen;
	private bool hanging;
	private bool ready;
	public float baseY;
	private float targetSize;
	public float _cameraLockY = -10.5f;
	
	[Header("Menu Camera Settings")]
	public Vector3 menuOffset;
	public float menuZoom;
	public bool inMenu;
	
	void Awake() {
		instance = this;
	}
	
	void Start () {
		cam.orthographicSize = minZoom;
		SetCameraMode (true);
	}
	
	/// <summary>
	/// Also freezes FatBird in the menu and resumes it in play.
	/// </summary>
	public void SetCameraMode( bool isInMenu ) {
		inMenu = isInMenu;
		if( isInMenu ) {
			FatBird.instance.Freeze();
		}
		else {
			FatBird.instance.Resume();
		}
	}
	
	void FixedUpdate() {
		
		if(BabySeal.instance == null || hanging || (BabySeal.instance.transform.position.x < startFollowX &&
			BabySeal.instance.isFlying)) {
			return;
		}
		
		CameraPosition();
		CameraSize();
	}
	
	void Update () {
		if(BabySeal.instance == null || hanging || (BabySeal.instance.transform.position.x < startFollowX &&
			BabySeal.instance.isFlying)) {
			return;
		}
		
		if (Time.timeScale == 0) {
			CameraPosition();
			CameraSize();
		}
	}
	
	public Vector3 GetPlayerPosition() {
		return transform.position - BabySeal.instance.transform.position;
	}
	
	public bool CameraIsFocused() {
		float dist = (transform.position - target.position).magnitude;
		if (dist < 5) { return true; }
		return false;
	}
	
	public void SnapCamera() {
		Vector3 targetPos = target.position + offset;
		targetPos.y = Mathf.Clamp(targetPos.y, minY, maxY);
		// The two-argument Vector3 constructor sets z to 0.
		transform.position = new Vector3(targetPos.x, targetPos.y);
	}
	
	public void CameraPosition() {

		Vector3 targetPos = Vector3.zero;
		if (inMenu) {
			targetPos = target.position +  menuOffset;
		}
		else {
			targetPos = target.position +  offset;
			float velocityY = BabySeal.instance.rigidBody.velocity.y;
			// Example: falling at -10 gives min(1.5, fallingOffset 2) = 1.5, so the target drops
			// 1.5 units; when rising this value is negative and the check below ignores it.
			float fallingOffsetY = Mathf.Min(-velocityY * 0.15f, fallingOffset);
			if (velocityY < 0) {
				targetPos += new Vector3(0f, -fallingOffsetY, 0f);
			}
			// Flying uses minY as the floor, while grounded or GayBot-state play uses startingMin.
			if (BabySeal.instance.isFlying && BabySeal.instance.GetCurrentSealState() != SealState.GayBot) {
				targetPos.y = Mathf.Clamp(targetPos.y, minY, maxY);
			}
			else {
				targetPos.y = Mathf.Clamp(targetPos.y, startingMin, maxY);
			}
			
			// The events fire once per crossing of height 19, not every frame the seal is above
			// it.
			if (BabySeal.instance.GetHeight() > 19){
				if (!isOffScreen) {
					WentOffScreen();
				}
				isOffScreen = true;
			}
			else {
				if (isOffScreen) {
					BackOnScreen();
				}
				isOffScreen = false;
				
			}
			
		}
		
		// On the ground all axes ease in. While flying, x snaps to the target, only y eases, and z
		// becomes 0.
		if (!BabySeal.instance.isFlying) {
			transform.position = Vector3.Lerp(transform.position, targetPos, smoothingY * DeltaTime());
		}
		else {
			transform.position = new Vector3(targetPos.x, Mathf.Lerp(transform.position.y, targetPos.y, smoothingY * DeltaTime()));
		}
	}
	
	public void CameraSize() {
		if (inMenu) {
			targetSize = menuZoom;
		}
		else {
			targetSize = BabySeal.instance.isFlying ? minZoom : startingZoom;
			if (target.position.y > baseY) {
				// Example with the field defaults (minZoom 2, maxZoom 4): baseY 0 and target y 10
				// give 2 + 10/5 = 4, and the cap below keeps it at 4.
				targetSize = minZoom + (target.position.y - baseY) / 5;
			}
			// The GayBot state never zooms in tighter than startingZoom.
			if (BabySeal.instance.GetCurrentSealState() == SealState.GayBot && targetSize < startingZoom) {
				targetSize = startingZoom;
			}
			if (targetSize > maxZoom) {
				targetSize = maxZoom;
			}
		}
		cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, targetSize, smoothingZoom * DeltaTime());
	}
	
	// While time is paused the frame's real time, so the camera still moves then.
	float DeltaTime() {
		return Time.timeScale == 0 ? Time.unscaledDeltaTime : Time.deltaTime;
	}
	
	public void Hang(float duration) {
		StartCoroutine(HangForSeconds(duration));
	}
	
	/// <summary>
	/// Stop and Resume set the same flag as Hang, so a running Hang clears it again when its wait
	/// ends.
	/// </summary>
	public void Stop() {
		hanging = true;
	}
	
	public void Resume() {
		hanging = false;
	}
	
	public bool IsHanging() {
		return hanging;
	}
	
	public bool IsReady() {
		return ready;
	}
	
	/// <summary>
	/// WaitForSeconds runs on scaled time, so a hang does not elapse while paused. ready turns true
	/// 0.05 s after hanging ends.
	/// </summary>
	IEnumerator HangForSeconds(float duration) {
		ready = false;
		hanging = true;
		yield return new WaitForSeconds(duration);
		hanging = false;
		yield return new WaitForSeconds(0.05f);
		ready = true;
	}
	
}
