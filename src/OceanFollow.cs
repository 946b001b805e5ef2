/*
 * Each frame copies the front or back ocean's sprite name, which needs that static instance to be
 * set.
 */
using UnityEngine;

public class OceanFollow : MonoBehaviour
{
	public UISprite sprite;

	public bool isFront;

	private void Update()
	{
		if (this.isFront)
		{
			this.sprite.spriteName = OceanAnimation.front.spriteName;
		}
		else
		{
			this.sprite.spriteName = OceanAnimation.back.spriteName;
		}
	}
}
