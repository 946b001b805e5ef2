/*
 * Whenever nextAnim changes, sets the sprite name to animationPrefix plus the animationNames entry
 * at the floor of nextAnim; for example, 2.7 picks entry 2.
 */
using UnityEngine;

public class CharacterAnimation : MonoBehaviour
{
    public UISprite sprite;
    public float nextAnim;
    public string animationPrefix;
    public string[] animationNames;
    private float currentAnim;

    void Update()
    {
        if (currentAnim != nextAnim)
        {
            // An index at or past the array length logs an error and falls back to entry 0.
            if (nextAnim >= animationNames.Length)
            {
                Debug.LogError("Tried to set sprite animation out of bounds");
                nextAnim = 0;
            }
            sprite.spriteName = animationPrefix + animationNames[Mathf.FloorToInt(nextAnim)];
            currentAnim = nextAnim;
        }
    }
}
