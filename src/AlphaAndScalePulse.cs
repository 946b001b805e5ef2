/*
 * Fades and grows a label in from hidden after a delay, then pulses its scale and alpha forever.
 * Update moves val between 0 and 1 and lerps both from the current minimum to the maximum.
 */
using UnityEngine;

public class AlphaAndScalePulse : MonoBehaviour {

	public float rate;
	public float initialRate;

	public float maxSize;
	public float minSize;
	public float initialSize;

	public float maxAlpha;
	public float minAlpha;
	public float initialAlpha;

	public float delayAppearance;
	public UILabel label;
	
	float val;
	bool running;

	int sign = 1;
	float _rate;
	
	float _alphMin;
	float _sizeMin;
	
	void OnEnable(){
		
		_alphMin = initialAlpha;
		_sizeMin = initialSize;
		
		_rate = initialRate;
		val = 0;
		sign = 1;
		
		transform.localScale = Vector3.zero;
		label.color = new Color(1,1,1,0);
		
		running = false;
		
		// Update does nothing until this delay ends, so the label stays at zero scale and fully
		// transparent.
		Invoke("StartRunning", delayAppearance);
	}
	
	void StartRunning(){
		running = true;
	}
	
	void Update () {
		
		if(!running)
			return;
		
		val += Time.deltaTime * _rate * sign;
		// The first peak ends the intro: later swings use the min values and the rate.
		if(val > 1){
			
			_alphMin = minAlpha;
			_sizeMin = minSize;
			
			_rate = rate;
			
			val = 1;
			sign = -1;
		}
		else if(val < 0){
			val = 0;
			sign = 1;
		}
		
		// With _sizeMin 0.8, maxSize 1.2 and val 0.5, the scale is 1.0.
		float scale = _sizeMin + (maxSize-_sizeMin) * val;
		transform.localScale = new Vector3(scale, scale, 1);
		
		label.color = new Color(1,1,1,_alphMin + (maxAlpha-_alphMin) * val);
		
	}
}
