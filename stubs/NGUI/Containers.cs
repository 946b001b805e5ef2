// Stand-in for NGUI's containers and controls (UIPanel, UISlider, UIGrid, UICenterOnChild, UISpriteAnimation):
// they keep their state; a grid lays out its children, a sprite animation steps its sprite's frames.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;
	// The filled sprite that shows the value, as NGUI's slider fills its foreground.
	public UISprite foregroundWidget;

	public float value
	{
		get { return mValue; }
		set {
			mValue = Mathf.Clamp01(value);
			if (foregroundWidget != null) foregroundWidget.fillAmount = mValue;
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool hideInactive = true;

	// Places the (active) children in rows or columns, in child order.
	public void Reposition()
	{
		int i = 0;
		for (int c = 0; c < transform.childCount; c++) {
			Transform child = transform.GetChild(c);
			if (hideInactive && !child.gameObject.activeSelf) continue;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int cell = maxPerLine > 0 ? i % maxPerLine : i;
			float z = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cell * cellWidth, -line * cellHeight, z)
				: new Vector3(line * cellWidth, -cell * cellHeight, z);
			i++;
		}
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public Transform centeredObject;

	public void CenterOn(Transform target)
	{
		centeredObject = target;
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	// The sprite names it steps through.
	public List<string> frames = new List<string>();
	public bool isPlaying { get; private set; }
	UISprite mSprite;
	float mDelta;
	int mIndex;

	public void Play()
	{
		isPlaying = true;
		enabled = true;
	}

	public void Pause() { isPlaying = false; }

	public void ResetToBeginning()
	{
		isPlaying = true;
		mIndex = 0;
		mDelta = 0f;
		ShowFrame();
	}

	void Start()
	{
		isPlaying = true;
		ShowFrame();
	}

	void Update()
	{
		if (!isPlaying || frames.Count == 0 || framesPerSecond <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mDelta >= rate) {
			mDelta -= rate;
			if (mIndex + 1 >= frames.Count && !loop) {
				isPlaying = false;
				enabled = false;
				return;
			}
			mIndex = (mIndex + 1) % frames.Count;
			ShowFrame();
		}
	}

	void ShowFrame()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		if (mSprite != null && mIndex < frames.Count) mSprite.spriteName = frames[mIndex];
	}
}
