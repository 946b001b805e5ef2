/*
 * ObstacleInit turns on the warning label and pins the obstacle at its current x offset from the
 * seal for waitTime seconds. After 1 s it starts FlashLabel, which re-invokes itself every 0.1 s
 * to toggle the label and re-show the IceWall tutorial. Update cancels the flashing and hides the
 * label once the obstacle is left of the viewport centre; OnDisable does the same.
 */
using UnityEngine;

public class ObstacleUIWarning : MonoBehaviour
{
	public float waitTime;

	private float _timer;

	private float _holdX;

	[SerializeField]
	private bool _holding;

	public void ObstacleInit()
	{
		BabySealControls.instance.warningLabel.enabled = true;
		this._holdX = base.transform.position.x - BabySeal.instance.rigidBody.transform.position.x;
		this._holding = true;
		this._timer = 0f;
		base.Invoke("FlashLabel", 1f);
	}

	private void OnDisable()
	{
		base.CancelInvoke("FlashLabel");
		if (BabySealControls.instance)
		{
			BabySealControls.instance.warningLabel.enabled = false;
		}
	}

	private void Update()
	{
		if (this._holding)
		{
			this._timer += Time.deltaTime;
			// Converting the Vector2 sets z to 0.
			base.transform.position = new Vector2(this._holdX + BabySeal.instance.rigidBody.transform.position.x, base.transform.position.y);
			if (this._timer > this.waitTime)
			{
				this._timer = 0f;
				this._holding = false;
			}
		}
		// Checked every frame after the hold, so the label stays off once the obstacle is past the
		// centre.
		if (Camera.main.WorldToViewportPoint(base.transform.position).x < 0.5f)
		{
			BabySealControls.instance.warningLabel.enabled = false;
			base.CancelInvoke("FlashLabel");
		}
	}

	private void FlashLabel()
	{
		Dialog.instance.ShowTutorial(TutorialTrigger.IceWall, null);
		BabySealControls.instance.warningLabel.enabled = !BabySealControls.instance.warningLabel.enabled;
		base.Invoke("FlashLabel", 0.1f);
	}
}
