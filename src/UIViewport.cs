/*
 * Each LateUpdate, sets this camera's viewport to the screen rectangle spanned by two world
 * transforms as seen by the source camera, and scales its orthographic size by that rectangle's
 * height.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	private Camera mCam;
	
	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Dividing by screen size gives normalized viewport values; the bottom-right's y is
			// the rect's origin because screen y grows upward.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			float size = fullSize * rect.height;
			
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
