/*
 * Once the character's height passes 19 and it rises above the top of the camera view, shows an
 * arrow at its x position and a label with its height. The arrow and the label's font are scaled
 * by the camera's orthographic size from the sizes recorded in Awake. ChangeSealAtlas swaps the
 * arrow texture to match the current character.
 */
using UnityEngine;

public class SkyTracker : MonoBehaviour
{
    public static SkyTracker instance;
    public Camera sealCamera;
    public UITexture arrow;
    public UILabel altitudeLabel;
    public bool isTracking;
    private float cameraMaxYWorld;

    private int arrowDefaultWidth;
    private int arrowDefaultHeight;
    private int defaultFontSize;

    void Awake()
    {
        instance = this;
        arrow.enabled = false;
        altitudeLabel.enabled = false;
        // Recorded once before any scaling, so Update always scales from the original sizes rather
        // than from already scaled ones.
        arrowDefaultWidth = arrow.width;
        arrowDefaultHeight = arrow.height;
        defaultFontSize = altitudeLabel.fontSize;
    }

    void Start()
    {
    }

    void OffScreen()
    {
        isTracking = true;
    }

    void OnScreen()
    {
        isTracking = false;
    }

    void Update()
    {
        // GetHeight truncates, so the indicator appears from height 20 and is hidden below that.
        if (BabySeal.instance.GetHeight() > 19)
        {
            // Viewport y 1 is the top edge of the view, so this is the world y of the top of the
            // screen.
            cameraMaxYWorld = sealCamera.ViewportToWorldPoint(new Vector3(0, 1, 0)).y;
            if (BabySeal.instance.transform.position.y > cameraMaxYWorld)
            {
                if (!arrow.enabled)
                {
                    arrow.enabled = true;
                    altitudeLabel.enabled = true;
                    isTracking = true;
                }
                Vector3 arrowXPos = transform.InverseTransformPoint(BabySeal.instance.transform.position);
                Vector3 cameraMaxYLocal = transform.InverseTransformPoint(new Vector3(0, cameraMaxYWorld, 0));
                // The arrow lines up with the character horizontally and sits 100 local units
                // below the top edge.
                arrow.transform.localPosition = new Vector3(arrowXPos.x, cameraMaxYLocal.y - 100f, 0f);
                altitudeLabel.transform.localPosition = new Vector3(0, -400, 0);
                altitudeLabel.text = BabySeal.instance.GetHeight() + " M";

                // For example, a default width of 40 with orthographic size 1.5 gives 60.
                arrow.width = (int)(arrowDefaultWidth * sealCamera.orthographicSize);
                arrow.height = (int)(arrowDefaultHeight * sealCamera.orthographicSize);
                altitudeLabel.fontSize = (int)(defaultFontSize * sealCamera.orthographicSize);
            }
            else if (arrow.enabled)
            {
                arrow.enabled = false;
                altitudeLabel.enabled = false;
                isTracking = false;
            }
        }
        else if (arrow.enabled)
        {
            arrow.enabled = false;
            altitudeLabel.enabled = false;
            isTracking = false;
        }
    }

    public void ChangeSealAtlas(string sealName)
    {
        // A missing resource leaves the arrow with a null texture, because the as cast yields
        // null.
        arrow.mainTexture = Resources.Load("offscreen_" + sealName) as Texture2D;
    }
}
