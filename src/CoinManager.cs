/*
 * Holds a shared coin spawner and configures it before each burst: count, position, curve and step
 * are set in that order, then SpawnCoins runs. Awake publishes the static instance, and Start sets
 * a default curve and 60 coins.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CoinManager : MonoBehaviour {

	public GameObject coin;
	public GameObject collectionCoin;
    public SpawnCoinOnCurve coinSpawner;
    [SerializeField]
    public List<AnimationCurve> curves;
    public AnimationCurve eventCoinCurve;
	public static CoinManager instance;


	void Awake(){
		coinSpawner.SetCoin(coin);
		instance = this;
	}

	// Use this for initialization
	void Start () {
        coinSpawner.SetCurve(curves[0]);
		coinSpawner.SetCoinCount(60);
	}

	public void SpawnCoins(Vector3 spawnPoint, Vector2 step, AnimationCurve animCurve = null){
		coinSpawner.SetCoinCount(PlayerInventory.instance.GetCoinSpawnAmount());
        coinSpawner.transform.position = spawnPoint;

        if (animCurve == null)
        {
            // Range with ints excludes its upper bound, so any index of curves can be picked; an
            // empty list throws.
            coinSpawner.SetCurve(curves[UnityEngine.Random.Range(0,curves.Count)]);
        }
        else
        {
            coinSpawner.SetCurve(animCurve);
        }
        
		coinSpawner.SetStep(step);
		coinSpawner.SpawnCoins();
	}

    public void SpawnEventCoins(Vector3 spawnPoint)
    {
		coinSpawner.SetCoinCount(15);
        // Event bursts ignore inventory and use a fixed 15 coins, offset up and to the right.
        coinSpawner.transform.position = spawnPoint + new Vector3(.3f, 1, 0);
        coinSpawner.SetCurve(eventCoinCurve);
        coinSpawner.SetStep(new Vector2 (.28f, 12));
        coinSpawner.SpawnCoins();
    }

    public void DisableAllCoins()
    {
        coinSpawner.DisableAllCoins();
    }

}
