/// <summary>
/// A dialog for playing a message on-screen;
/// can be used for any info that the player
/// needs to know,
/// </summary>
using UnityEngine;

/// <summary>
/// While shouldBlock is true, Close returns at once, so no dialog can be dismissed until
/// Block(false) is called. Tutorials and rewards also refuse to close for 1.1 seconds after
/// opening.
/// </summary>
public class Dialog : MonoBehaviour {

	/// <summary>
	/// Set in Awake. Other code reaches the dialog only through this reference, so it points at the
	/// last Dialog to wake.
	/// </summary>
	public static Dialog instance;

	public UIPanel panel;
	public GameObject alertPanel;
	public UILabel alertLabel;
	public GameObject tutorialPanel;
	public UILabel tutorialTitle;
	public UILabel tutorialDesc;
	public UITexture tutorialTex;
	public TweenPosition tutorialTween;
	public GameObject confirmPanel;
	public UILabel confirmMessage;
	public GameObject rewardPanel;
	public UILabel rewardTitle;
	public UILabel rewardAmount;
	public TweenScale rewardTween;

    /// <summary>
    /// Set by ShowConfirmation and run by ConfirmButton. It is not cleared afterwards.
    /// </summary>
    private System.Action OnConfirmButton;

	public TutorialTrigger nextPage;
	private System.Action closeCallback;
	/// <summary>
	/// Chosen per trigger in ShowTutorial. Close sets Time.timeScale back to 1 only when this is
	/// true, so the three triggers listed there leave game time stopped after their page closes.
	/// </summary>
	private bool shouldResume;
	private bool shouldBlock;

	private bool isTutorial;
	private bool isReward;
	/// <summary>
	/// Stamped by ShowTutorial and ShowRewarded. Close compares it against the 1.1 second limit.
	/// </summary>
	private System.DateTime openTime;

	private void Awake () {
	
		instance = this;
	
	}

    public void ShowConfirmation(string msg, System.Action OnConfirm)
    {
        panel.gameObject.SetActive(true);
        confirmPanel.SetActive(true);
        rewardPanel.SetActive(false);
        alertPanel.SetActive(false);
        tutorialPanel.SetActive(false);

        confirmMessage.text = msg;
        OnConfirmButton = OnConfirm;

        BackButtonManager.Instance.OnPopupBackButtonPressed(Close);
    }

    /// <summary>
    /// Closing first means a callback that opens another dialog is not hidden again by this Close.
    /// </summary>
    public void ConfirmButton()
    {
        Close();
        OnConfirmButton();
    }

	public void Block(bool block = true) {
	
		shouldBlock = block;
	
	}

	public void ShowAlert(string msg) {
	
		panel.gameObject.SetActive(true);
		alertPanel.SetActive(true);
		rewardPanel.SetActive(false);
		confirmPanel.SetActive(false);
		tutorialPanel.SetActive(false);

		alertLabel.text = msg;

		BackButtonManager.Instance.OnPopupBackButtonPressed(Close);
	}

	public void ShowTutorial(TutorialTrigger trigger, System.Action callback = null) {
		// Shows nothing when the trigger was already viewed. It also shows nothing while the seal
		// is in the state tested below, unless the trigger is the one paired with that state.
		if(PlayerInventory.instance.HasViewedTutorial(trigger) ||
			(BabySeal.instance.GetCurrentSealState() == SealState.GayBot && trigger != TutorialTrigger.Gaybot))
			return;

		openTime = System.DateTime.Now;

		// Time.timeScale 0 halts scaled-time updates. Close restores 1 only when shouldResume is
		// set.
		Time.timeScale = 0;

		if (trigger == TutorialTrigger.Addison || trigger == TutorialTrigger.Crad || trigger == TutorialTrigger.October) {
			shouldResume = false;
		} else {
			shouldResume = true;
		}

		isTutorial = true;
		BabySealControls.instance.isPaused = true;
		panel.gameObject.SetActive(true);
		rewardPanel.SetActive(false);
		alertPanel.SetActive(false);
		tutorialPanel.SetActive(true);
		confirmPanel.SetActive(false);

		string title = GameConstants.tutorials[trigger].title;
		string description = GameConstants.tutorials[trigger].description;
		string pref = GameConstants.tutorials[trigger].pref;
		// Close reads nextPage to chain straight to the following page.
		nextPage = GameConstants.tutorials[trigger].nextPage;
		// A null callback keeps any earlier closeCallback, so a chained page still runs the first page's
		// callback when the chain ends.
		if(callback != null) {
			closeCallback = callback;
		}

		tutorialTitle.text = string.Empty;
		tutorialDesc.text = description;
		tutorialTex.mainTexture = Resources.Load(pref) as Texture2D;

		// Marked viewed now, so a second call with the same trigger returns at the top.
		PlayerInventory.instance.ViewTutorial(trigger);

		tutorialTween.ResetToBeginning();
		tutorialTween.PlayForward();

		// The second argument is true only when another page follows this one.
		BackButtonManager.Instance.OnPopupBackButtonPressed(Close, nextPage != TutorialTrigger.Invalid);
	}

	public void ShowRewarded(string title, string amount) {
	
		openTime = System.DateTime.Now;

		panel.gameObject.SetActive(true);
		rewardPanel.SetActive(true);
		alertPanel.SetActive(false);
		confirmPanel.SetActive(false);
		tutorialPanel.SetActive(false);

		// Starting from zero scale makes the tween grow the panel in on every show.
		rewardTween.transform.localScale = Vector3.zero;
		rewardTween.ResetForForward();
		rewardTween.PlayForward();

		isReward = true;

		rewardTitle.text = title;
		rewardAmount.text = amount;

		BackButtonManager.Instance.OnPopupBackButtonPressed(Close);

		BabySealHud.instance.UpdateCoinLabel(false);
	}

	public void Close() {

		if(BabySealControls.instance.watchingVideo || shouldBlock)
			return;

		if(isTutorial || isReward) {
			System.DateTime current = System.DateTime.Now;

			// A close within 1.1 seconds is dropped; a tap 0.8 seconds after opening does nothing.
			if((current - openTime).TotalSeconds < 1.1)
				return;
		}
	
		SoundManager.instance.PlaySoundEffect (GameConstants.SOUND_MenuClick);

		// A chained tutorial replaces this page without running the callback or resuming; the last
		// page, or one whose next page was already seen, does both.
		if(nextPage != TutorialTrigger.Invalid && !PlayerInventory.instance.HasViewedTutorial(nextPage)) {
			ShowTutorial(nextPage);
			return;
		}

		// A dialog closed by its button no longer answers the back button.
		BackButtonManager.Instance.OnPopupBackButtonPressed(null);

		if(closeCallback != null)
			closeCallback();

		closeCallback = null;

		BabySealControls.instance.isPaused = false;
		panel.gameObject.SetActive(false);
		alertPanel.SetActive(false);
		rewardPanel.SetActive(false);
		tutorialPanel.SetActive(false);

		// Reset so a later alert or confirmation is neither chained nor held by the time check.
		nextPage = TutorialTrigger.Invalid;
		isTutorial = false;
		isReward = false;

		if(shouldResume)
			Time.timeScale = 1;
	}
}
