/*
 * Fills a slider toward one tenth of the October obstacle's click count.
 */
using UnityEngine;

public class FillSliderBarByClickCount : MonoBehaviour
{
    public UISlider _uiSlider;
    void OnEnable() 
    {
        _uiSlider.value = 0;
    }

    void Update()
    {
        // Ten clicks fill the bar, and 5 clicks target 0.5. Each frame closes half the remaining
        // gap.
        _uiSlider.value = Mathf.Lerp(_uiSlider.value, ObstacleOctober.october.GetClickCount() * 10.0f / 100.0f, 0.5f);
    }
}
