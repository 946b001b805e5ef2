/*
 * Stores the first child sprite's name in Start. The first SwitchSprite call appends "Dead" to
 * that name, and later calls do nothing.
 */
using UnityEngine;

public class OnHitSwitchTo : MonoBehaviour
{
	private string _spriteName;

	private UISprite _uisprite;

	private bool dead;

	private void Start()
	{
		this._uisprite = base.GetComponentInChildren<UISprite>();
		if (this._uisprite != null)
		{
			this._spriteName = this._uisprite.spriteName;
		}
	}

	public void SwitchSprite()
	{
		if (this._uisprite != null && !this.dead)
		{
			Debug.Log("SwitchSprite");
			// Builds from the stored name, so the suffix is never added twice.
			this._uisprite.spriteName = this._spriteName + "Dead";
			this.dead = true;
		}
	}
}
