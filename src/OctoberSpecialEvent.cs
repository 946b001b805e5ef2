/*
 * Starting shows the event with the gauge hidden and brow reset. AddPower raises brow by count /
 * numberOfOctoberTaps × 10.
 */
using UnityEngine;

public class OctoberSpecialEvent : MonoBehaviour, ISpecialEvent
{
	public TweenPosition tween;

	public GameObject gauge;

	public Transform brow;

	public void StartEvent()
	{
		this.brow.localPosition = Vector3.zero;
		base.gameObject.SetActive(true);
		this.gauge.SetActive(false);
	}

	public void EndEvent()
	{
		base.gameObject.SetActive(false);
		this.gauge.SetActive(false);
	}

	public void AddPower(int count)
	{
		// The float cast avoids integer division. For example, 5 taps out of 20 give a height of
		// 2.5.
		this.brow.localPosition = new Vector3(0f, (float)count / GameConstants.numberOfOctoberTaps * 10f, 0f);
	}
}
