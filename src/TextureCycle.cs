/*
 * Cycles the UITexture on this object through the textures array, showing each for rate seconds
 * and wrapping from the last back to the first without end.
 */
using UnityEngine;
using System.Collections;
public class TextureCycle : MonoBehaviour {
	public Texture2D[] textures;
	public float rate;
	private UITexture tex;
	// Use this for initialization
	void Start () {
		tex = GetComponent<UITexture>();
		StartCoroutine("CycleTextures");
	}
	
	private IEnumerator CycleTextures () {
		int i = 0;
		while (true) {
			tex.mainTexture = textures[i];
			yield return new WaitForSeconds(rate);
			// The modulo wraps the index, e.g. with 3 textures it runs 0, 1, 2, 0.
			i = (i+1)%textures.Length;
		}
	}
}
