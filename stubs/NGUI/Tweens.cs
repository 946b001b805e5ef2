// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha): they run in Update on
// unscaled time, so they move while Time.timeScale is 0. A tween is enabled while it plays and disables
// itself when it reaches its end (style Once).
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	// Maps the tween's progress (0..1) to the blend between from and to; none means linear.
	public AnimationCurve animationCurve;
	public float duration = 1f;
	public float delay;
	// Called when a Once tween reaches its end.
	public Action onFinished;

	float mFactor;
	float mDirection = 1f;
	bool mStarted;
	float mWait;

	// How far the tween is, 0 (from) to 1 (to).
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); Sample(); }
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
		Sample();
	}

	// Back to the start of the direction it plays in; its delay applies again.
	public void ResetToBeginning() { Reset(mDirection < 0f ? 1f : 0f); }
	// To the start of a forward play (from).
	public void ResetForForward() { Reset(0f); }
	// To the start of a reverse play (to).
	public void ResetForBackward() { Reset(1f); }

	void Reset(float factor)
	{
		mStarted = false;
		mFactor = factor;
		Sample();
	}

	void Update()
	{
		float dt = Time.unscaledDeltaTime;
		if (!mStarted) {
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f) {
			mWait -= dt;
			if (mWait > 0f) return;
			dt = -mWait;
			mWait = 0f;
		}
		mFactor += mDirection * (duration > 0f ? dt / duration : 1f);
		if (style == Style.Loop) {
			mFactor -= Mathf.Floor(mFactor);
		} else if (style == Style.PingPong) {
			while (mFactor > 1f || mFactor < 0f) {
				mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
				mDirection = -mDirection;
			}
		} else if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample();
			enabled = false;
			if (onFinished != null) onFinished();
			return;
		}
		Sample();
	}

	void Sample()
	{
		float f = animationCurve != null && animationCurve.length > 0 ? animationCurve.Evaluate(mFactor) : mFactor;
		OnUpdate(f);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		transform.localPosition = from + (to - from) * f;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f)
	{
		transform.localScale = from + (to - from) * f;
	}
}

// Fades the UIWidget on its object, or else its UIPanel.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f)
	{
		float a = from + (to - from) * f;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) { widget.alpha = a; return; }
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.alpha = a;
	}
}
