/*
 * Stores an obstacle's animation setup as an asset: frame rate, base sprite, optional idle, hit
 * and death sprite lists, and keyed animations.
 */
using UnityEngine;

/// <summary>
/// Adds a Custom menu entry for creating these assets.
/// </summary>
[CreateAssetMenu (fileName = "New Obstacle Animation", menuName = "Custom/Obstacle Animations", order = 1)]
public class ObstacleAnimationsElements : ScriptableObject {
	public int framerate;
	public string baseSpriteName;
	public bool usesIdle;
	public string[] idleSpriteNames;
	public bool baseAfterHit;
	public bool usesHit;
	public string[] hitSpriteNames;
	public bool usesDeath;
	public string[] deathSpriteNames;
	public bool hideAfterDeath;
	public KeyedAnimations[] customAnimations;
	public string colorPrefix;
}
