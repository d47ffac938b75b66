/*
 * Fits the layout to the device. At start it scales the main camera, and on Android or iOS it also
 * switches the canvas scaler and resizes the switch, slot and render camera rects. After that,
 * every frame it moves the main camera sideways so the viewport's right edge lands on the padding
 * object, with extra offsets on mobile. It also sets the side panel width from the screen size and
 * platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class Resize : MonoBehaviour
{
    [SerializeField] GameObject paddingObj;
    [SerializeField] RectTransform sidePanel;
    [SerializeField] CanvasScaler canvas;
    [SerializeField] RectTransform wSwitch;
    [SerializeField] RectTransform slots;
    [SerializeField] Transform renderCam;

    void Start()
    {
        Camera.main.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer 
            )
        {
            canvas.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canvas.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            // Scaling fully by height against 800×480 keeps the UI height the same across phone
            // aspect ratios, while the width varies.
            canvas.referenceResolution = new Vector2(800f, 480f);
            canvas.matchWidthOrHeight = 1f;
            wSwitch.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new Vector2(32, 32);
            wSwitch.sizeDelta = new Vector2(wSwitch.sizeDelta.x, 120);
            // Slots lose 120 units of height, matching the height given to the switch, and move
            // down by half that amount.
            slots.sizeDelta = new Vector2(slots.sizeDelta.x, -120);
            slots.anchoredPosition = new Vector2(0, -60);
            renderCam.localScale = new Vector3(0.6f, 0.6f, 1f);
        }
    }
    void Update()
    {
        Rect safeArea = SafeArea.ins.GetSafeArea();
        Vector3 middle = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
        Vector3 padding = Camera.main.ViewportToWorldPoint(new Vector3(1, 0.5f, 0f));
        Vector3 padPos = paddingObj.transform.position;
        
        if (Application.platform == RuntimePlatform.Android || 
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            padPos.x -= 0.9f;
            // A safe area narrower than the screen pulls the target back by 0.3, leaving a net
            // offset of -0.6 on mobile.
            if (safeArea.width != Screen.width)
            {
                padPos.x += 0.3f;
            }
        }

        // middle.x minus padding.x is minus half the view width, so the camera x becomes padPos.x
        // minus that half width. For example, with a view 10 wide and the pad at 3, the camera
        // goes to -2 and its right edge sits at 3. The result does not depend on where the camera
        // already was, so repeating this every frame is stable.
        float xTrueSizeWidth = middle.x + (padPos.x - padding.x);
        Camera.main.transform.position = new Vector3((float)System.Math.Round(xTrueSizeWidth, 2), Camera.main.transform.position.y, -10f);

        if (Screen.width <= 1024  && Screen.height <= 768)
        {
            sidePanel.sizeDelta = new Vector2(400, sidePanel.sizeDelta.y);
        } else
        {
            sidePanel.sizeDelta = new Vector2(500, sidePanel.sizeDelta.y);
        }

        // This runs after the size check, so on mobile the width always ends at 450.
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sidePanel.sizeDelta = new Vector2(450, sidePanel.sizeDelta.y);
        }
    }
}
