/*
 * A component whose Start and Update are empty, so attaching it does nothing.
 */
using UnityEngine;

public class SyncVolumeToSoundManager : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
}
