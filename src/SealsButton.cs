/*
 * Tints a button's label, icon and background white or grey, hides its GameObject, and forwards a
 * push to a target as a named message.
 */
using UnityEngine;

public class SealsButton : MonoBehaviour {

	public UILabel label;

	/// <summary>
	/// DisplayButton recolours the label only when this is set, while the icon and background are
	/// tinted either way.
	/// </summary>
	public bool labelIsGreyed;

	public UISprite icon;

	public UISprite bg;

	public GameObject target;

	public string message;

	public void DisplayButton(bool isActive) {
		if (isActive) {
			if (label != null && labelIsGreyed) {
				label.color = Color.white;
			}
			if (icon != null) {
				icon.color = Color.white;
			}
			if (bg != null) {
				bg.color = Color.white;
			}
		} else {
			if (label != null && labelIsGreyed) {
				label.color = Color.grey;
			}
			if (icon != null) {
				icon.color = Color.grey;
			}
			if (bg != null) {
				bg.color = Color.grey;
			}
		}
	}

	public void HideButton() {
		this.gameObject.SetActive(false);
	}

	public void PushButton() {
		if (target != null) {
			// DontRequireReceiver lets this pass without error when nothing on target has a method
			// named message.
			target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}

}
