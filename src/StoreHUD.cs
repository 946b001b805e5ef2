/*
 * Runs the store screen, which has four tabs: upgrades, clubs, seals and items. On first view,
 * each tab builds one button per info prefab held by PlayerInventory. The tab then shows its page,
 * tints its tab background and configures every button. `viewID` tracks the open tab, and
 * `keepPage` makes one rebuild skip the click sound. After purchases, `RefreshView` rebuilds the
 * current tab, and `CloseStore` destroys all buttons and routes back to the game or the main menu.
 */
using UnityEngine;

public class StoreHUD : MonoBehaviour {
	public static StoreHUD instance;
	
	public UILabel coinsLabel;
	
	public GameObject upgrades;
	public GameObject clubs;
	public GameObject newClubIcon;
	public GameObject seals;
	public GameObject newSealIcon;
	public GameObject items;
	
	public UISprite upgradesBG;
	public UISprite clubsBG;
	public UISprite sealsBG;
	public UISprite itemsBG;
	
	UpgradeItem[] upgradeItems;
	ClubItem[] clubItems;
	SealItem[] sealItems;
	StoreItem[] storeItems;
	
	public Color[] pipColors;
	
	/// <summary>
	/// Holds the open tab: -1 for none, 0 for upgrades, 1 for clubs, 2 for seals and 3 for items.
	/// Each Show method returns early when its own id is already set.
	/// </summary>
	int viewID = 0;
	/// <summary>
	/// Read and cleared by the next Show call: when it is true, that call skips the click sound.
	/// </summary>
	bool keepPage;
	
	bool fromGame;
		
	public UIGrid upgradeGrid;
	public UIGrid clubsGrid;
	public UIGrid sealsGrid;
	public UIGrid itemsGrid;
	
	void Awake() {
		instance = this;
		// Empty arrays, rather than null, let the Length checks and ClearButtons loops run before
		// any tab has been built.
		upgradeItems = new UpgradeItem[0];
		clubItems = new ClubItem[0];
		sealItems = new SealItem[0];
		storeItems = new StoreItem[0];
	}
	
	void OnEnable () {
		BackButtonManager.Instance.OnBackButtonPressed(CloseStore);
	}
	
	void OnDisable() {
		// Cancels a pending ShowStoreTutorial and Repose if the store closes before they fire.
		CancelInvoke();
	}
	
	void Update() {
		if(Input.GetKeyDown(KeyCode.X)) {
			Repose();
		}
	}
	
	public void OpenStore(bool comingFromGame) {
		
		// Setting -1 stops the tab guard in ShowUpgrades from skipping the first build.
		viewID = -1;
		fromGame = comingFromGame;
		
		PanelManager.instance.ShowPanel(PanelType.Store);
		ShowUpgrades(true);
		SetupNewUnlocks();
		
		UpdateCoinLabel();
		
		// The badge is marked as seen only when it would have been shown.
		if(PlayerInventory.instance.HasPurchasableUpgrades()) {
			PlayerPrefs.SetInt("has_viewed_badge", 1);
		}
		
		Invoke("ShowStoreTutorial", 2.5f);
	}
	
	public void ShowStoreTutorial() {
		if(Dialog.instance) {
			Dialog.instance.ShowTutorial(TutorialTrigger.Store2);
		}
	}
	
	public void UpdateCoinLabel() {
		coinsLabel.text = PlayerInventory.instance.GetCoinCount().ToString();
	}
	
	public void UpgradesClicked() {
		ShowUpgrades();
	}
	
	public void CostumesClicked() {
		ShowSeals();
	}
	
	public void ClubsClicked() {
		ShowClubs();
	}

	public void StoreClicked() {
		ShowItems();
	}
	
	/// <summary>
	/// Destroys every button built so far and empties the arrays, so the next visit to each tab
	/// builds its buttons again from the prefabs.
	/// </summary>
	public void ClearButtons() {
		for(int i = 0; i < upgradeItems.Length; i++) {
			Destroy(upgradeItems[i].gameObject);
		}
		for(int i = 0; i < clubItems.Length; i++) {
			Destroy(clubItems[i].gameObject);
		}
		for(int i = 0; i < sealItems.Length; i++) {
			Destroy(sealItems[i].gameObject);
		}
		for(int i = 0; i < storeItems.Length; i++) {
			Destroy(storeItems[i].gameObject);
		}
		upgradeItems = new UpgradeItem[0];
		clubItems = new ClubItem[0];
		sealItems = new SealItem[0];
		storeItems = new StoreItem[0];
	}
	
	public void ShowUpgrades(bool shouldReposition = true) {
		if(viewID == 0) {
			return;	
		}
		if(!keepPage) {
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_MenuClick);
		}
		else {
			keepPage = false;	
		}
		
		viewID = 0;
		
		// Buttons are built lazily, one per upgrade info. They are stacked 275 units apart going
		// down, so button 2 starts at y = -550 before the grid repositions.
		if(upgradeItems.Length == 0) {
			int count = PlayerInventory.instance.upgradeInfoPrefabs.Length;
			
			upgradeItems = new UpgradeItem[count];
			
			for(int i = 0; i < count; i++) {
				GameObject button = Instantiate(Resources.Load("UpgradeButton") as GameObject) as GameObject;
				button.transform.parent = upgradeGrid.transform;
				button.transform.localScale = Vector3.one;
				button.transform.localPosition = new Vector3(0, i * -275, 0);
				
				upgradeItems[i] = button.GetComponent<UpgradeItem>();
				
			}
		}
		
		upgrades.SetActive(true);
		clubs.SetActive(false);
		seals.SetActive(false);
		items.SetActive(false);
		
		// This line indexes upgradeItems[0], so centering needs at least one upgrade info.
		if(shouldReposition) {
			upgradeGrid.GetComponent<UICenterOnChild>().enabled = true;
			upgradeGrid.GetComponent<UICenterOnChild>().CenterOn(upgradeItems[0].transform);
			upgradeGrid.Reposition();
			
			// A second recenter runs after one second, through the same path as the X key in
			// Update.
			Invoke("Repose", 1.0f);
		}
		
		upgradesBG.color = Color.white;
		clubsBG.color = Color.grey;
		sealsBG.color = Color.grey;
		itemsBG.color = Color.grey;
		
		UpgradeInfo[] infos = PlayerInventory.instance.upgradeInfoPrefabs;
		// The buttons were built with the same count as the infos, so the index i % infos.Length
		// equals i and button i gets info i.
		for(int i = 0; i < upgradeItems.Length; i++) {
			upgradeItems[i%infos.Length].SetupItem(infos[i]);
		}
		
		UpdateCoinLabel();
		
	}
	
	/// <summary>
	/// Centers the upgrade grid on its first button. It does nothing when no upgrade buttons exist.
	/// </summary>
	public void Repose() {
		if(upgradeItems == null || upgradeItems.Length == 0) {
			return;	
		}
		upgradeGrid.GetComponent<UICenterOnChild>().enabled = true;
		upgradeGrid.GetComponent<UICenterOnChild>().CenterOn(upgradeItems[0].transform);
		upgradeGrid.Reposition();
		
	}
	
	public void ShowClubs(bool shouldReposition = true) {
		
		if(viewID == 1) {
			return;	
		}
		if(!keepPage) {
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_MenuClick);
		}
		else {
			keepPage = false;	
		}
		
		viewID = 1;
		
		// Built the same way as the upgrade buttons: one per club info, 275 units apart.
		if(clubItems.Length == 0) {
			int count = PlayerInventory.instance.clubInfoPrefabs.Length;
			
			clubItems = new ClubItem[count];
			
			for(int i = 0; i < count; i++) {
				GameObject button = Instantiate(Resources.Load("ClubsButton") as GameObject) as GameObject;
				button.transform.parent = clubsGrid.transform;
				button.transform.localScale = Vector3.one;
				button.transform.localPosition = new Vector3(0, i * -275, 0);
				
				clubItems[i] = button.GetComponent<ClubItem>();
			}
		}
		
		upgrades.SetActive(false);
		clubs.SetActive(true);
		seals.SetActive(false);
		items.SetActive(false);
		
		if(shouldReposition) {
			clubsGrid.GetComponent<UICenterOnChild>().enabled = true;
			clubsGrid.GetComponent<UICenterOnChild>().CenterOn(clubItems[0].transform);
			clubsGrid.Reposition();
		}
		
		upgradesBG.color = Color.grey;
		clubsBG.color = Color.white;
		sealsBG.color = Color.grey;
		itemsBG.color = Color.grey;
		
		ClubInfo[] infos = PlayerInventory.instance.clubInfoPrefabs;
		for(int i = 0; i < clubItems.Length; i++) {
			clubItems[i%infos.Length].SetupItem(infos[i]);
		}
		
		UpdateCoinLabel();
		
	}
	
	public void ShowSeals(bool shouldReposition = true) {
		if(viewID == 2) {
			return;		
		}
		if(!keepPage) {
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_MenuClick);
		}
		else {
			keepPage = false;	
		}
		
		viewID = 2;
		
		// Built the same way: one seal button per seal info.
		if(sealItems.Length == 0) {
			int count = PlayerInventory.instance.sealInfoPrefabs.Length;
			
			sealItems = new SealItem[count];
			
			for(int i = 0; i < count; i++) {
				GameObject button = Instantiate(Resources.Load("SealButton") as GameObject) as GameObject;
				
				button.transform.parent = sealsGrid.transform;
				button.transform.localScale = Vector3.one;
				button.transform.localPosition = new Vector3(0, i * -275, 0);
				
				sealItems[i] = button.GetComponent<SealItem>();
			}
		}
		
		upgrades.SetActive(false);
		clubs.SetActive(false);
		seals.SetActive(true);
		items.SetActive(false);
		
		if(shouldReposition) {
			sealsGrid.GetComponent<UICenterOnChild>().enabled = true;
			sealsGrid.GetComponent<UICenterOnChild>().CenterOn(sealItems[0].transform);
			sealsGrid.Reposition();
		}
		
		upgradesBG.color = Color.grey;
		clubsBG.color = Color.grey;
		sealsBG.color = Color.white;
		itemsBG.color = Color.grey;
		
		SealInfo[] infos = PlayerInventory.instance.sealInfoPrefabs;
		for(int i = 0; i < sealItems.Length; i++) {
			sealItems[i%infos.Length].SetupItem(infos[i]);
		}
		
		UpdateCoinLabel();
	}
	
	/// <summary>
	/// This parameterless overload lets a button callback open the items tab with recentering.
	/// </summary>
	public void ShowItems() {
		ShowItems(true);
	}
	
	public void ShowItems(bool shouldReposition) {
		if(viewID == 3) {
			return;		
		}
		if(!keepPage) {
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_MenuClick);
		}
		else {
			keepPage = false;	
		}
		
		viewID = 3;
		
		if(storeItems.Length == 0) {

			int count = PlayerInventory.instance.itemInfoPrefabs.Length;
			
			storeItems = new StoreItem[count];
			
			for(int i = 0; i < count; i++) {
				GameObject button = Instantiate(Resources.Load("StoreButton") as GameObject) as GameObject;
				
				button.transform.parent = itemsGrid.transform;
				button.transform.localScale = Vector3.one;
				button.transform.localPosition = new Vector3(0, i * -275, 0);
				
				storeItems[i] = button.GetComponent<StoreItem>();
			}
		}
		
		upgrades.SetActive(false);
		clubs.SetActive(false);
		seals.SetActive(false);
		items.SetActive(true);
		
		if(shouldReposition) {
			itemsGrid.GetComponent<UICenterOnChild>().enabled = true;
			itemsGrid.GetComponent<UICenterOnChild>().CenterOn(storeItems[0].transform);
			itemsGrid.Reposition();
		}
		
		upgradesBG.color = Color.grey;
		clubsBG.color = Color.grey;
		sealsBG.color = Color.grey;
		itemsBG.color = Color.white;
		
		StoreItemInfo[] infos = PlayerInventory.instance.itemInfoPrefabs;
		for(int i = 0; i < storeItems.Length; i++) {
			storeItems[i%infos.Length].SetupItem(infos[i]);
		}
		
		UpdateCoinLabel();
	}
	
	/// <summary>
	/// Remembers the open tab and clears viewID so that tab's guard lets it rebuild. The tab is
	/// recentered only when the page is not kept. If no tab is open (-1), no tab is rebuilt, but
	/// the coin label and unlock icons still refresh.
	/// </summary>
	public void RefreshView(bool shouldKeepPage = false) {
		int shownView = viewID;
		viewID = -1;
		keepPage = shouldKeepPage;
		switch(shownView) {
		case 0:
			ShowUpgrades(!shouldKeepPage);
			break;
		case 1:
			ShowClubs(!shouldKeepPage);
			break;
		case 2:
			ShowSeals(!shouldKeepPage);
			break;
		case 3:
			ShowItems(!shouldKeepPage);
			break;
		}
		UpdateCoinLabel();
		SetupNewUnlocks();
	}
	
	public void SetupNewUnlocks() {
		newSealIcon.SetActive(PlayerInventory.instance.hasUnviewedSealUnlock());
		newClubIcon.SetActive(PlayerInventory.instance.hasUnviewedClubUnlock());
	}
	
	public void PurchaseCostume(SealType sealType) {
		// The purchase flag is set directly on the inventory's seal entry, and the store view is
		// then rebuilt.
		PlayerInventory.instance.GetSeal(sealType).isPurchased = true;

		keepPage = true;
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Purchase);
		
		// RefreshView sets keepPage from its argument, so the seal tab is rebuilt and recentered
		// here.
		RefreshView(false);
	}
	
	/// <summary>
	/// Closes any dialog first, then applies the product by comparing its id with the known product
	/// ids. Any other id grants nothing but still refreshes the view.
	/// </summary>
	public void PurchaseItem(string itemID) {
		Dialog.instance.Block(false);
		Dialog.instance.Close();

		if(itemID == GameConstants.IAP_NoAds) {
			PlayerInventory.instance.EnableNoAds();	
		}
		else if(itemID == GameConstants.IAP_SmallCoins) {
			PlayerInventory.instance.EarnCoins(GameConstants.IAP_SmallCoinsAmount);
		}
		else if(itemID == GameConstants.IAP_MediumCoins) {
			PlayerInventory.instance.EarnCoins(GameConstants.IAP_MediumCoinsAmount);
		}
		else if(itemID == GameConstants.IAP_LargeCoins) {
			PlayerInventory.instance.EarnCoins(GameConstants.IAP_LargeCoinsAmount);
		}
		else if(itemID == GameConstants.IAP_XLCoins) {
			PlayerInventory.instance.EarnCoins(GameConstants.IAP_XLCoinsAmount);
		}
		
		RefreshView(false);
	}
	
	public void CloseStore() {
		
		// Closing is refused while a panel transition is running.
		if(PanelManager.instance.inTransition) {
			Debug.LogError("Tried to play while in transition");
			return;
		}
		
		viewID = -1;
		// Clearing the view id and all buttons makes the next OpenStore build a fresh store.
		ClearButtons();
		
		// When the store was opened from a game, control goes back to the game. The seal, HUD and
		// controls are reset and game music restarts.
		if(fromGame) {
			
			PanelManager.instance.ShowPanel(PanelType.GameControls);
			PanelManager.instance.ShowPanel(PanelType.HUD, false);
			
			BabySeal.instance.Reset();
			BabySealHud.instance.Init();
			BabySealControls.instance.Init();
			SoundManager.instance.PlayGameMusic();
			CameraFollow.instance.SetCameraMode(false);
		}
		else {
			PanelManager.instance.ShowPanel(PanelType.Main);
			CameraFollow.instance.SetCameraMode(true);
		}
	}
}
