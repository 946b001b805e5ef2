// Stand-in for NGUI's widgets (UIWidget, UIBasicSprite, UISprite, UILabel, UITexture, UIAtlas, UIDrawCall):
// they keep their state (colour, size, sprite name, text, texture...); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;
	UIDrawCall mDrawCall;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	// The draw call the widget would be batched into: its render queue follows the widget's depth.
	public UIDrawCall drawCall
	{
		get {
			if (mDrawCall == null) mDrawCall = new UIDrawCall();
			mDrawCall.renderQueue = UIDrawCall.startingRenderQueue + depth;
			return mDrawCall;
		}
	}
}

public class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 16;
	public bool applyGradient;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

// An atlas the sprites name their images in.
public class UIAtlas : MonoBehaviour
{
}

public class UIDrawCall
{
	public const int startingRenderQueue = 3000;
	public int renderQueue = startingRenderQueue;
}
