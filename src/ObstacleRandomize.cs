/*
 * Caches this object's ObstacleAnimations and Obstacle components in Start; either is null when
 * absent.
 */
using UnityEngine;

public class ObstacleRandomize : MonoBehaviour
{
	private Obstacle _obstacle;
	private ObstacleAnimations _obstacleAnimations;

	private void Start()
	{
		this._obstacleAnimations = base.GetComponent<ObstacleAnimations>();
		this._obstacle = base.GetComponent<Obstacle>();
	}
}
