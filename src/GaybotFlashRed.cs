using UnityEngine;

/// <summary>
/// Red overlay that pulses over the screen for the length of the jet ride. The overlay widget is
/// switched on and off rather than its object, so this component must sit on an object that stays
/// active: BabySeal reaches it through instance.
/// </summary>
public class GaybotFlashRed : MonoBehaviour
{
	public static GaybotFlashRed instance;

	public UIWidget overlay;

	public Color flashColor = new Color(1f, 0f, 0f, 1f);

	/// <summary>
	/// Pulses per second.
	/// </summary>
	public float rate = 2f;
	public float minAlpha = 0f;
	public float maxAlpha = 0.4f;

	/// <summary>
	/// Alpha lost per second once the ride is over.
	/// </summary>
	public float fadeOutSpeed = 2f;

	private bool flashing;
	private float phase;

	void Awake()
	{
		instance = this;
		if (overlay == null)
		{
			overlay = GetComponent<UIWidget>();
		}
		overlay.alpha = 0f;
		overlay.enabled = false;
	}

	public void StartFlash()
	{
		flashing = true;
		phase = 0f;
		overlay.color = flashColor;
		overlay.alpha = minAlpha;
		overlay.enabled = true;
	}

	public void EndFlash()
	{
		flashing = false;
	}

	void Update()
	{
		if (!overlay.enabled)
			return;

		if (flashing)
		{
			// Rises and falls once per pulse: 0 at the start of a pulse, maxAlpha halfway.
			phase += Time.deltaTime * rate;
			float pulse = Mathf.Abs(Mathf.Sin(phase * Mathf.PI));
			overlay.alpha = minAlpha + (maxAlpha - minAlpha) * pulse;
		}
		else
		{
			overlay.alpha = Mathf.Max(0f, overlay.alpha - fadeOutSpeed * Time.deltaTime);
			if (overlay.alpha <= 0f)
			{
				overlay.enabled = false;
			}
		}
	}
}
