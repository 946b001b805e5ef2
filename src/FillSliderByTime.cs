/*
 * Drives a slider back and forth between 0 and 1 with a sine wave while active, timed from
 * SetStartTime.
 */
using UnityEngine;

public class FillSliderByTime : MonoBehaviour {

    private UISlider _uiSlider;
    public float frequency;
    private float _startTime;
    [SerializeField]
    private bool active;
	// Use this for initialization
	void Start ()
	{
	    _uiSlider = GetComponent<UISlider>();
	    _uiSlider.value = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (active)
	    {
	        // Real time ignores timeScale. The absolute sine repeats every pi/frequency seconds,
	        // so frequency 1 gives about 3.14 s per cycle.
	        _uiSlider.value = Mathf.Abs(Mathf.Sin((Time.realtimeSinceStartup - _startTime) * frequency));
	    }
	}

    public void SetStartTime()
    {
        _startTime = Time.realtimeSinceStartup;
    }

    public void SetSliderActive(bool b = true)
    {
        active = b;
    }
}
