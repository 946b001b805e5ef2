/*
 * Shows a tutorial dialog either by proximity or on hit. In proximity mode, a tutorial the player
 * has not yet viewed is shown once, when the obstacle is less than 5 units ahead of the seal and
 * the seal's height is below 6. In hit mode, the dialog is shown on each hit.
 */
using UnityEngine;

public class ObstacleTutorial : MonoBehaviour
{
	public TutorialTrigger trigger;

	public bool usesProximity;

	private bool tutorialPending;

	private void Start()
	{
		if (this.usesProximity)
		{
			this.tutorialPending = !PlayerInventory.instance.HasViewedTutorial(this.trigger);
		}
	}

	private void ObstacleInit()
	{
		if (this.usesProximity)
		{
			this.tutorialPending = !PlayerInventory.instance.HasViewedTutorial(this.trigger);
		}
	}

	private void Update()
	{
		if (this.tutorialPending)
		{
			float distanceAhead = base.transform.position.x - BabySeal.instance.transform.position.x;
			// distanceAhead also falls below 5 when the obstacle is behind the seal, so a passed
			// obstacle still triggers the dialog.
			if (distanceAhead < 5f && BabySeal.instance.GetHeight() < 6)
			{
				Dialog.instance.ShowTutorial(this.trigger, null);
				this.tutorialPending = false;
			}
		}
	}

	private void HitBySeal(BabySeal seal)
	{
		// Proximity obstacles ignore hits.
		if (this.usesProximity)
		{
			return;
		}
		SealState currentSealState = seal.GetCurrentSealState();
		// While the seal is in the Crad, Addison or October state, only the matching triggers show
		// their dialog.
		if (currentSealState == SealState.Crad || currentSealState == SealState.Addison || currentSealState == SealState.October)
		{
			if (this.trigger != TutorialTrigger.Crad && this.trigger != TutorialTrigger.Addison && this.trigger != TutorialTrigger.October)
			{
				return;
			}
		}
		Dialog.instance.ShowTutorial(this.trigger, null);
	}
}
