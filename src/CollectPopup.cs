/*
 * Shows a floating "+N" counter near the player that rises, sways sideways and fades out, then
 * hides itself. Collections made while the label is still mostly visible add to the same count.
 */
using UnityEngine;

public class CollectPopup : MonoBehaviour
{
    public UILabel label;
    public UISprite icon;
    public float fadeSpeed;
    public float moveSpeed;
    public float height;
    public float swayAmount;
    public float swaySpeed;

    /// <summary>
    /// Count shown in the label; it restarts at 1 once the popup has faded below half alpha.
    /// </summary>
    private int quantity;

    private float sway;

    private int sign = 1;

    private float curAlpha;

    public void Start()
    {
        this.sign = 1;
        this.sway = 0f;
        this.label.alpha = 1f;
        this.icon.alpha = 1f;
        base.gameObject.SetActive(false);
    }

    public void Collect()
    {
        // Half-opaque or more counts as the same streak. After a fade it starts over at 1.
        base.gameObject.SetActive(true);
        if (this.label.alpha > 0.5f)
        {
            this.quantity++;
        }
        else
        {
            this.quantity = 1;
        }
        this.label.text = "+" + this.quantity;
        this.label.alpha = 1f;
        this.icon.alpha = 1f;
        // Starting above 1 keeps the clamped alpha at full for a while before the fade shows.
        this.curAlpha = 1.5f;
        // Moves the popup only on counts 1, 6, 11 and so on, so a streak keeps drifting from where
        // it is. Player coordinates are scaled by -200, and y is capped at 350; for example,
        // player y of -2 gives 400, which becomes 350.
        if (this.quantity % 5 == 1)
        {
            Vector3 playerPosition = CameraFollow.instance.GetPlayerPosition();
            float popupY = playerPosition.y * -200f;
            if (popupY > 350f)
            {
                popupY = 350f;
            }
            base.transform.localPosition = new Vector3(playerPosition.x * -200f + -50f, popupY, 0f);
        }
    }

    private void Update()
    {
        // Flips the sway direction so it swings back and forth between roughly 0 and 1.
        if (this.sign == 1 && this.sway > 1f)
        {
            this.sign = -1;
        }
        else if (this.sign == -1 && this.sway < 0f)
        {
            this.sign = 1;
        }
        this.sway += Time.deltaTime * this.swaySpeed * this.sign;
        // Lerping toward zero by a fixed frame fraction gives an exponential fade.
        this.curAlpha = Mathf.Lerp(this.curAlpha, 0f, Time.deltaTime * this.fadeSpeed);
        this.label.alpha = Mathf.Clamp(this.curAlpha, 0f, 1f);
        this.icon.alpha = Mathf.Clamp(this.curAlpha, 0f, 1f);
        // Lerping a fraction of the way toward a point offset from the current position moves the
        // popup by about deltaTime times moveSpeed of height and sway each frame.
        base.transform.localPosition = Vector3.Lerp(base.transform.localPosition, base.transform.localPosition + new Vector3(this.sway * this.swayAmount, this.height, 0f), Time.deltaTime * this.moveSpeed);
        if (this.label.alpha <= 0.01f)
        {
            base.gameObject.SetActive(false);
        }
    }
}
