/*
 * Exposes two editor-set animation curves through a static instance assigned in Awake.
 */
using UnityEngine;

public class TweenController : MonoBehaviour {

    public static TweenController Instance;

    public AnimationCurve basicCurve;
    public AnimationCurve bounceCurve;

    void Awake()
    {
        Instance = this;
    }
}
