/*
 * Ping-pongs the UITexture hue between 0 and 1 each frame; speed scales the rate.
 */
using UnityEngine;


public class Rainbowify : MonoBehaviour 
{
	
	public float speed;
	private UITexture _renderer;
	
	
	void Start()
	{
		_renderer = GetComponent<UITexture>();
	}
	
	void Update()
	{
		
        _renderer.color = HSBColor.ToColor( new HSBColor( Mathf.PingPong(Time.time * speed, 1), 1, 1) ) ;
	}
	
}
