/*
 * On ObstacleInit, destroys the coins from the previous layout, picks a random coin configuration
 * and instantiates one collection coin as a child for each of its points, placed at that point
 * scaled by seperation.
 */
using UnityEngine;

public class ObstacleCollectionSpawner : MonoBehaviour 
{
	public float seperation;
	public System.Collections.Generic.List<GameObject> obstacles = new System.Collections.Generic.List<GameObject>();

	void ObstacleInit()
	{
		foreach(GameObject go in obstacles)
		{
			Destroy(go);
		}
		
		obstacles = new System.Collections.Generic.List<GameObject>();
		
		int index = Random.Range(0,GameConstants.coinConfigurations.Count);
		
		foreach(Vector2 v in GameConstants.coinConfigurations[index])
		{		
			GameObject coin = Instantiate(CoinManager.instance.collectionCoin) as GameObject;
			coin.transform.parent = transform;
			// For example, the point (1,2) with seperation 0.5 lands at local (0.5,1,0).
			coin.transform.localPosition = v * seperation;
			coin.transform.localScale = Vector3.one;
			obstacles.Add(coin);
		}
	}
}
