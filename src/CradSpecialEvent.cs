using UnityEngine;

/// <summary>
/// Special event display for the thrower: a power gauge whose slider pulses on its own
/// (FillSliderByTime) while the seal is held; the tap that stops it reads the slider as the throw
/// power. The character shows the gauge when taps start counting (ObstacleCrad.RegisterForTaps),
/// which can happen in the same frame as StartEvent, so StartEvent leaves the gauge as it is; the
/// gauge is hidden by EndEvent and whenever the display is switched off.
/// </summary>
public class CradSpecialEvent : MonoBehaviour, ISpecialEvent
{
	public TweenPosition tween;

	public GameObject gauge;

	public UISlider slider;

	public FillSliderByTime fillSlider;

	public void StartEvent()
	{
		gameObject.SetActive(true);

		FillSliderByTime fill = GetFill();
		// Restarts the pulse from an empty slider for this throw.
		fill.SetStartTime();
		fill.SetSliderActive(true);
		GetSlider().value = 0f;
	}

	/// <summary>
	/// The pulse stops where it is, so the slider keeps the value that was read for the throw.
	/// </summary>
	public void EndEvent()
	{
		GetFill().SetSliderActive(false);
		gameObject.SetActive(false);
		gauge.SetActive(false);
	}

	void OnDisable()
	{
		gauge.SetActive(false);
	}

	public float GetSliderPower()
	{
		return GetSlider().value;
	}

	UISlider GetSlider()
	{
		if (slider == null)
		{
			slider = gauge.GetComponent<UISlider>();
		}
		return slider;
	}

	FillSliderByTime GetFill()
	{
		if (fillSlider == null)
		{
			fillSlider = gauge.GetComponent<FillSliderByTime>();
		}
		return fillSlider;
	}
}
