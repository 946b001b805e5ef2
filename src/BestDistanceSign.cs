/*
 * Positions the sign along x by the saved best distance and labels it in whole metres.
 */
using UnityEngine;

public class BestDistanceSign : MonoBehaviour {

	public static BestDistanceSign instance;
	public UILabel bestLabel;

	void Awake() {
		instance = this;
	}

	public void Start() {
		SetBestSign ();
	}

	public void SetBestSign() {
		float best = PlayerInventory.instance.GetBestDistance ();
		// Bests under 5 park the sign at x -1000; otherwise best 10, for example, gives x =
		// 10*175+280 = 2030.
		if (best < 5) {
			transform.localPosition = new Vector3(-1000,125,0);
		}
		else {
			transform.localPosition = new Vector3(best*175+280,125,0);
		}
		bestLabel.text = (int)best + " M";
	}
}
