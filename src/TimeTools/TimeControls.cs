using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TimeTools {
	
	class TimeControls : MonoBehaviour {
		
		public void SlowTime(float scale,float duration){
			StartCoroutine(DoSlowTime(scale,duration));
		}

		/// <summary>
		/// Waits on real time, because game time is scaled down or stopped while this runs;
		/// overlapping calls race and the first to finish sets the scale back to 1.
		/// </summary>
		IEnumerator DoSlowTime(float scale,float duration){
			// Out-of-range requests are clamped, so a scale of 5 runs at 2 and a negative scale
			// freezes time.
			scale = Mathf.Clamp(scale,0,2);
			Time.timeScale = scale;
			float slowEndTime = Time.realtimeSinceStartup + duration;
			while(Time.realtimeSinceStartup < slowEndTime) {
				yield return 0;
			}
			Time.timeScale = 1;
		}

		public void StopTime(float duration){
			StartCoroutine(DoStopTime(duration));
		}
		
		/// <summary>
		/// Freezes game time for duration real seconds, then always restores a scale of 1, not the scale
		/// in use before.
		/// </summary>
		IEnumerator DoStopTime(float duration){
			Time.timeScale = 0;
			float pauseEndTime = Time.realtimeSinceStartup + duration;
			while(Time.realtimeSinceStartup < pauseEndTime) {
				yield return 0;
			}
			Time.timeScale = 1;
		}
		
	}
}
