using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frame animation for the special characters. Events freeze the game with Time.timeScale 0, so
/// frames advance on real time. A run that does not loop shows its last frame, then calls
/// onRelease (the character lets go of the seal) and onFinish (the character may start over);
/// a looping run never calls back. Actions added with AddAction run when their frame shows and
/// belong to the next run only: Stop and the end of a run drop them.
/// </summary>
public class EventAnimation : MonoBehaviour
{
	public UISprite sprite;

	public float framesPerSecond = 12f;

	private IList<string> frames;
	private Action onRelease;
	private Action onFinish;
	private bool loop;
	private UISprite heldSeal;

	private bool playing;
	private int currentFrame;
	private float nextFrameTime;

	private Dictionary<int, List<Action>> frameActions = new Dictionary<int, List<Action>>();

	void Awake()
	{
		if (sprite == null)
		{
			sprite = GetComponent<UISprite>();
		}
	}

	public void StartAnimationWithFrames(IList<string> frames, Action onRelease = null, Action onFinish = null, bool loop = false)
	{
		Play(frames, null, onRelease, onFinish, loop);
	}

	/// <summary>
	/// Same as StartAnimationWithFrames, and the held seal shows in the character's grip until
	/// release.
	/// </summary>
	public void StartAnimationWithFrameInfo(IList<string> frames, UISprite heldSeal, Action onRelease, Action onFinish)
	{
		Play(frames, heldSeal, onRelease, onFinish, false);
	}

	public void AddAction(Action action, int frame)
	{
		List<Action> actions;
		if (!frameActions.TryGetValue(frame, out actions))
		{
			actions = new List<Action>();
			frameActions.Add(frame, actions);
		}
		actions.Add(action);
	}

	/// <summary>
	/// Stops on the current frame without calling back, and forgets the frame actions.
	/// </summary>
	public void Stop()
	{
		playing = false;
		onRelease = null;
		onFinish = null;
		heldSeal = null;
		frameActions.Clear();
	}

	void Play(IList<string> newFrames, UISprite seal, Action release, Action finish, bool looping)
	{
		frames = newFrames;
		onRelease = release;
		onFinish = finish;
		loop = looping;
		heldSeal = seal;
		if (heldSeal != null)
		{
			heldSeal.enabled = true;
		}

		if (frames == null || frames.Count == 0)
		{
			playing = false;
			Finish();
			return;
		}

		playing = true;
		ShowFrame(0);
	}

	void Update()
	{
		if (!playing)
			return;

		// Catches up on every frame that is due, so a slow tick does not slow the animation and
		// no frame action is skipped.
		while (playing && Time.realtimeSinceStartup >= nextFrameTime)
		{
			int next = currentFrame + 1;
			if (next >= frames.Count)
			{
				if (loop)
				{
					ShowFrame(0);
				}
				else
				{
					playing = false;
					Finish();
				}
			}
			else
			{
				ShowFrame(next);
			}
		}
	}

	void ShowFrame(int frame)
	{
		currentFrame = frame;
		nextFrameTime = (frame == 0 ? Time.realtimeSinceStartup : nextFrameTime) + 1f / framesPerSecond;
		if (sprite == null)
		{
			sprite = GetComponent<UISprite>();
		}
		sprite.spriteName = frames[frame];

		List<Action> actions;
		if (frameActions.TryGetValue(frame, out actions))
		{
			// Copied, since an action may stop this animation or add actions.
			foreach (Action action in actions.ToArray())
			{
				action();
			}
		}
	}

	/// <summary>
	/// The callbacks are taken before they run: onFinish usually restarts or stops this same
	/// animation.
	/// </summary>
	void Finish()
	{
		Action release = onRelease;
		Action finish = onFinish;
		UISprite seal = heldSeal;
		onRelease = null;
		onFinish = null;
		heldSeal = null;
		frameActions.Clear();

		if (seal != null)
		{
			seal.enabled = false;
		}
		if (release != null)
		{
			release();
		}
		if (finish != null)
		{
			finish();
		}
	}
}
