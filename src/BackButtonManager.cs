/*
 * Routes the Escape key, which Unity also raises for the Android back button, to one registered
 * handler. A popup handler wins over the screen handler, and nothing runs while the screen wipe is
 * visible. The singleton survives scene loads, and each registration replaces the previous handler
 * of its kind.
 */
using UnityEngine;

public class BackButtonManager : MonoBehaviour {
	public static BackButtonManager Instance;

	private System.Action backButtonDel;
	private System.Action popupBackButtonDel;

	private bool keepCurrentDelegate;
	
	void Awake() {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (ScreenWipe.Instance.tween.gameObject.activeSelf)
				return;

			if (popupBackButtonDel != null) {
				// The handler stays until its popup really closes (a refused press leaves it).
				popupBackButtonDel();
				return;
			}

			if (backButtonDel != null) {
				backButtonDel();
			}
		}
	}

	public void OnBackButtonPressed(System.Action del) {
		backButtonDel = del;
	}

	public void OnPopupBackButtonPressed(System.Action del, bool keepDel = false) {
		popupBackButtonDel = del;
		
	}
}
