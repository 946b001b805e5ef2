/*
 * Fills the stats panel with lifetime totals and bests read from PlayerInventory each time it is
 * enabled. Distances and heights get an " M" suffix and completion gets " %". Closing the panel,
 * by button or back button, returns to the main menu.
 */
using UnityEngine;

public class StatsHUD : MonoBehaviour {
	public UILabel totalCoins;
	public UILabel totalDistance;
	public UILabel maxDistance;
	public UILabel maxHeight;
	public UILabel snowmenDestroyed;
	public UILabel timesLaunched;
	public UILabel completedPercent;
	
	void OnEnable () {
		SetupStats();
		BackButtonManager.Instance.OnBackButtonPressed(CloseStats);
	}
	
	void SetupStats() {
		totalCoins.text = PlayerInventory.instance.GetTotalCoinsCollected().ToString();
		totalDistance.text = PlayerInventory.instance.GetTotalDistance()+" M";
		maxDistance.text = PlayerInventory.instance.GetBestDistance()+" M";
		maxHeight.text = PlayerInventory.instance.GetBestHeight()+" M";
		snowmenDestroyed.text = PlayerInventory.instance.GetTotalSnowmenDestroyed().ToString();
		timesLaunched.text = PlayerInventory.instance.GetTimesLaunched().ToString();
		completedPercent.text = PlayerInventory.instance.GetCompletionPercent()+ " %";
	}
	
	public void CloseStats() {
		PanelManager.instance.ShowPanel(PanelType.Main);
	}
}
