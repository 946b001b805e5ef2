// Stand-in for the HSBColor helper: a hue/saturation/brightness colour that converts to a Color.
using UnityEngine;

public struct HSBColor
{
	public float h, s, b, a;

	public HSBColor(float h, float s, float b, float a = 1f)
	{
		this.h = h; this.s = s; this.b = b; this.a = a;
	}

	public static Color ToColor(HSBColor hsb)
	{
		float v = Mathf.Clamp01(hsb.b), s = Mathf.Clamp01(hsb.s);
		float h6 = ((hsb.h % 1f + 1f) % 1f) * 6f;
		int sector = (int)h6 % 6;
		float f = h6 - Mathf.Floor(h6);
		float p = v * (1f - s), q = v * (1f - s * f), t = v * (1f - s * (1f - f));
		switch (sector) {
			case 0: return new Color(v, t, p, hsb.a);
			case 1: return new Color(q, v, p, hsb.a);
			case 2: return new Color(p, v, t, hsb.a);
			case 3: return new Color(p, q, v, hsb.a);
			case 4: return new Color(t, p, v, hsb.a);
			default: return new Color(v, p, q, hsb.a);
		}
	}

	public Color ToColor() { return ToColor(this); }
}
