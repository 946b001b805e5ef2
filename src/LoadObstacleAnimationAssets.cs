/*
 * Start registers the component as the static instance and appends every element found in two
 * Resources folders to the matching list. GetRandomObstacleAnimationsElement returns a random
 * entry from the list for the given obstacle type, with the poacher list used for any other type.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadObstacleAnimationAssets : MonoBehaviour 
{
	public static LoadObstacleAnimationAssets instance;
	
	public List<ObstacleAnimationsElements> _poacherAnimElements;
	
	public List<ObstacleAnimationsElements> _fatBirdFlyAnimElements;
	
	void Start()
	{
		instance = this;
		
		foreach(ObstacleAnimationsElements tmpElement in Resources.LoadAll("ObstacleAnimations/Poachers", typeof(ObstacleAnimationsElements)))
		{
			// Loaded elements are added after whatever the list already holds.
			_poacherAnimElements.Add(tmpElement);
		}
		
		foreach(ObstacleAnimationsElements tmpElement in Resources.LoadAll("ObstacleAnimations/FlyingBirds", typeof(ObstacleAnimationsElements)))
		{
			_fatBirdFlyAnimElements.Add(tmpElement);
		}
	}
	
	public ObstacleAnimationsElements GetRandomObstacleAnimationsElement(ObstacleType obsType)
	{
		switch(obsType)
		{
			case ObstacleType.PoacherUnarmed:
				// The integer Random.Range excludes its upper bound, so the index stays within
				// Count; an empty list makes this indexer throw.
				return _poacherAnimElements[Random.Range(0,_poacherAnimElements.Count)];
			case ObstacleType.ExplosiveBird:
				return _fatBirdFlyAnimElements[Random.Range(0,_fatBirdFlyAnimElements.Count)];
			default:
				return _poacherAnimElements[Random.Range(0,_poacherAnimElements.Count)];		
		}
	}
}
