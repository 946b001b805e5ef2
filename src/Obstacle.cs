/*
 * Drives one pooled obstacle that ObstacleManager instantiates, parks and reactivates. Each time
 * the manager spawns it, Init restores its sprite, collider and linked obstacles, then sends
 * ObstacleInit to its other components. A seal entering its trigger counts as a hit, and enough
 * SealIncoming calls count as spraying. Either one marks the obstacle dead, plays effects,
 * optionally disables parts, records statistics and sends HitBySeal or SealSprayed. Enabling a
 * character or vehicle sets a static ObstacleManager flag that stops more of that kind spawning,
 * and disabling it schedules the flag to be cleared.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

	public int spawnCount;
	public Collider col;
	public ParticleSystem onHitParticles;
	public UIBasicSprite sprite;

	/// <summary>
	/// Sprite name that Init restores. It is recorded in Start only when the sprite's GameObject
	/// has a UISprite, and SetStartSprite can replace it.
	/// </summary>
	private string _startSprite;
	private UISprite _obstacleSprite;

	public ObstacleType myType;
	public float minDistance;
	public float minSpeed;

	public bool disableColliderAfterHit;
	public bool disableSpriteAfterHit;
	public bool disableSealAfterHit;

	public Obstacle[] collection;

	private OnHitSwitchTo _onHitSwitchTo;
	private ObstacleRandomize _obstacleRandomize;

	public bool isBirdUpgrade;
	public bool isSupporter;
    public bool isCoins;
    public bool isCharacter;
    public bool isVehicle;
	/// <summary>
	/// Counts SealIncoming calls since the last Init. The spray effect fires once this exceeds
	/// GameConstants.framesToHit.
	/// </summary>
	public int framesHit = 0;

	[HideInInspector]
	public bool isAlive = false;
	[HideInInspector]
	public bool isHolding = false;
	[HideInInspector]
	public bool transformed = false;

	private ObstacleAnimations _obstacleAnimations;
	private ObstacleSwapSpriteOnDive _obstacleSwapSpriteOnDive;

	void Start () {

		if(sprite)
		{
			_obstacleSprite = sprite.gameObject.GetComponent<UISprite>();
		}

		if(_obstacleSprite)
		{
			_startSprite = _obstacleSprite.spriteName;
		}

		_obstacleRandomize = GetComponent<ObstacleRandomize>();
		_onHitSwitchTo = GetComponentInChildren<OnHitSwitchTo>();
		_obstacleSwapSpriteOnDive = GetComponent<ObstacleSwapSpriteOnDive>();
		_obstacleAnimations = GetComponent<ObstacleAnimations>();
	}

    /// <summary>
    /// The first character or vehicle enabled logs that its kind is now disabled. Setting the flag
    /// makes ObstacleManager.ValidObstacle reject the character types, Gaybot or CoinCollection
    /// until the flag is cleared.
    /// </summary>
    void OnEnable() {
        if (isCharacter) {

            if (!ObstacleManager.characterIsSpawned && GameConstants.VERBOSE_DEBUGGING)
            {
                Debug.Log("Characters disabled");
            }

            ObstacleManager.characterIsSpawned = true;
        }
        else if (isVehicle)
        {

            if (!ObstacleManager.vehicleIsSpawned && GameConstants.VERBOSE_DEBUGGING)
            {
                Debug.Log("Vehicles disabled");
            }

            ObstacleManager.vehicleIsSpawned = true;
        }
    }

    /// <summary>
    /// The flag is cleared later through the first registered ObstacleManager: after 0.1 s for
    /// characters and after gaybotDuration for vehicles. At least one manager must already have run
    /// Awake.
    /// </summary>
    void OnDisable()
    {
        if (isCharacter)
        {
            ObstacleManager.instances[0].ReenableCharacters();
        }
        else if (isVehicle) {
            ObstacleManager.instances[0].ReenableVehicles();
        }
    }

    /// <summary>
    /// ObstacleManager.AddSpecificObstacle calls this right after SetActive(true). The collider is
    /// looked up here if it was not assigned.
    /// </summary>
    public void Init()
    {
		if(col == null)
		{
			col = GetComponent<Collider>();
		}

		isAlive = true;

		if(sprite != null)
		{
			sprite.enabled = true;

			if(_obstacleSprite)
			{
				_obstacleSprite.spriteName = _startSprite;
			}
		}
		if(col != null)
		{
			col.enabled = true;
		}

		// Linked obstacles only get isAlive, sprite and collider back. Their own framesHit and
		// start sprite are not reset here.
		if(collection != null)
		{
			foreach(Obstacle o in collection)
			{
				o.isAlive = true;
				if(o.sprite != null)
				{
					o.sprite.enabled = true;
				}
				if(o.col != null)
				{
					o.col.enabled = true;
				}
			}
		}

		if(_obstacleAnimations)
		{
			_obstacleAnimations.ObstaclePropsSetActive(true);
		}

		if(_obstacleSwapSpriteOnDive)
		{
			_obstacleSwapSpriteOnDive.Reset();
		}

		framesHit = 0;
		transformed = false;

        if (transform.name.Contains("Ice")) {
            Debug.LogError("Calling ObstacleInit");
        }

		// Reaches components on this GameObject, such as ObstacleOctober.ObstacleInit, which
		// resets it and starts its run.
		SendMessage("ObstacleInit", SendMessageOptions.DontRequireReceiver);
    }

    private void OnCollisionEnter(Collision other) {
        if (CompareTag("Ground")) {
            BabySeal seal = other.gameObject.GetComponent<BabySeal>();
            if (seal != null) {
            }
        }
    }
 
	/// <summary>
	/// Only colliders carrying a BabySeal react. A dead seal is ignored, so it adds no bounce and
	/// no statistics.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		BabySeal seal = other.gameObject.GetComponent<BabySeal>();
		if (seal != null)
		{
            if (seal.isDead) {
                return;
            }

			isAlive = false;

			if(_onHitSwitchTo != null)
			{
				_onHitSwitchTo.SwitchSprite();
			}

            // ADD BOUNCES
            PlayerInventory.instance.AddBounceToTotal();

			if(myType == ObstacleType.Penguin || myType == ObstacleType.PenguinAlt1 || myType == ObstacleType.PenguinAlt2)
			{
				ChallengeRecorder.instance.HitPenguin();
				GooglePlayIntegration.Instance.KnockPenguin();
			} else if(myType == ObstacleType.PenguinCarryBomb || myType == ObstacleType.PenguinCarryTrampoline)
            {
                //do nothing
            }
            else if (myType == ObstacleType.PenguinCarryMoney)
            {
                ChallengeRecorder.instance.CollectCoin(1);
            }
            else if (myType == ObstacleType.ExplosiveBird && !isBirdUpgrade)
			{
				ChallengeRecorder.instance.HitBird();
				GooglePlayIntegration.Instance.ExplodeBird();
			} else if (myType == ObstacleType.Coin) {
				ChallengeRecorder.instance.CollectCoin(1);
			}

		    // A bird upgrade skips the HitBird count above and instead flags the fat-bird hit on
		    // the seal.
		    if(isBirdUpgrade)
		    {
			    BabySeal.instance.hitFatBird = true;
		    }

			// Sent before the collider and sprite are disabled, so receivers such as
			// ObstacleOctober.HitBySeal still see the obstacle intact.
			SendMessage("HitBySeal", seal, SendMessageOptions.DontRequireReceiver);

			if(onHitParticles != null)
			{
				onHitParticles.Play();
			}
			if(disableColliderAfterHit && col != null)
			{
				col.enabled = false;
			}
			if(disableSpriteAfterHit && sprite != null)
			{
				sprite.enabled = false;
			}
			// isDead is set first so any later trigger contact returns early.
			if(disableSealAfterHit)
			{
                seal.isDead = true;
				seal.sprite.enabled = false;
				seal.sealCollider.enabled = false;
			}

		}
	}

	/// <summary>
	/// Called repeatedly while the seal sprays. With framesToHit at 3, the fourth call fires the
	/// effect. framesHit is only zeroed in Init, so every later call fires it again.
	/// </summary>
	public void SealIncoming(float distance)
	{

		framesHit++;
		if(framesHit > GameConstants.framesToHit)
		{
			isAlive = false;
			
			if(_onHitSwitchTo != null)
			{
				_onHitSwitchTo.SwitchSprite();
			}
			
			if(onHitParticles != null)
			{
				onHitParticles.Play();
			}
			if(disableColliderAfterHit && col != null)
			{
				col.enabled = false;
			}
			
			if(disableSpriteAfterHit && sprite != null)
			{
				sprite.enabled = false;
			}
			
			// Spraying has no collider contact, so the BabySeal singleton is passed as the message
			// argument.
			SendMessage("SealSprayed", BabySeal.instance, SendMessageOptions.DontRequireReceiver);

			// Spraying records differently from a hit. Poachers become transformed, penguins count
			// as transformed protestors, and an ExplosiveBird counts as HitBird even when it is a
			// bird upgrade.
			if(myType == ObstacleType.PoacherNet || myType == ObstacleType.PoacherUnarmed)
			{
				transformed = true;
				GooglePlayIntegration.Instance.TransformPoacher();
			}
			else if(myType == ObstacleType.Penguin || myType == ObstacleType.PenguinAlt1 || myType == ObstacleType.PenguinAlt2)
			{
				ChallengeRecorder.instance.TransformProtestor();
			} else if(myType == ObstacleType.PenguinCarryBomb || myType == ObstacleType.PenguinCarryMoney)
            {
                //do nothing
            }
            else if (myType == ObstacleType.ExplosiveBird)
			{
				ChallengeRecorder.instance.HitBird();
			}
		}
	}
	
	/// <summary>
	/// Takes effect at the next Init. If Start runs afterwards with a UISprite present, Start
	/// overwrites it.
	/// </summary>
	public void SetStartSprite(string spriteName)
	{
		_startSprite = spriteName;
	}
}
