/*
 * Flash makes the overlay sprite fully opaque; each frame it then fades toward transparent and
 * copies the main sprite's fill amount.
 */
using UnityEngine;

public class NorthernLightsFlasher : MonoBehaviour 
{
	public static NorthernLightsFlasher instance;
	
	public UISprite flasher;
	public UISprite mainFill;
	
	void Awake()
	{
		instance = this;
	}
	
	void Update()
	{
		flasher.alpha = Mathf.Lerp(flasher.alpha,0,10.0f*Time.deltaTime);
		flasher.fillAmount = mainFill.fillAmount;
	}
	
	public void Flash()
	{
		flasher.alpha = 1;
	}
}
