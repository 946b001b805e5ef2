/*
 * Moves this object onto a target's position every frame. It can optionally keep its own z.
 */
using UnityEngine;

public class TrackObject : MonoBehaviour {
	public Transform objectToTrack;
	public bool ignoreZ;
	
	Vector3 tmpPos;
	void Update() {
		if(objectToTrack != null) {
			tmpPos = objectToTrack.position;
			if(ignoreZ) {
				tmpPos.z = transform.position.z;	
			}
			transform.position = tmpPos;
		}
	}

}
