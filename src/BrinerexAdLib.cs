using UnityEngine;

public class BrinerexAdLib : MonoBehaviour {
	/// <summary>
	/// Touching TelmeTraPlatform here also runs its static constructor, which creates the Android
	/// binding.
	/// </summary>
	public static void SetPlatform(TelmeTra.Platform currentPlatform) {
		TelmeTra.TelmeTraPlatform.currentPlatform = currentPlatform;
	}
}
