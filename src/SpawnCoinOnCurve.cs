using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Places pooled coins from left to right, with heights taken from an AnimationCurve.
/// </summary>
public class SpawnCoinOnCurve : MonoBehaviour {

    // Private variables 
    private AnimationCurve _curve;
    private GameObject _coin;
    private Vector2 _step;
    private bool _moving;
    private int _coinsToSpawn = 25;
    private List<GameObject> pooledCoins;
    // Fill the pool with copies of the original Coin / Star 
    private void Start()
    {
        // SetCoin must be called before Start, because the first 200 copies are made from _coin
        // here.
        pooledCoins = new List<GameObject>();
        for (int i = 0; i < 200; i++)
        {
            GameObject coin = (GameObject)GameObject.Instantiate(_coin);
            coin.transform.parent = transform;
            coin.SetActive(false);
            pooledCoins.Add(coin);
        }
    }

    // Spawn coins for the AnimationCurve
    public void SpawnCoins()
    {
        for (int i = 0; i < _coinsToSpawn; i++)
        {
            // Based on the animation curve, give a Y value
            GameObject coin = GetCoin();
            coin.SetActive(true);
            coin.transform.parent = transform;
            coin.transform.localScale = Vector3.one;
            // Coins spawn in a line, which is based on the animation curve
            coin.transform.position = new Vector3(transform.position.x + i * _step.x, transform.position.y + _curve.Evaluate((i / (float)_coinsToSpawn)) * _step.y);
        }
    }

    // Get an inactive pooled coin, or create a new one if none is free
    private GameObject GetCoin()
    {
        // A coin counts as free when it is inactive, so it must be deactivated before it can be
        // used again.
        for (int i = 0; i < pooledCoins.Count; i++)
        {
            if (!pooledCoins[i].activeInHierarchy)
            {
                return pooledCoins[i];
            }
        }
        GameObject coin = (GameObject)GameObject.Instantiate(_coin);
        // Only coins made here get their ObstacleRun set from _moving; the first 200 keep the
        // prefab setting.
        coin.GetComponent<ObstacleRun>().enabled = _moving;
        coin.transform.parent = transform;
        coin.SetActive(false);
        pooledCoins.Add(coin);
        return coin;
    }

    // Set the curve 
    public void SetCurve(AnimationCurve newCurve)
    {
        _curve = newCurve;
    }


    // Set the coin count
    public void SetCoinCount(int count)
    {
        _coinsToSpawn = count;
    }

    // Set the coin
    public void SetCoin(GameObject coinToSpawn)
    {
        _coin = coinToSpawn;
    }

    // There can be multiple coins, so disable them all
    public void DisableAllCoins()
    {
        foreach(GameObject g in pooledCoins)
        {
            // Colliders are turned back on for the next time the coin is used.
            g.GetComponent<Collider>().enabled = true;
            g.SetActive(false);
        }
    }

    // Set the step, which is a Vector 2
    public void SetStep (Vector2 step) {
        _step.x = step.x;
        _step.y = step.y;
    }
}
