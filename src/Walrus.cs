using UnityEngine;
using System.Collections;

/// <summary>
/// The launcher. PrepareSwing raises the club while the power bar charges, SwingClub brings it
/// down on the seal. The sprites come from the equipped club's atlas, so every club draws its own
/// walrus.
/// </summary>
public class Walrus : MonoBehaviour
{
	public static Walrus instance;

	public UISprite sprite;

	public string idleSprite = "walrus_idle";
	public string prepareSprite = "walrus_prepare";
	public string swingSprite = "walrus_swing";

	/// <summary>
	/// Seconds between the swing and the club reaching the seal. It must stay above zero: the
	/// controls close their tutorial panels right after SwingClub returns, and the miss panel has
	/// to open after that.
	/// </summary>
	public float hitDelay = 0.1f;

	/// <summary>
	/// A swing weaker than this misses the seal. The controls pass fill * 1000, so 100 is a bar
	/// under 10%: a release at once after the press misses even when that frame is slow.
	/// </summary>
	public float missPower = 100f;

	private bool hasSwung;
	private float swingX;
	private float swingY;
	private bool swingAtMaxPower;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		ChangeWalrusAtlas(PlayerInventory.instance.GetClubName());
	}

	/// <summary>
	/// Back to the idle pose with the club down, ready for a new round.
	/// </summary>
	public void Init()
	{
		StopCoroutine("HitSeal");
		hasSwung = false;
		sprite.spriteName = idleSprite;
	}

	/// <summary>
	/// Called on every press of the power button; once the club has come down it stays down until
	/// the next Init or a miss.
	/// </summary>
	public void PrepareSwing()
	{
		if (hasSwung)
			return;

		sprite.spriteName = prepareSprite;
	}

	public void SwingClub(float x, float y)
	{
		if (hasSwung)
			return;

		hasSwung = true;
		sprite.spriteName = swingSprite;

		swingX = x;
		swingY = y;
		// Launch clears isMaxPower, so the full bar is read here, at the moment of release.
		swingAtMaxPower = BabySealControls.instance.isMaxPower;

		// Started by name so Init can stop a swing that has not landed yet.
		StopCoroutine("HitSeal");
		StartCoroutine("HitSeal");
	}

	IEnumerator HitSeal()
	{
		yield return new WaitForSeconds(hitDelay);

		if (swingX < missPower)
		{
			Miss();
			yield break;
		}

		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_ClubSeal);
		BabySeal.instance.Launch(swingX, swingY);
		GooglePlayIntegration.Instance.LaunchSeal();

		if (swingAtMaxPower)
		{
			EventManager.instance.SetMaxPower();
			ChallengeRecorder.instance.MaxPower();
		}

		BabySealControls.instance.AllowBoost();
	}

	/// <summary>
	/// The club goes through the air: the controls are reset so the player can charge and swing
	/// again, then the miss popup is shown.
	/// </summary>
	void Miss()
	{
		hasSwung = false;
		sprite.spriteName = idleSprite;

		GooglePlayIntegration.Instance.MissSeal();
		BabySealControls.instance.Init();
		BabySealControls.instance.MissSwing();
	}

	public void ChangeWalrusAtlas(string clubName)
	{
		// The resource must exist and carry a UIAtlas component, as for the seal atlases.
		GameObject clubObject = Resources.Load(clubName) as GameObject;
		sprite.atlas = clubObject.GetComponent<UIAtlas>();
		sprite.spriteName = hasSwung ? swingSprite : idleSprite;
	}
}
