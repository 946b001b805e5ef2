/*
 * On Start, gives this sprite a plain or Red poacher name and passes that name to the parent
 * Obstacle.
 */
using UnityEngine;

public class RandomizeSprite : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		UISprite mySprite = this.GetComponent<UISprite>();

		if (mySprite != null)
		{
			mySprite.spriteName = "unarmedPoacher" + RandomPoacherColor();
			this.GetComponentInParent<Obstacle>().SetStartSprite(mySprite.spriteName);
		}
	}

	string RandomPoacherColor ()
	{
		// Range with integer bounds yields 0 to 10, and values 6 to 10 return Red, which is 5
		// chances in 11.
		if (Random.Range(0, 11) > 5)
			return "Red";
		return string.Empty;
	}
}
