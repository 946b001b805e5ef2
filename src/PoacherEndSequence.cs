/*
 * Plays the capture scene after the seal dies. CatchSeal, if called first, copies the catcher's
 * colour prefix into both poacher animations and remembers the catcher. SealDied then shows the
 * no-bag sprite, either where that catcher stood or at offset from the seal. Update moves it
 * toward the seal, and on contact the EndSequence coroutine swaps to the bag sprite, hides the
 * seal and sets it running left. NewRound resets sprites, position, the fight cloud and any
 * running coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoacherEndSequence : MonoBehaviour 
{
	public static PoacherEndSequence instance;
	public Obstacle poacher;
	public Vector3 offset;
	public float speed;
	public float runAwaySpeed = 1.0f;

	private bool _tackling = false;
	private bool _runningAway = false;

	public string idlePose;

	/// <summary>
	/// Two child sprites take turns: the no-bag one while tackling, and the with-bag one after the
	/// grab.
	/// </summary>
	UISprite _spriteWithBag;
	UISprite _spriteWithNoBag;

	AnimateNoTimescaling _spriteWithBagAnimateNoTimeScaling;
	AnimateNoTimescaling _spriteWithNoBagAnimateNoTimeScaling;

	Obstacle obstacle;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		// Children must be named exactly TextureWithBag and TextureNoBag. Otherwise FindChild
		// returns null and Start throws.
		_spriteWithBag = this.transform.FindChild("TextureWithBag").GetComponent<UISprite>();
		_spriteWithNoBag = this.transform.FindChild("TextureNoBag").GetComponent<UISprite>();
		_spriteWithBagAnimateNoTimeScaling = _spriteWithBag.gameObject.GetComponent<AnimateNoTimescaling>();
		_spriteWithNoBagAnimateNoTimeScaling = _spriteWithNoBag.gameObject.GetComponent<AnimateNoTimescaling>();
		_spriteWithBagAnimateNoTimeScaling.enabled = false;
		_runningAway = false;
	}

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable means a disabled poacher receives no
		// death or new-round events.
		EventManager.onSealDied += SealDied;
		EventManager.onNewRound += NewRound;
	}

	void OnDisable()
	{
		EventManager.onSealDied -= SealDied;
		EventManager.onNewRound -= NewRound;
	}

	void NewRound()
	{
		_spriteWithBag.enabled = false;
		_spriteWithNoBag.enabled = false;
		_tackling = false;
		_runningAway = false;
		this.transform.position = Vector3.zero;

		BabySeal.instance.GetSealParticles().fightCloud.Stop();
		_spriteWithBagAnimateNoTimeScaling.Stop();
		_spriteWithBagAnimateNoTimeScaling.enabled = false;
		_spriteWithBag.transform.localScale = new Vector3(1,1,1);
		
		// Cancels an EndSequence still in progress, so its delayed steps cannot re-show sprites or
		// start running away in the new round.
		StopAllCoroutines();

		// Cleared so that a death with no CatchSeal in the new round uses the offset position
		// instead of a stale catcher.
		obstacle = null;
	}

	public void CatchSeal(Obstacle catcher)
	{
		// The catcher must carry ObstacleAnimations, or this lookup throws before any state
		// changes.
		string ColorPrefix = catcher.GetComponent<ObstacleAnimations>().data.colorPrefix;
		_spriteWithBagAnimateNoTimeScaling.prefix = ColorPrefix;
		_spriteWithBagAnimateNoTimeScaling.SetToFrame(0);
		_spriteWithNoBagAnimateNoTimeScaling.prefix = ColorPrefix;
		_spriteWithNoBagAnimateNoTimeScaling.SetToFrame(0);
		this.obstacle = catcher;
		BabySeal.instance.StopSeal();
	}

	void SealDied()
	{
		_spriteWithNoBag.enabled = true;
		_tackling = true;

		if (obstacle)
		{
			this.transform.position = obstacle.transform.position;
			// Hides the catching obstacle so that this poacher sprite appears to take its place.
			obstacle.gameObject.SetActive(false);
		}
		else
		{
			this.transform.position = BabySeal.instance.transform.position + offset;
		}

		// Orient the poacher face left
		_spriteWithBag.transform.localScale = new Vector3(-1,1,1);

		_spriteWithNoBagAnimateNoTimeScaling.Play();
	}

	// Update is called once per frame
	void Update () 
	{
		if (_tackling)
		{
			// MoveTowards never overshoots the seal, and speed is in units per second.
			this.transform.position = Vector3.MoveTowards(this.transform.position, BabySeal.instance.transform.position, speed * Time.deltaTime);

			// Cleared right after starting the coroutine, so contact triggers EndSequence only
			// once per death.
			if (Vector3.Distance(this.transform.position, BabySeal.instance.transform.position) < 0.25f)
			{
				BabySeal.instance.GetSealParticles().fightCloud.Play();
				SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_FightCloudNoise);
				StartCoroutine("EndSequence");
				_tackling = false;
			}
		}

		if (_runningAway)
		{
			// Heads for x = -800 at the current height and depth, and keeps moving each frame
			// until NewRound clears the flag.
			this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(-800,this.transform.position.y,this.transform.position.z), runAwaySpeed * Time.deltaTime);
		}
	}

	IEnumerator EndSequence()
	{
		// The waits of 1.5, 1.51 and 1.0 seconds put about 4.01 seconds between contact and the
		// start of the run away.
		yield return new WaitForSeconds(1.50f);
		_spriteWithBag.enabled = true;
		_spriteWithNoBag.enabled = false;
		
		yield return new WaitForSeconds(1.51f);
		BabySeal.instance.GetSealParticles().fightCloud.Stop();
		BabySeal.instance.sprite.enabled = false;
		_spriteWithBagAnimateNoTimeScaling.SetToFrame(this.idlePose);
		
		yield return new WaitForSeconds(1.00f);
		// This is the same component cached in Start as _spriteWithBagAnimateNoTimeScaling.
		_spriteWithBag.gameObject.GetComponent<AnimateNoTimescaling>().Play();

		// Orient the poacher face left
		_spriteWithBag.transform.localScale = new Vector3(-1,1,1);

		_runningAway = true;
	}
}
