/*
 * Registers itself as the static front or back ocean, depending on isFront. Each frame it copies
 * baseWater's sprite name for OceanFollow to read. With several instances per side, the last one
 * to run Awake wins.
 */
using UnityEngine;

public class OceanAnimation : MonoBehaviour
{
	public static OceanAnimation back;

	public static OceanAnimation front;

	public bool isFront;

	public UISprite baseWater;

	public string spriteName;

	private void Awake()
	{
		if (this.isFront)
		{
			OceanAnimation.front = this;
		}
		else
		{
			OceanAnimation.back = this;
		}
	}

	private void Update()
	{
		if (this.baseWater != null)
		{
			this.spriteName = this.baseWater.spriteName;
		}
	}
}
