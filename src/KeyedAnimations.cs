/*
 * Serializable entry pairing a key with sprite frames and end-of-playback flags.
 */
using UnityEngine;

[System.Serializable]
public class KeyedAnimations
{
	public string keyName;
	public string[] spriteNames;
	public bool loop;
	public bool resetAfter;
	public bool hideAfter;
}
