using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One entry of the weighted spawn table; cumulativeWeight is the running total up to and including
/// this entry, rebuilt in Awake and RefreshProbabilities.
/// </summary>
[Serializable]
public class ObstacleProbabilities
{
    public Obstacle obstaclePrefab;
    public float weight = 1f;
    [HideInInspector]
    public float cumulativeWeight = 0;
    /// <summary>
    /// When true, an exhausted pool skips the spawn instead of instantiating an extra copy.
    /// </summary>
    public bool restrictPoolSize = false;
}

public class ObstacleManager : MonoBehaviour
{
    public bool debugging;



	public ObstacleProbabilities[] probabilities;
    private float totalWeight;

    public Obstacle initialObstacle;

    public static bool characterIsSpawned = false;
    public static bool vehicleIsSpawned = false;

    //dictionnaire avec un type d'obstacle en clé
    private Dictionary<ObstacleType, List<Obstacle>> obstAvail = new Dictionary<ObstacleType, List<Obstacle>>();
    /// <summary>
    /// Every key in obstAvail also exists here; both are filled together so lookups by type never
    /// miss for a preloaded type.
    /// </summary>
    private Dictionary<ObstacleType, List<Obstacle>> obstUsed = new Dictionary<ObstacleType, List<Obstacle>>();

    //liste contenant les distances minimales entre chaque obstacle
    private Dictionary<ObstacleType, float> obstacleMinDistances = new Dictionary<ObstacleType, float>();

    //Dictionnaire contenant les restrictions sur la taille du pool
    private Dictionary<ObstacleType, bool> obstaclePoolRestrictions = new Dictionary<ObstacleType, bool>();

    //distance à checker pour ajouter un obstacle
    private float nextDistToCheck = 100f;
    public float incDistToCheck = 150f;

    public float chanceToSpawn = 0.25f;
    public float initialChanceToSpawn = 0.05f;
    public float chanceToSpawnIncrement = 0.05f;

    public bool useIncrementalChance = false;

    public bool randomizeHeight;
    public float minHeight = 500;
    public float maxHeight = 1000;

    //position des objets non actifs
	private Vector3 poolPosition = new Vector3(0, -100, 0);

    public bool spawnFromTerrainManager;

    //position de l'objet pour le recyclage et le spawn
    private Vector3 spawnLocalPos = new Vector3(0, 50, 0);

    public bool isWaterObstacles;

    //Position du dernier obstacle dans l'espace local (au transform de ObstacleManager)
    private Vector3 lastObstacleSpawnPoint;
    private ObstacleType lastObstacleType;

    private float sealXPosToStartObstacles;

    public bool isEventManager;
    private BackgroundManager mainManager;
    private float maxObstacleWith = 500;

    public bool usesSafeDrop;

    //liste des seals dans la scene
    private List<UISprite> seals = new List<UISprite>();

    /// <summary>
    /// Obstacle.OnDisable always calls instances[0], so at least one manager must have woken before
    /// any character or vehicle is disabled.
    /// </summary>
    public static List<ObstacleManager> instances = new List<ObstacleManager>();

    public void ReenableCharacters()
    {
        // Delay before characters may spawn again after one leaves.
        Invoke("EnableCharacters", 0.1f);
    }

    public void ReenableVehicles()
    {
        // Vehicles stay blocked for the vehicle's own duration after one is disabled.
        Invoke("EnableVehicles", GameConstants.gaybotDuration);
    }

    public void EnableCharacters()
    {
        if (ObstacleManager.characterIsSpawned)
        {
            ObstacleManager.characterIsSpawned = false;
        }
    }

    public void EnableVehicles()
    {
        if (ObstacleManager.vehicleIsSpawned)
        {
            ObstacleManager.vehicleIsSpawned = false;
        }
    }

    void Awake()
	{
        if(!ObstacleManager.instances.Contains(this))
        {
            ObstacleManager.instances.Add(this);
        }

        //enregistrement de chaque type d'obstacle possible 
        obstacleMinDistances = new Dictionary<ObstacleType, float>();

		// Cumulative weights are built in table order; RollObstacleType relies on them rising.
		// Example: weights 2, 1, 1 give 2, 3, 4.
		for (int i=0 ; i<probabilities.Length ; i++)
		{
			Preload(probabilities[i].obstaclePrefab, obstAvail, obstUsed);
			totalWeight += probabilities[i].weight;
			probabilities[i].cumulativeWeight = totalWeight;

			// The inner pass re-runs over the whole table for every entry; ContainsKey makes
			// repeats harmless, and the first entry of a type sets its min distance and
			// restriction.
			foreach (ObstacleProbabilities v in probabilities)
			{
				if (!obstacleMinDistances.ContainsKey(v.obstaclePrefab.myType))
				{
					obstacleMinDistances.Add(v.obstaclePrefab.myType, v.obstaclePrefab.minDistance);
				}

				if (!obstaclePoolRestrictions.ContainsKey(v.obstaclePrefab.myType))
				{
					obstaclePoolRestrictions.Add(v.obstaclePrefab.myType, v.restrictPoolSize);
				}
			}
		}
	}

    /// <summary>
    /// Rebuilds the cumulative weights with upgrade multipliers applied to supporter and coin
    /// entries. Example: weights 2 and 1 with a coin multiplier of 1.5 on the second give
    /// cumulative 2 and 3.5.
    /// </summary>
    public void RefreshProbabilities()
    {

        //Refresh des probabilités
        totalWeight = 0;
        for (int i = 0; i < probabilities.Length; i++)
        {
            float multiplier = 1f;

            if (probabilities[i].obstaclePrefab.isSupporter)
            {
                multiplier = PlayerInventory.instance.GetSupporterFrequencyModifier();
            }
            else if (probabilities[i].obstaclePrefab.isCoins)
            {
                multiplier = PlayerInventory.instance.GetCoinFrequencyModifier();
            }

            //probabilites = poids * multiplier
            totalWeight += probabilities[i].weight * multiplier;
            probabilities[i].cumulativeWeight = totalWeight;
        }

        //si le manager est affecté a un event spécial, la chance d'apparition dépend du modificateur de fréquence des personnages
        if (isEventManager)
        {
            // Event managers take their spawn chance straight from the character frequency
            // modifier, overwriting any incremental value.
            chanceToSpawn = PlayerInventory.instance.GetCharacterFrequencyModifier();
        }
    }


    /// <summary>
    /// Method to return a referenced to an obstacle by type
    /// </summary>
    /// <param name="type">The type of the obstacle</param>
    /// <returns name = "obstacle">Reference to an obstacle</returns>
    private Obstacle GetObstByType(ObstacleType type)
    {
        foreach (ObstacleProbabilities v in probabilities)
        {
            if (v.obstaclePrefab.myType == type)
            {
                return v.obstaclePrefab;
            }
        }

        // Returns null when no table entry has this type; AddObstacle would then fail on
        // prefab.myType.
        return null;
    }

	void Start()
	{
		Init();

        foreach (BackgroundManager b in BackgroundManager.instances)
        {
            if (b.isMainGroundManager)
            {
                mainManager = b;
            }
        }
	}

    public void SwapSeal(UIAtlas atlas)
    {
        foreach (UISprite s in seals)
        {
            s.atlas = atlas;
        }
    }

    /// <summary>
    /// Preloads an obstacle by instantiating new obstacles in the pool and restting there position to 'poolPosition'
    /// </summary>
    /// <param name="prefab">Reference to an obstacle to uttilise for spawning</param>
    /// <param name="used">List of obstacles already in play</param>
    /// <param name="avail">List of spawnable obstacles</param>
    private void Preload(Obstacle prefab, Dictionary<ObstacleType, List<Obstacle>> avail, Dictionary<ObstacleType, List<Obstacle>> used)
    {
        // Suffix counter so each pooled copy gets a distinct name.
        int index = 1;

        for (int i = 0; i < prefab.spawnCount; i++)
        {
            if (!avail.ContainsKey(prefab.myType))
            {
                avail.Add(prefab.myType, new List<Obstacle>());
                used.Add(prefab.myType, new List<Obstacle>());
            }

            Obstacle obj = (Obstacle)Instantiate(prefab, poolPosition, Quaternion.identity);
            avail[prefab.myType].Add(obj);

            obj.name += index++;

            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            obj.gameObject.SetActive(false);

            // Character sprites are collected so SwapSeal can change their atlas later.
            if (obj.myType == ObstacleType.Addison)
            {
                seals.Add(obj.GetComponent<ObstacleAddison>().seal);
            }
            else if (obj.myType == ObstacleType.Crad)
            {
                seals.Add(obj.GetComponent<ObstacleCrad>().seal);
            }
            else if (obj.myType == ObstacleType.October)
            {
                seals.Add(obj.GetComponent<ObstacleOctober>().seal);
            }
        }
    }

    /// <summary>
    /// Ajoute un obstacle supplémentaire au pool des obstacles disponibles
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="avail"></param>
    /// <param name="used"></param>
    private void AddObstacle(Obstacle prefab, Dictionary<ObstacleType, List<Obstacle>> avail, Dictionary<ObstacleType, List<Obstacle>> used)
    {
        if (!avail.ContainsKey(prefab.myType))
        {
            avail.Add(prefab.myType, new List<Obstacle>());
            used.Add(prefab.myType, new List<Obstacle>());
        }

        Obstacle obj = (Obstacle)Instantiate(prefab, poolPosition, Quaternion.identity);
        avail[prefab.myType].Add(obj);

        obj.name += "Extra";

        obj.transform.parent = transform;
        obj.transform.localScale = Vector3.one;
        obj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the manager by turning off the obstacles and moving them 
    /// to the back of the background again
    /// </summary>
    private void Reset(Dictionary<ObstacleType, List<Obstacle>> used, Dictionary<ObstacleType, List<Obstacle>> avail)
    {
		// Every used obstacle moves back to the available list of the same type, leaving all used
		// lists empty.
		foreach(KeyValuePair<ObstacleType,List<Obstacle>> pairs in used)
		{
			foreach (Obstacle obj in pairs.Value)
			{
				obj.transform.position = poolPosition;
				obj.gameObject.SetActive(false);
				avail[pairs.Key].Add(obj);
			}
			pairs.Value.Clear();
		}

        // Weights are recomputed on every reset so upgrades bought between runs take effect.
        RefreshProbabilities();
    }

	/// <summary>
	/// Reset the manager and set up the next distance that will required
	/// to spawn an obstacle.
	/// </summary>
	public void Init()
	{
		Reset(obstUsed, obstAvail);
		nextDistToCheck = incDistToCheck;
		lastObstacleSpawnPoint = Vector3.zero;
		
		// The initial obstacle is placed directly at local x 400 without going through the pool
		// lists.
		if (initialObstacle != null) {AddSpecificObstacle(initialObstacle, 400);}
	}

    /// <summary>
    /// Method used to spawn single obstacles from the obstacle pool uttilising a random algorythm
    /// </summary>
    /// <param name="localXPos">Desired position of the spawned obstacle</param>
    /// <returns>The width of the sprite of the spawned obstacle</returns>
    private float AddRandomObstacle(float localXPos = 0, bool usesSafeDrop = false)
    {
		Dictionary<ObstacleType,List<Obstacle>> used = obstUsed;
		Dictionary<ObstacleType,List<Obstacle>> avail = obstAvail;

        ObstacleType type = ObstacleType.None;

         // Returns None when the roll lands past the last cumulative weight.
         type = RollObstacleType(probabilities, totalWeight);


        //vérification sur la validité du type d'obstacle à spawner
        if (!ValidObstacle(type))
		{
            return 0;
        }

		//Ajout d'objet dans la pool d'objets disponibles s'il n'y en a pas de libre
        if (avail[type].Count == 0)
        {
			bool restricted = false;
			obstaclePoolRestrictions.TryGetValue(type, out restricted);

			// used[type][0] is the oldest spawn because obstacles are appended in spawn order.
			if (used[type][0].transform.position.x < BabySeal.instance.transform.position.x -5)
			{
				avail[type].Add (used[type][0]);
				used[type].RemoveAt(0);
			}
			else
			{
				if(restricted)
				{
					return 0; 
				}
				AddObstacle(GetObstByType(type), obstAvail, obstUsed);
			}
        }

        //récupération du 1er obstacle disponible
		Obstacle obs = avail[type][0];
		obs.isAlive = true;
		avail[type].Remove(obs);
		used[type].Add(obs);

		lastObstacleType = type;

        // on place l'objet et on le spawn
        return AddSpecificObstacle(obs, localXPos);
    }

    /// <summary>
    /// Detemines if an obstacle is valid in regards to time since the last obstacle was spawned 
    /// and cirtcumstances under which the obstacle should not appear.
    /// </summary>
    /// <param name="type">The type of the obstacle that should be spawned</param>
    /// <returns></returns>
    private bool ValidObstacle(ObstacleType type)
	{
        float obstacleMinDist = 0;

        //on récupère la distance minimum qu'un obstacle doit avoir pour être spawnable
        obstacleMinDistances.TryGetValue(type, out obstacleMinDist);

        //on récupère la distance que le seal a fait pour éliminer certains obstacles et accroîte la possibilité de certains autres
        int distFromOrigin = BabySeal.instance.GetDistance() ;

        //Premier check: on vérifie si la distance min de l'obstacle est passée. si non, false 
        if (distFromOrigin < obstacleMinDist)
        {
            return false;
        }

        //Characters can't exist in same screen as special event character
        if (type == ObstacleType.Crad || type == ObstacleType.Addison || type == ObstacleType.October || type == ObstacleType.PoacherNet || type == ObstacleType.PoacherUnarmed)
        {
            // Characters are held back until the player has launched at least 3 times.
            if (PlayerInventory.instance.GetTimesLaunched() < 3)
            {
                return false;
            }

            if (characterIsSpawned)
            {
                return false;
            }
        }
        else if (type == ObstacleType.Gaybot)
        {
            // Vehicles and coin collections return here and skip the random difficulty roll
            // entirely.
            return !vehicleIsSpawned;
        } else if (type == ObstacleType.CoinCollection) {
            // A coin collection never follows another coin collection directly.
            return lastObstacleType != ObstacleType.CoinCollection && !vehicleIsSpawned;
        }

        float rand = UnityEngine.Random.value;
        float difficultyMod = 100f;

        switch (type)
        {
        case ObstacleType.PenguinAlt1:
        case ObstacleType.PenguinAlt2:
        case ObstacleType.Penguin:
            // Penguin chance falls 20% per 1000 distance, up to 5 steps, then another 25% per 1000
            // beyond 5000, up to 15 steps. Example: distance 7500 gives 100 * 0.8^5 * 0.75^2,
            // about 18.4%.
            if (distFromOrigin > 1000) {
                int numModifys = Mathf.Min (5, distFromOrigin / 1000);

                for (int i = 0; i < numModifys; ++i) {
                    difficultyMod *= 0.8f;
                }

                if (distFromOrigin > 6000) {
                    int distPast5000 = distFromOrigin - 5000;

                    numModifys = Mathf.Min (15, distPast5000 / 1000);

                    for (int i = 0; i < numModifys; ++i) {
                        difficultyMod *= 0.75f;
                    }
                }
            }
            break;
        case ObstacleType.PoacherUnarmed:
            if (distFromOrigin < 1000) {
                return false;
            } else {
                int distPast1000 = distFromOrigin - 1000;

                // Unarmed poachers start at 25% at distance 1000 and rise linearly to 100% at
                // distance 21000.
                difficultyMod = 100f * Mathf.Min (1.0f, (0.0000375f * distPast1000) + 0.25f);
        }
            break;
        }

        // The obstacle is kept when the scaled chance is at least the random value; other types
        // keep difficultyMod at 100 and always pass.
        if ((difficultyMod / 100.0f) < rand) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gets a random obstacle type from the total pool 
    /// </summary>
    /// <param name="probabilities"></param>
    /// <param name="totalWeight"></param>
    /// <returns></returns>
    private ObstacleType RollObstacleType(ObstacleProbabilities[] probabilities, float totalWeight)
    {
        float randomWeight = UnityEngine.Random.value * totalWeight;

        for (int i = 0; i < probabilities.Length; ++i)
        {
            // Comparing with <= against the running total picks entry i with probability weight_i
            // / totalWeight.
            if (randomWeight <= probabilities[i].cumulativeWeight)
            {
                return probabilities[i].obstaclePrefab.myType;
            }
        }
        if (GameConstants.VERBOSE_DEBUGGING){ Debug.LogError(name + ": Should never get here!"); }

        return ObstacleType.None;
    }

	/// <summary>
	/// Spawns a separate obstacle from the pool by placing the object in the world
    /// and resetting the props attributes.
	/// </summary>
	/// <param name="obs"></param>
	/// <param name="localXPos"></param>
	/// <returns></returns>
	private float AddSpecificObstacle(Obstacle obs, float localXPos)
	{

        //variable commune contenant la position x calculée avec des positions de départ
        spawnLocalPos.x = localXPos;

        // When randomizeHeight is off, y keeps whatever the previous spawn left in spawnLocalPos.
        if (randomizeHeight)
        {
            spawnLocalPos.y = UnityEngine.Random.Range(minHeight, maxHeight);
        }

        obs.transform.localPosition = spawnLocalPos;

        // Update measures the seal's travel from this point to decide when to roll the next spawn.
        lastObstacleSpawnPoint = obs.transform.localPosition;

        obs.gameObject.SetActive(true);

        // Must run after SetActive(true): Obstacle.Init sends ObstacleInit, which inactive objects
        // do not receive.
        obs.Init();

		//largeur en pixels de la props
        return obs.sprite != null ? obs.sprite.width : 0;
    }

	void Update()
    {
        // Safe-drop managers are driven only through ProcessObstacles.
        if (usesSafeDrop) {
            return;
        }

        //traitement for obstacles appartenant au terrain principal
		if (!spawnFromTerrainManager && BabySeal.instance != null && BabySeal.instance.isFlying)
		{
	      	  if (BabySeal.instance.transform.localPosition.x > sealXPosToStartObstacles)
	      	  {
	                //position du seal transformée en coordonnées locales du manager
	      		  Vector3 sealLocalPos = transform.InverseTransformPoint(BabySeal.instance.transform.position);

	                //distance entre la position 'locale' du basyseal et la dernière position (locale) de l'obstacle spawné
	      		  float distSinceLastSpawn = sealLocalPos.x - lastObstacleSpawnPoint.x;

	                //Si la distance est plus grande que la distance minimum à checker, on initialise la position du prochain obstacle
	      		  if(distSinceLastSpawn > nextDistToCheck)
	      		  {
	      			  // New obstacles appear 1600 local units ahead of the seal, off screen.
	      			  float xPos = sealLocalPos.x + 1600;
	      			  if (UnityEngine.Random.value <= chanceToSpawn)
	      			  {
	      				  // Random.value adds a jitter of under one unit to x.
	      				  AddRandomObstacle(xPos + UnityEngine.Random.value);
	      				  nextDistToCheck = incDistToCheck;

	      				  if (useIncrementalChance)
	      				  {
	      					  chanceToSpawn = initialChanceToSpawn;
	      				  }
	      			  }
	      			  else
	      			  {
	      				  if (useIncrementalChance)
	      				  {
	      					  chanceToSpawn += chanceToSpawnIncrement;
	      				  }
	                        //la position next obstacle avance tant qu'un objet n'as pas été ajouté
	      				  nextDistToCheck += incDistToCheck;
	      			  }
	      		  } 
	      	  }
	        }

        //on parcourt chaque liste d'obstacles utilisés pour éliminer les obstacles passés
		 foreach(KeyValuePair<ObstacleType,List<Obstacle>> pairs in obstUsed)
		 {
			 foreach (Obstacle o in pairs.Value)
			 {
				// Anything more than 12 units behind or 10 units ahead of the seal is parked and
				// hidden but stays in the used list until reclaimed. A character holding the seal is
				// kept until its event ends: the event's ending runs on it.
				if (!o.isHolding && ((o.gameObject.activeSelf && o.transform.position.x  < BabySeal.instance.transform.position.x - 12) || (o.transform.position.x  > BabySeal.instance.transform.position.x + 10)))
                {
                    if (o.name.Contains("Ice")) {
                        Debug.LogError("Update disabled");
                        Debug.LogError(o.transform.position.x);
                    }

					o.transform.position = poolPosition;
					o.gameObject.SetActive(false);
				}
			 }
		 }
    }

    /// <summary>
    /// Processes obstacles for procedural generated Worlds. 
    /// Called by TerrainManager
    /// </summary>
    /// <param name="isLand"></param>
    /// <param name="startX"></param>
    /// <param name="xDistance"></param>
    public void ProcessObstacles(bool isLand, float startX, float xDistance) {
        if (!spawnFromTerrainManager) { return; }

        if (isLand && isWaterObstacles) { return; }
        if (!isLand && !isWaterObstacles) { return; }

        int nextDist = 100;

        // Walks across the segment in incDistToCheck steps, keeping 50 units clear at the end; a
        // successful spawn also skips the obstacle's sprite width so neighbours don't overlap.
        while(nextDist < xDistance - 50) {
            if (UnityEngine.Random.value <= chanceToSpawn && mainManager.IsSafeDropZone(startX + nextDist, maxObstacleWith, usesSafeDrop)) {
                float offsetWidth = (int)(AddRandomObstacle(startX + nextDist, usesSafeDrop));
                nextDist += (int)offsetWidth;

                if (useIncrementalChance)
                {
		  		  chanceToSpawn = initialChanceToSpawn;
                }
            } else if (useIncrementalChance) {
				  chanceToSpawn += chanceToSpawnIncrement;
            }

            nextDist += (int)incDistToCheck;
        }
    }
}
