using UnityEngine;

/// <summary>
/// The ground collider the seal bounces on. It uses PlayerInventory's ground material, which
/// PlayerInventory changes during a run (no friction while the seal skids to a stop, friction by
/// the Resistance upgrade), so each new round starts by putting that material back: the standard
/// bounciness and the friction the scene gave it.
/// </summary>
public class Ground : MonoBehaviour
{
	public Collider groundCollider;

	private float startDynamicFriction;
	private float startStaticFriction;
	private bool recorded;

	/// <summary>
	/// Start, not Awake, so PlayerInventory has set its instance.
	/// </summary>
	void Start()
	{
		RecordStartMaterial();
	}

	void RecordStartMaterial()
	{
		if (recorded)
			return;

		recorded = true;
		if (groundCollider == null)
		{
			groundCollider = GetComponent<Collider>();
		}

		PhysicMaterial material = PlayerInventory.instance.groundPhysicsMaterial;
		startDynamicFriction = material.dynamicFriction;
		startStaticFriction = material.staticFriction;
		groundCollider.sharedMaterial = material;
	}

	/// <summary>
	/// Called by BabySeal.Reset before the upgraded friction is applied on top.
	/// </summary>
	public void UpdateGroundPhysics()
	{
		RecordStartMaterial();
		PhysicMaterial material = PlayerInventory.instance.groundPhysicsMaterial;
		material.bounciness = GameConstants.standardBounciness;
		material.dynamicFriction = startDynamicFriction;
		material.staticFriction = startStaticFriction;
		groundCollider.sharedMaterial = material;
	}
}
